/*
 * Creates signing sessions from a device driver and one of three inputs: raw PDF bytes, an XML
 * envelope holding a base64 PDF with signature definitions, or a ready client. Each async path
 * checks the driver, builds a default PDF client and loads the PDF. On any failure it records an
 * event and returns null instead of throwing. A successful session is stored in the shared static
 * Signing property before it is returned, so each new start replaces the previous session.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Sig.DeviceAPI;
using Sig.PdfClient;
using System.Xml.Serialization;

namespace Sig.SignAPI
{
	public class SigningFactory
	{		
		// Логгер
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Holds the most recently started session. A failed start returns before assigning, so the
		/// previous value stays in place.
		/// </summary>
		internal static Signing Signing { get; set; }
		
		public static async Task<ISigning> StartAsync(IDriver driver, byte[] document)
		{
			if (driver == null)
			{
				EventQueue.AddEvent($"StartAsync | driver is null ");
				logger.Error($"This was a null driver.");
				return null;
			}
			var client = await ClientFactory.BuildDefaultAsync().NoSync();

			if (client == null)
			{
				EventQueue.AddEvent($"StartAsync | PDF client could not be initialized. ");
				logger.Error($"PDF client could not be initialized.");
				return null;
			}
			
			if ( ! await client.LoadPdfAsync(document))
			{
				EventQueue.AddEvent($"StartAsync | PDF could not be loaded to Client. ");
				return null;
			}
			
			Signing = new DocSigning(driver, client);

			return Signing;			
		}


		public static async Task<ISigning> StartAsync(IDriver driver, string xmlDocument)
		{
			if (driver == null)
			{
				EventQueue.AddEvent($"StartXmlAsync | driver is null ");
				logger.Error($"This was a null driver.");
				return null;
			}
			
			var client = await ClientFactory.BuildDefaultAsync().NoSync();

			if (client == null)
			{
				EventQueue.AddEvent($"StartXmlAsync | PDF client could not be initialized. ");
				logger.Error($"PDF client could not be initialized.");
				return null;
			}

			
			// Deserialization, base64 decoding and loading all run inside this try. Malformed XML
			// or an invalid base64 PDF therefore yields null rather than an exception.
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ESign));

				ESign eSign;
				using (TextReader reader = new StringReader(xmlDocument))
				{
					eSign  = serializer.Deserialize(reader) as ESign;
				}

				// Both the PDF and the signatures element must be present before any decoding
				// happens.
				if (eSign.PDF == null || eSign.Signatures == null)
				{
					EventQueue.AddEvent($"StartXmlAsync | Xml Document does not contain either Pdf or signatures ");
					logger.Error($"Xml Document does not contain either Pdf or signatures");
					return null;
				}

				var pdfBytes = System.Convert.FromBase64String(eSign.PDF);

				if ( !await client.LoadPdfAsync(pdfBytes))
				{
					EventQueue.AddEvent($"StartXmlAsync | LoadPdfAsync failed ");
					logger.Error($"LoadPdfAsync failed");
					return null;
				}

				
				
				
				Signing = new XmlSigning(driver, client, eSign);

				logger.Info("xml Document loaded successfully");
				
				return Signing;
			}
			catch (Exception e)
			{
				EventQueue.AddEvent($"StartXmlAsync | Xml loading Exception " );
				logger.Error($"Exception caught : " + e.Message);
				return null;
			}
		}
		
		
		
		
		/// <summary>
		/// Uses the given client as is, with no null checks, client building or PDF loading.
		/// </summary>
		public static ISigning Start(IDriver driver, IClient client)
		{
			Signing = new DocSigning(driver, client);
			return Signing;	
		}
	}
}
