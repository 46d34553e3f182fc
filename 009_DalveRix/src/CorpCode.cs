using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LanguageExt;
using NLog;

namespace DalveRix
{
	/// <summary>
	/// Reads a company licence key from corpCode.lic (lines of name=value) or from a tag of an XML
	/// file; a missing file or name gives None.
	/// </summary>
	static class CorpCode
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		internal static Option<string> getCorpCodeVal(string licFilePath,string valueName)
		{
			if(!File.Exists(licFilePath)) return Option<string>.None;

			return File.ReadAllLines(licFilePath)
				.Select(line => line.Split(new char[]{'='},2))
				.Where(pair => pair.Length == 2 && pair[0].Trim() == valueName)
				.Select(pair => pair[1].Trim())
				.HeadOrNone();
		}

		internal static Option<string> getXmlTagName(string tag,string xmlPath)
		{
			if(xmlPath == null || !File.Exists(xmlPath)) return Option<string>.None;

			try
			{
				return XDocument.Load(xmlPath).Descendants(tag).Select(x => x.Value.Trim()).HeadOrNone();
			}
			catch(Exception e)
			{
				logger.Error("Cannot read "+xmlPath+": "+e.Message);
				return Option<string>.None;
			}
		}
	}
}
