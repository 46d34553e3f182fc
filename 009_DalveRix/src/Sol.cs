/*
 * Implements the public licensing entry points over process-wide state held in Types. The
 * constructor must run first: it records product name and version and builds the Registrypaths
 * that the registry lookups rely on. The setters then fill in optional inputs before check or
 * LoadCustomerKey runs. LoadCustomerKey validates a customer key, exchanges its transfer code with
 * a server and stores the returned license. check finds a stored license from several sources in a
 * fixed order and turns it into a LicenseCheckResult, while the private helpers forward to Helper,
 * WindowsInfo and SOCrypt.
 */
using System;
using LanguageExt;
using NLog;

namespace DalveRix
{
	

	public class Sol:ISol
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

	
		/// <summary>
		/// Only the part of the version before any '/' is kept, and the major version is the text
		/// before the first '.'. For example, "6.2/x" gives VersionNo "6.2" and MajorVersionNo "6",
		/// and Registrypaths receives this trimmed version.
		/// </summary>
		public Sol(string prod_name,string version_No)
		{
			Types.ProductName =prod_name.Trim();
			Types.VersionNo = version_No=version_No.Split(new char[]{'/'})[0].Trim();
			Types.MajorVersionNo = version_No.Split(new char[]{'.'})[0].Trim();
			Types.registrypaths = new Registrypaths(prod_name,version_No,Types.FirmaName);
		}

		
		public void setXmlPath(string xml_path)
		{
			Types.XMLPath=xml_path;
		}
		public void setCustomLicPath(string cusLic_path)
		{
			Types.CusLicPath=cusLic_path;	
		}
		
		public void setLicenseExtensions(string license_extensions)
		{
			Types.LicenseExtensions=license_extensions;
		}

		public void setIfnextGenDevice(bool is_NextGenDevice)
		{
			Types.IsnextGenDevice = is_NextGenDevice;
		}
		public void setVerifiedReturnString(string verified_string)
		{
			
			Types.VerifiedReturnStringFromAnotherSoftware = verified_string;
		}

	
		/// <summary>
		/// Each step gates the next and the first failure returns its message. Nothing is stored
		/// unless format, product code, checksum, transfer code and server reply all pass, and
		/// "success" comes back only after storeLicensekey reports true.
		/// </summary>
		public string LoadCustomerKey(string customer_key,bool isAllUsers){

			if(!verifyCustomerKeyFormat(customer_key)){
				return "Error : Incorrect Customer key format";
			}


			if(!VerifyCorrectProductCodeWithProductName(customer_key)){


				return "Error : CustomerKey code does not contain for product" +Types.ProductName;

			}

			if(!verifycustomerkeyChecksum(customer_key)){
				return "Error : customerkey checksum failed";
			}

			var transfer_code = GetTransferCode(customer_key);

			if(transfer_code == null){
				return "Error : Generating Transfer code";
			}

			var result = RegisterwithServer(transfer_code);

			// A reply is accepted only when it contains "Transfercode"; its "Transfercode : "
			// prefix is stripped before the remainder is stored, for the current user or for all
			// users.
			if(!result.Contains("Transfercode")){
				return "Server Error : "+result+"\r\n Transfer Code : "+transfer_code;
			}
			
			if(!storeLicensekey(result.Replace("Transfercode : ", "").Trim(),isAllUsers)){

				return "Saving Key Error";

			}

			return "success";

		}
		
		/// <summary>
		/// Sources are tried in priority order and the first that yields something decides the
		/// result: a verified string set from outside, then the next-gen device path for
		/// SimpleSigner, then a stored key. An empty result struct, with every flag false, means no
		/// license.
		/// </summary>
		public LicenseCheckResult check(){

			if(!Types.VerifiedReturnStringFromAnotherSoftware.Equals(String.Empty)){

				logger.Debug("VerifiedReturnStringFrom Another Software found ");

				return Helper.checkLicenseString(Types.VerifiedReturnStringFromAnotherSoftware);

			}

			logger.Debug("VerifiedReturnStringFrom Another Software not found ");

			if(Types.ProductName.Contains("SimpleSigner") && Types.IsnextGenDevice){
				

				
				return Helper.nextGenGetLicenseRetString();
				
			}
		

			char slash = System.IO.Path.DirectorySeparatorChar;
			// corpCode.lic is looked for beside the running executable. If it is absent and a
			// custom path is set, that folder's corpCode.lic is used instead; otherwise the
			// missing path is still passed on.
			string corpcode_path = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + slash+"corpCode.lic";


			Option<string> LicKey = Option<string>.None; 

			if(!System.IO.File.Exists(corpcode_path)){
							
				logger.Debug(" The file in path \""+corpcode_path+"\" does not exit");

				if(Types.CusLicPath !=null){
				
						corpcode_path = Types.CusLicPath+ slash+"corpCode.lic";

						logger.Debug(" Searching file in path \""+corpcode_path+"\"");
					}

				
				
				
			}

			
 
			// Once a source yields Some, it is assigned to LicKey and passes through the later
			// steps unchanged, and only None moves on. The order is the product-specific file
			// entry (for example "SimpleSigner5LicKey" for SimpleSigner major 5), then the generic
			// "corpCode" file entry, then the corpCode tag in the XML file, then the registry.
			var done = CorpCode.getCorpCodeVal(corpcode_path,Types.ProductName+Types.MajorVersionNo+"LicKey").BiBind((x)=>LicKey=x,
				()=>CorpCode.getCorpCodeVal(corpcode_path,"corpCode")
			).BiBind((x)=>LicKey=x,
					()=>CorpCode.getXmlTagName("corpCode",Types.XMLPath)
			).BiBind((x)=>LicKey=x,
				()=>WindowsInfo.getLicKey("LicKey",Types.ProductName,Types.VersionNo,Types.FirmaName))
			.Map((x)=>LicKey=x);
				


			if(LicKey.IsSome){

				logger.Debug("License key found");

				var decryptedKey = Helper.decryptLicenseKey(LicKey);

				

				// A key that fails to decrypt gives the empty result, just like a missing key.
				return decryptedKey.Match((x)=>Helper.verifyProductcode(x,Types.ProductName,Types.VersionNo,Types.LicenseExtensions),
				()=>new LicenseCheckResult());


			}

			logger.Debug("NO License key found");
						
			return new LicenseCheckResult();

			
			

		}

		private bool verifyCustomerKeyFormat(string customer_key){
			return Helper.checkCustomerKeyFormat (customer_key);
		}


		
		private bool VerifyCorrectProductCodeWithProductName(string customer_key){
			// The fourth dash-separated segment of the key is the one compared against the
			// product; in LoadCustomerKey the format check runs before this split.
			return Helper.VerifyCorrectProductCodeWithProductName(customer_key.Split(new char[]{'-'})[3],Types.ProductName,Types.VersionNo);
		}		

	
		
		private bool verifycustomerkeyChecksum(string customer_key){
			return Helper.verifycustomerkeyChecksum(customer_key,Types.FirmaName);
		}
		

		private bool storeCustomerkey(string customer_key)
		{
			return Helper.storeCustomerkey(SOCrypt.EncryptCustomerKey(customer_key));
		}


		
		private bool  storeLicensekey(string Licensetransfercode,bool isAllUsers)
		{
			return Helper.storeLicensekey(Licensetransfercode,isAllUsers);
		}

		
		private string GetTransferCode(string customer_key)
		{
			return Helper.GetTransferCode(customer_key);

		}
		private string  RegisterwithServer(string transfer_code)
		{
			return Helper.RegisterwithServer(transfer_code);
		}
		
		private bool setEvaluationCount(string customer_key){
			return WindowsInfo.AddThirtyEvaluationCounttoHKCU(customer_key);
		}

		
		
		private string getEvaluationCount(){
			return WindowsInfo.getRegistryEvaluateCount();
		}
		
		private bool decrementEvaluationCount()
		{
			return WindowsInfo.DecrementEvaluateCount();
		}
		
		private string getDemoReturnString(){
			return Helper.getDemoReturnString();
		}
		private LicenseCheckResult getDemoReturnRes(){
			return Helper.getDemoReturnRes();
		}
		
		private string getEvalReturnString(string productcodes){
			return Helper.getEvalReturnString(productcodes);
		}

		
	
	}


	/// <summary>
	/// Public surface of the licensing component; the setters supply optional inputs read by check
	/// and LoadCustomerKey.
	/// </summary>
	public interface ISol
	{
		void setXmlPath(string xml_path);
		void setLicenseExtensions(string LicenseExtensions);
		void setCustomLicPath(string CusLic_path);
		void setIfnextGenDevice(bool is_NextGenDevice);
		void setVerifiedReturnString(string verified_string);
		string LoadCustomerKey(string customer_key,bool isAllUser);
		LicenseCheckResult check();
	}
}
