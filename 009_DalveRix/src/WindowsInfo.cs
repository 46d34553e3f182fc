/*
 * Reads and writes license data in the Windows registry and reads the C: volume serial number.
 * Registry names come from the static Registrypaths values, so Sol's constructor must have run
 * first. Lookups try the new path before the old per-user and WOW6432Node paths. Current-user
 * writes go straight to HKCU, while all-user writes launch an elevated helper executable that
 * reports back through a temp file. The evaluation count is a two-digit number kept inside an
 * encrypted HKCU value, and each non-private registry method checks for Windows first and returns
 * None, null or false elsewhere.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Runtime;
using System.Linq;
using LanguageExt;
using NLog;

namespace DalveRix
{
	class WindowsInfo
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();


		/// <summary>
		/// ANSI Kernel32 call, used here only to read the serial number of the C: volume.
		/// </summary>
		[DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool GetVolumeInformationA([MarshalAs(UnmanagedType.LPStr)] string lpRootPathName, IntPtr lpVolumeNameBuffer,
		                                                 uint nVolumeNameSize, out uint lpVolumeSerialNumber, out uint lpMaximumComponlentLength,
		                                                 out uint lpFileSystemFlags, IntPtr lpFileSystemNameBuffer, uint nFileSystemNameSize);
		//Function uses registry keys from Registrypaths class

		internal static Option<string> getLicKey(string Key_name,string product_name,string full_ver,string firma_name)
		{

			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {


				return Option<string>.None;

			}

			var returnvar = Option<string>.None;

			
			// Four places are tried in order. First HKCU then HKLM under the new path with the
			// registration-name prefix, then HKCU under the old per-user path and HKLM under the
			// old WOW6432Node path with the old prefix. The first Some is kept and passes through
			// the later steps unchanged.
			var temp = getKeyValue (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registrypaths.getNewPath(),false),Registrypaths.getNewKeyValue()+Key_name).BiBind((x)=>returnvar = x,
			                                                                                     ()=>getKeyValue (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Registrypaths.getNewPath(),false),Registrypaths.getNewKeyValue()+Key_name)).BiBind((x)=>returnvar = x,
			                                                                                                             ()=>getKeyValue (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registrypaths.getOlduserpath(),false),Registrypaths.getOldKeyValue()+Key_name)).BiBind((x)=>returnvar = x,
			                                                                                                                                                                                                               ()=>getKeyValue (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Registrypaths.getOldlocalMachinepath(),false),Registrypaths.getOldKeyValue()+Key_name));
			                                                                                                                                                                                                               
			                                                                                                                                                                                                            
			
			
			return temp;

			
			
		}
		
		
		
		private static Option<string> getKeyValue(RegistryKey key,string key_name)
		{
			
			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows) || key==null) {


				return Option<string>.None;

			}
			try
			{
				// Value names are matched by substring, not equality, so the first name that
				// contains key_name is read. A non-string value makes the cast throw, which is
				// logged and gives None, as does a missing name.
				string LicKeyName = key.GetValueNames().ToList().Where(x=>x.Contains(key_name)).FirstOrDefault();
				
				if(LicKeyName != null)

					return (string)key.GetValue(LicKeyName);

				else

					logger.Debug("The Key {key_name} is not found in the Registry",key_name);
				
			}
			catch (Exception se)
			{
				logger.Error("Exception caught :"+se.Message);

			}


			return Option<string>.None;


		}
		
		/// <summary>
		/// Current-user writes need no elevation and go to HKCU under the new path, creating the
		/// key if missing, while all-user writes go through WiteToHKLM. Any exception is logged and
		/// reported as false.
		/// </summary>
		internal static bool storeinWindowsRegistry(string encrypted_customerKey,string key_name,
		                                            bool isallusers)
		{

			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {


				return false;

			}

			try
			{
				if(!isallusers) // For Current User
				{
				
					logger.Debug("Writing key {string} to CurrentUser Registry",Registrypaths.getNewKeyValue()+key_name);
					
					Microsoft.Win32.RegistryKey myKey2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Registrypaths.getNewPath());

					myKey2.SetValue(Registrypaths.getNewKeyValue()+key_name,encrypted_customerKey);

					myKey2.Close();

					logger.Debug("Writing key {string} to CurrentUser Registry successfull",Registrypaths.getNewKeyValue()+key_name);
					
					return true;
				}
				//	For LocalMachine
				if(WiteToHKLM(Registrypaths.getNewKeyValue()+key_name,encrypted_customerKey,Registrypaths.getNewPath()))
				{
					
					return true;
				}
				
			}
			catch (Exception se)
			{   

				logger.Error("Exception caught :"+se.Message);
				
			}

			return false;
		}
		
		
		private static bool WiteToHKLM(string ValueName,string ValueData,string path){

			logger.Debug("ValueName = "+ValueName);
			logger.Debug("path = "+path);

			System.Diagnostics.Process prc=new System.Diagnostics.Process();
			
			// The runas verb with shell execute asks Windows to start the helper elevated, which
			// HKLM writes need; shell execute also requires output redirection to stay off.
			prc.StartInfo.UseShellExecute=true;
			prc.StartInfo.RedirectStandardOutput=false;
			prc.StartInfo.WindowStyle=System.Diagnostics.ProcessWindowStyle.Hidden;

			// Temp file to store output error code generateed from helper exe
			string temp_file_name = System.IO.Path.GetTempFileName();

			// Helper exe is searched in the SOExecutables subfolder first, then in the current directory
			string cur_direct = Directory.GetCurrentDirectory();
			char slash = Path.DirectorySeparatorChar;
			
			// Both candidate locations are relative to the current working directory, not to the
			// executable's folder.
			string foldername = cur_direct+slash+"SOExecutables"+slash+"PriraVoLicenseHKLM.exe";
			
			if (!File.Exists(foldername)){
				
				logger.Error("HKLM File not found in location : "+foldername);
				foldername = cur_direct + slash + "PriraVoLicenseHKLM.exe";
			}
			
			if (!File.Exists(foldername)){
				
				logger.Error("HKLM File not found in location : "+foldername);

				logger.Error("Unable to store license");
								
				return false;
				
			}
			

			
			prc.StartInfo.FileName = foldername;
			// Each value is escaped and wrapped in quotes, so names and paths containing spaces or
			// quotes reach the helper as single arguments.
			prc.StartInfo.Arguments = "-ValueName=\""+EscapeArgument(ValueName)+"\" -ValueData=\""+EscapeArgument(ValueData)+"\" -Path=\""+EscapeArgument(path)+"\" -outputfilename=\""+EscapeArgument(temp_file_name)+"\"";
			prc.StartInfo.Verb = "runas";
			
			try{
				
				prc.Start();
				prc.WaitForExit();
				
				// Success is judged only by the helper writing "Successful" into the temp file.
				// GetTempFileName already created that file empty, so a helper that writes nothing
				// reads as failure.
				if(File.ReadAllText(temp_file_name).Contains("Successful")){
					
					logger.Debug("License key successfully stored");
					
					return true;
					
				}
				
				logger.Error("storing license failed");
				
			}
			catch(Exception e1)
			{
				
				logger.Error("exception caught : "+e1.Message);
				
			}
			
			
			return false;
		}
		
		/// <summary>
		/// Applies Windows command-line quoting rules for a value placed inside double quotes.
		/// Backslashes before a quote are doubled and the quote is escaped, and trailing
		/// backslashes are doubled so they cannot escape the closing quote. For example, x\"
		/// becomes x\\\" and C:\dir\ becomes C:\dir\\, while an empty or null value gives an empty
		/// string.
		/// </summary>
		private static string EscapeArgument(string value)
		{
			if(string.IsNullOrEmpty(value))
				return string.Empty;

			var sb = new StringBuilder();
			// Backslashes are held back until the next character shows whether they precede a
			// quote.
			int backslashes = 0;

			foreach(char c in value){
				if(c == '\\'){
					backslashes++;
					continue;
				}
				if(c == '"'){
					sb.Append('\\', backslashes * 2 + 1);
				}
				else{
					sb.Append('\\', backslashes);
				}
				sb.Append(c);
				backslashes = 0;
			}

			sb.Append('\\', backslashes * 2);

			return sb.ToString();
		}
		
		
		
		/// <summary>
		/// Writes a starting count of 30 only once: if a readable count already exists, it returns
		/// true without changes. The key must have exactly four dash-separated parts. The stored
		/// text is part four, "#", the transfer code without dashes, "30", "!FT" and the full key,
		/// encrypted and prefixed with "2Encrypted".
		/// </summary>
		internal static bool AddThirtyEvaluationCounttoHKCU(string license_key)
		{

			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {

				

				return false;

			}

			if(getRegistryEvaluateCount()!=null){


				logger.Info("Registry already contains Evaluation Count");

				return true;
			}
			var temp = license_key.Split(new char[]{'-'});

			if(temp.Length!=4){
				logger.Error("Invalid Customerkey");
				return false;
			}

			

			var temp_str = temp[3]+"#"+Helper.GetTransferCode(license_key).Replace("-",string.Empty)+"30!FT"+license_key;

			storeinWindowsRegistry("2Encrypted"+SOCrypt.GetBlowfishCFB8EncryptedString(temp_str),"LicProductNum",false);

			return true;

			


		}
		
		
		/// <summary>
		/// Reads from the new HKCU path, or from the old per-user path only when the new key is
		/// missing, searching the new-prefix value name in both cases. After "2Encrypted" is
		/// removed, the rest is Base64-decoded and decrypted. The count is the last two characters
		/// before the first "!FT", so "…#ABCD30!FT…" gives "30".
		/// </summary>
		internal static String getRegistryEvaluateCount()
		{

			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {

				return null;

			}

			var key_to_search = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registrypaths.getNewPath(),false);

			if(key_to_search == null) 
					key_to_search = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registrypaths.getOlduserpath(),false);

			var temp = getKeyValue (key_to_search,Registrypaths.getNewKeyValue()+"LicProductNum");

			if(temp.IsSome){

				var res_temp = SOCrypt.GetBlowfishCFB8DecryptedString(Convert.FromBase64String(temp.FirstOrDefault().Replace("2Encrypted",String.Empty))).Split(new string[]{"!FT"},StringSplitOptions.None);

				return res_temp[0].Substring(res_temp[0].Length - 2 , 2);
			}
			return null;

			
			
		}

		/// <summary>
		/// Lowers the two-digit count by one, floors it at zero and pads it back to two digits:
		/// "30" becomes "29", "01" becomes "00", and "00" stays "00". The result is always written
		/// to the new HKCU path, whichever path it was read from.
		/// </summary>
		internal static bool DecrementEvaluateCount()
		{

			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {

				

				return false;

			}


			var key_to_search = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registrypaths.getNewPath(),false);

			if(key_to_search == null) 
					key_to_search = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registrypaths.getOlduserpath(),false);
			
			var temp = GetKeyValue (key_to_search,Registrypaths.getNewKeyValue()+"LicProductNum",Registrypaths.getOldKeyValue()+"LicProductNum");

			if(temp != null){

				string orig_str = SOCrypt.GetBlowfishCFB8DecryptedString(Convert.FromBase64String(temp.Replace("2Encrypted",String.Empty)));

				string[] orig_str_split_arr = orig_str.Split(new string[]{"!FT"},StringSplitOptions.None);

				string count_str = orig_str_split_arr[0].Substring(orig_str_split_arr[0].Length - 2 , 2);

				int count_str_int = Int32.Parse(count_str);

				count_str_int --;

				if(count_str_int < 0){
					count_str_int = 0;
				}

				string new_count_str = count_str_int.ToString();

				if(new_count_str.Length < 2)
						new_count_str = "0"+new_count_str;

				// Replace changes every occurrence of the old count followed by "!FT".
				orig_str = orig_str.Replace( count_str+"!FT",new_count_str+"!FT");

				temp = "2Encrypted" + SOCrypt.GetBlowfishCFB8EncryptedString(orig_str); 
			

				storeinWindowsRegistry(temp,"LicProductNum",false);

				return true;

			}	

			return false;

		}


		/// <summary>
		/// Tries the new value name first and falls back to the old one, each by substring match;
		/// returns null when the key or either name is null.
		/// </summary>
		private static String GetKeyValue(RegistryKey key, String NewValueName,String OldValueName)
		{

			if(!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {

				

				return null;

			}

			if (key == null || NewValueName == null || OldValueName == null)
				return null;

			List <string> key_valuenames = key.GetValueNames().ToList();

			string keyName = null;

			keyName = key_valuenames.Where(x=>x.Contains(NewValueName)).FirstOrDefault();

			if(keyName == null)
				keyName = key_valuenames.Where(x=>x.Contains(OldValueName)).FirstOrDefault();

			if (keyName != null)
				return (string)key.GetValue(keyName);

			return null;
		}
		
		
		
		
		/// <summary>
		/// The uint serial is cast to int, so serials above int.MaxValue wrap negative before
		/// Math.Abs. The result is the Helper.AdditionDigitsInString value for those digits
		/// followed by the absolute serial itself.
		/// </summary>
		internal static string VolumechecksumSerialNo()
		{
			int temp = Math.Abs((Int32)GetDriveSerialNumber());


			
			return (Helper.AdditionDigitsInString(temp.ToString()).ToString() + Math.Abs(temp).ToString());
		}
		
		/// <summary>
		/// Queries the C:\ volume with 64-byte buffers for the volume and file-system names; only
		/// the serial number is returned.
		/// </summary>
		internal static uint GetDriveSerialNumber(){
			                                                      
			const string drive = "C:\\";
			uint volSerialNo,maxCompLen,sysFlags;                 
			uint volNameSize=64,sysNameSize=64;                   
			IntPtr volName=Marshal.AllocHGlobal((Int32)volNameSize);     
			IntPtr sysName=Marshal.AllocHGlobal((Int32)sysNameSize);     
			bool ok=GetVolumeInformationA(drive,volName,volNameSize,out volSerialNo,out maxCompLen,out sysFlags,sysName,sysNameSize);
			String volumeName="";                                 
			String systemName="";                                 
			volumeName=Marshal.PtrToStringAnsi(volName);                  
			systemName=Marshal.PtrToStringAnsi(sysName);                  
			return volSerialNo;                                   
		}
		                                          


	}
}
