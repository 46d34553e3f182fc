/*
 * Builds, from a product name and version, the registry locations where license values are read
 * and written, and keeps them in static fields that the getters expose. The constructor looks the
 * combined name up in Types.ProductRegistrationCodes. On a match it overwrites all five path
 * fields, so the most recent construction wins for every caller.
 */
using System;
using System.Text.RegularExpressions;
using NLog;

namespace DalveRix
{
	public class Registrypaths
	{

		//Static varaibles
	
		internal static string Olduserpath = String.Empty;
		internal static string OldlocalMachinepath = String.Empty;
		internal static string OldKeyValue = String.Empty;
		internal static string NewPath = String.Empty;

		internal static string NewKeyValue = String.Empty;


		private static Logger logger = LogManager.GetCurrentClassLogger();

		private static readonly Regex regex = new Regex(@"\d+");



		/// <summary>
		/// Keeps the name up to the first digit plus the two characters after it, then drops dots.
		/// For example, "eSignatureOffice 5.x" has its first digit at index 17, keeps 20 characters
		/// and becomes "eSignatureOffice 5x". With no digit, or fewer than two characters after it,
		/// the whole name comes back unchanged.
		/// </summary>
		private static Func<string,string> getOldKValue = (product_name)=>{

			var m = ExtractFirstNumber(product_name);
					
			try
			{
				if(m.Success)
				return product_name.Substring(0, m.Index + 3).Replace(".","");     
			}
			catch (Exception)
			{
			}

			
			return product_name; 
		};
		
		private static Match ExtractFirstNumber(string text)
		{
			return regex.Match(text);
		}
		




		public Registrypaths(string product_name,string full_version,string firma_name)
		{

			var pname = (product_name+" "+full_version).Trim();

			(string name,string reg_name,string code) pCodeTuple = Types.ProductRegistrationCodes.Find(t=>t.name == pname || t.reg_name == pname );

			// An unknown product leaves every static path at its earlier value, which is an empty
			// string if nothing has matched before.
			if(pCodeTuple.name==null){
				logger.Error("Invalid ProductRegistrationCode with the following details Product Name : "+product_name+" | Version No :"+full_version);
				return;
			}

			

			// Same shortened name with spaces removed, so "eSignatureOffice 5x" gives the value
			// prefix "eSignatureOffice5x".
			OldKeyValue = getOldKValue(pname).Replace(" ",""); 



			Olduserpath = "SOFTWARE\\"+firma_name+"\\"+getOldKValue (pname)+"\\";
			OldlocalMachinepath = "SOFTWARE\\WOW6432Node\\"+firma_name+"\\"+getOldKValue(pname)+"\\";
			NewPath =  "SOFTWARE\\PriraVo\\Registration";
			NewKeyValue = pCodeTuple.reg_name;

		
		}



		public static string getOldKeyValue(){
			return OldKeyValue;
		}

		public static string getOlduserpath(){
			return Olduserpath;
		}
		public static string getOldlocalMachinepath(){
			return OldlocalMachinepath;
		}
		public static string getNewPath(){
			return NewPath;
		}
		public static string getNewKeyValue(){
			return NewKeyValue;
		}

	}

					
					
					

}
