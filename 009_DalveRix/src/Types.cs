/*
 * Holds the shared static configuration that Sol fills in and the other classes read. It also
 * holds the table mapping product names to registry names and three-digit product codes, and the
 * LicenseCheckResult value returned to callers. The code lookups and the does...Exist tests scan
 * that table, the latter after pulling every three-digit run out of a string of product codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LanguageExt;
using NLog;

namespace DalveRix
{
	/// <summary>
	/// Read-only result of a license check. Its default value, produced by new
	/// LicenseCheckResult(), has a null Output and every flag false, and check returns it when no
	/// license is found.
	/// </summary>
	public struct LicenseCheckResult
	{
		public readonly string Output;
		public readonly bool IsValid;
		public readonly bool IsDemo;
		public readonly bool IsTabletPC;
		public readonly bool IsTabletPCWinTab;
		public readonly bool IsTcpCytrix;
		public readonly bool IsPDFPluginAsymetric;
		internal LicenseCheckResult(string output,bool valid,bool demo,bool IsTabletPC,
									bool IsTabletPCWinTab,bool IsTcpCytrix,bool IsPDFPluginAsy)
		{
			
			Output=output;
			IsValid=valid;
			IsDemo=demo;
			this.IsTabletPC = IsTabletPC;
			this.IsTabletPCWinTab = IsTabletPCWinTab;
			this.IsTcpCytrix = IsTcpCytrix;
			this.IsPDFPluginAsymetric = IsPDFPluginAsy;
		}
	}



	
	/// <summary>
	/// Static state here is process-wide, so a second Sol construction replaces product, version
	/// and registry paths for every caller.
	/// </summary>
	class Types
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		internal static String ProductName{ get; set;}
		internal static String FirmaName{ get; set;} = "PriraVo";
		internal static String VersionNo{ get; set;}
		internal static String MajorVersionNo{ get; set;}
		internal static String XMLPath{ get; set;}
		internal static String CusLicPath {get;set;}
		internal static bool IsnextGenDevice { get; set; } = false;
		
		internal static string LicenseExtensions { get; set;} = string.Empty;
		internal static Registrypaths registrypaths{ get; set;}
		internal static string SecondLicKeyPrefixconststring { get; set; } = "2LicKey";
		internal static string SecondLicKeyconststr { get; set; } = "SECOND_LIC_KEY_PLACEHOLDER";

		internal static string VerifiedReturnStringFromAnotherSoftware { get; set;  } = String.Empty;
		
		
		/// <summary>
		/// Find returns the first matching entry, so a repeated name resolves to its first row.
		/// Codes are not unique: both PDF-Plugin Standard rows use 010, so a code does not identify
		/// a single name.
		/// </summary>
		internal static List<(string name,string reg_name,string code)> ProductRegistrationCodes = new List<(string,string,string)>
		(){			("ePad S","ePadS","000"),
					("SignOver Economy Edition 1.x","SignOverEconomyEdition","001"),
					("SignOver Economy Edition 1.x","SignOverEconomyEdition","001"),
					("PriraVo API for Signatures 1.x / 2.x","PriraVoAPI4Signatures1x","002"),
					("PDF & TIFF Converter","PdfTiffConverte","003"),
					("Tablet PC Extension","TabletPCExtension","004"),
					("Tablet PC & Wintab Extension","TabletPCWintabExtension","005"),
					("eSignatureOffice 2.x","eSignatureOffice2x","006"),
					("eSignatureOffice 3.x","eSignatureOffice3x","007"),
					("PriraVo API for Signatures 3.x","PriraVoAPI4Signatures3x","008"),
					("PDF-Plugin Standard 5x","PDFPluginStandard5x","010"),
					("PDF-Plugin Standard 6x","PDFPluginStandard6x","010"),
					("PDF-Plugin asymetric extension","PDFPluginAsymetricExtension","011"),
					("SimpleSigner 5x","SimpleSigner5x","012"),
					("PDF-Plugin Citrix Server Edition 5x","PDFPluginCitrixServerEdition5x","013"),
					("PDF-Plugin TCP-IP Server Edition 5x","PDFPluginTCPIPServerEdition5x","014"),
					("eSignatureOffice 4.x","eSignatureOffice4x","015"),
					("PriraVo API for Signatures 4.x","PriraVoAPI4Signatures4x","016"),
					("TCP & Citrix extension","TCPCitrixExtension","017"),
					("eSignatureOffice 5.x","eSignatureOffice5x","018"),
					("eSignatureOffice 6.x","eSignatureOffice6x","019"),
					("eSignatureOffice Lite","eSignatureOfficeLite","020"),
					("License Server","LicenseServer","021"),
					("Topaz eSignatureOffice Freeware","eSignatureOfficeTopaz","022"),
					("eSignatureOffice 7.x","eSignatureOffice7x","023"),
					("PadConnector","PadConnector","024"),
					("Subscription-Service","SubscriptionService","025"),
					("eSignatureOfficeX","eSignatureOfficeX","026"),
					};

					
		/// <summary>
		/// When no row matches, Find returns a default tuple whose code is null, and that null is
		/// what gets converted to Option.
		/// </summary>
		internal static Option<string> getProductCodefromName(string product_name){



			return ProductRegistrationCodes.Find(t=>t.name == product_name).code;
		}
		internal static Option<string> getProductCodefromRegName(string product_name){



			return ProductRegistrationCodes.Find(t=>t.reg_name == product_name).code;
		}

		private static List<string> getproductCodeList(string productkeys)
		{
			// Matches are non-overlapping and read left to right: "004017" yields 004 and 017, and
			// "0041" yields only 004.
			var pat = @"\d{3}";
			
			var match = Regex.Matches(productkeys, pat);

			var temp = new List<string>();
			foreach(Match m in match){

				temp.Add(m.Value);
			}
			return temp;
		}

		 
		internal static bool doesTabletPcCodeExist(string productkeys)
		{
			var temp = getproductCodeList(productkeys);

			// The code is taken from the table by product name, here 004, so the test follows any
			// change to that row.
			return temp.Contains(ProductRegistrationCodes.Find(t=>t.name == "Tablet PC Extension").code);
		}
		internal static bool doesTabletPcWinTabCodeExist(string productkeys)
		{
			var temp = getproductCodeList(productkeys);

			return temp.Contains(ProductRegistrationCodes.Find(t=>t.name == "Tablet PC & Wintab Extension").code);
		}
		internal static bool doesTcpCytrixCodeExist(string productkeys)
		{
			var temp = getproductCodeList(productkeys);

			return temp.Contains(ProductRegistrationCodes.Find(t=>t.name == "TCP & Citrix extension").code);
		}
		internal static bool doesPDFPluginAsymetricCodeExist(string productkeys)
		{
			var temp = getproductCodeList(productkeys);

			return temp.Contains(ProductRegistrationCodes.Find(t=>t.name == "PDF-Plugin asymetric extension").code);
		}

		



	}

}
