using System;
using System.Linq;
using LanguageExt;
using NLog;

namespace DalveRix
{
	/// <summary>
	/// Licence key handling for Sol. The key cryptography (decryption, checksum, transfer code and
	/// verified strings) is not part of this code, so those checks refuse: no key passes them.
	/// </summary>
	static class Helper
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		internal static LicenseCheckResult checkLicenseString(string verified_string)
		{
			logger.Error("The verified string cannot be checked here");
			return new LicenseCheckResult();
		}

		internal static LicenseCheckResult nextGenGetLicenseRetString()
		{
			logger.Error("The next-gen device licence cannot be read here");
			return new LicenseCheckResult();
		}

		internal static Option<string> decryptLicenseKey(Option<string> licence_key)
		{
			logger.Error("The licence key cannot be decrypted here");
			return Option<string>.None;
		}

		internal static LicenseCheckResult verifyProductcode(string decrypted_key,string product_name,string version_No,string extensions)
		{
			logger.Error("The licence key cannot be verified here");
			return new LicenseCheckResult();
		}

		/// <summary>
		/// A customer key has four '-' separated segments; the fourth holds the product codes.
		/// </summary>
		internal static bool checkCustomerKeyFormat(string customer_key)
		{
			var segments = customer_key?.Split(new char[]{'-'});
			return segments != null && segments.Length == 4 && segments.All(s => s.Length > 0 && s.All(char.IsLetterOrDigit));
		}

		internal static bool VerifyCorrectProductCodeWithProductName(string product_codes,string product_name,string version_No)
		{
			return Types.getProductCodefromName(product_name).Exists(product_codes.Contains);
		}

		internal static bool verifycustomerkeyChecksum(string customer_key,string firma_name)
		{
			logger.Error("The customer key checksum cannot be verified here");
			return false;
		}

		internal static bool storeCustomerkey(string encrypted_customer_key)
		{
			return WindowsInfo.storeinWindowsRegistry(encrypted_customer_key,"CustomerKey",false);
		}

		internal static bool storeLicensekey(string licence_key,bool isAllUsers)
		{
			return WindowsInfo.storeinWindowsRegistry(licence_key,"LicKey",isAllUsers);
		}

		internal static string GetTransferCode(string customer_key)
		{
			logger.Error("No transfer code can be made here");
			return null;
		}

		/// <summary>
		/// Stands in for the licence server, which cannot be reached from here: it always refuses.
		/// </summary>
		internal static string RegisterwithServer(string transfer_code)
		{
			return "Error : licence server not available";
		}

		internal static string getDemoReturnString()
		{
			return "Demo";
		}

		internal static LicenseCheckResult getDemoReturnRes()
		{
			return new LicenseCheckResult(getDemoReturnString(),false,true,false,false,false,false);
		}

		internal static string getEvalReturnString(string productcodes)
		{
			return "Evaluation " + productcodes;
		}

		internal static int AdditionDigitsInString(string digits)
		{
			return digits.Where(char.IsDigit).Sum(c => c - '0');
		}
	}
}
