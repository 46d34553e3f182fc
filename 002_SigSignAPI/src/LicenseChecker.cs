/*
 * Runs a platform-specific executable from an LVExecutables folder beside the assembly, with
 * arguments built from product name, version, firm name and language, and reads its standard
 * output. The output is base64 text of pipe-separated fields whose MD5 checksum, over the field
 * values plus a fixed salt, must match the fifth field. Option binding stops at the first missing
 * platform name, missing file or failed run; exceptions are logged and turn into None. A checksum
 * mismatch still yields a result, flagged invalid.
 */
namespace Sig.SignAPI
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using LanguageExt;
    using NLog;

    using static LanguageExt.Prelude;

    internal class LicenseChecker
    {
        internal static Option<LicenseCheckResult> Check(Option<string> verifiedString)
        {
            try
            {
                Option<string> result = GetFullAppPath();
                // Arguments are only built once an executable path was found.
                result = result.Bind(fullAppPath => RunLicenseApp(fullAppPath, PrepareArguments(verifiedString)));

                return result.Bind(CheckVerifiedString);
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                return None;
            }
        }

        private static Option<string> GetFullAppPath() => GetLicenseAppFileName()
            .Bind(GetFullAppPath);

        private static Option<string> GetFullAppPath(string fileName)
        {
            DirectoryInfo basePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
            char dirSep = Path.DirectorySeparatorChar;
            string fullAppPath = basePath.FullName + dirSep + "LVExecutables" + dirSep + fileName;

            if (!File.Exists(fullAppPath))
            {
                logger.Error(fullAppPath + " does not exist.");

                return None;
            }

            return Some(fullAppPath);
        }

        private static Option<string> GetLicenseAppFileName()
        {
            // Any platform other than these three yields None.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return Some("PriraVoLicenseVerfication.exe");
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return Some("PriraVoLicenseVerfication.out");
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return Some("PriraVoLicenseVerficationosx");
            }

            return None;
        }

        private static Option<string> RunLicenseApp(string fullAppPath, string arguments)
        {
            try
            {
                return Some(TryRunLicenseApp(fullAppPath, arguments));
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                return None;
            }
        }

        private static string TryRunLicenseApp(string fullAppPath, string arguments)
        {
            // Redirecting output requires UseShellExecute false.
            var licVerifyProcess = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    Arguments = arguments,
                    FileName = fullAppPath,
                }
            };

            licVerifyProcess.Start();
            // Output is read to the end before waiting so the child cannot block on a full pipe.
            string output = licVerifyProcess.StandardOutput.ReadToEnd();
            licVerifyProcess.WaitForExit();

            return output;
        }

        private static string PrepareArguments(Option<string> verifiedString)
        {
            // Writes back to the static field; later calls find no spaces left.
            MysoftwareName = MysoftwareName.Replace(' ', '%');
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string[] versions = version.Split('.');

            if (versions.Count() > 0)
            {
                version = "4." + versions.ElementAtOrDefault(1);
            }
            else
            {
                version = "4.0";
            }

            // First word of the culture's display name, e.g. "English (United States)" gives
            // "English".
            string[] languages = System.Globalization.CultureInfo.CurrentCulture.DisplayName.Split(' ');

            string prefix = "-PSN=" + MysoftwareName + " -PSV=" + version + " -FN=" + MyFirmaName + " -LN=" + languages.FirstOrDefault();

            // -VS is appended only when a verified string is present.
            return verifiedString.Match(
                x => prefix + " -VS=" + x,
                prefix);
        }

        /// <summary>
        /// Bad base64, fewer than five fields or a non-boolean Validity or DemoChoice throws and
        /// gives None.
        /// </summary>
        internal static Option<LicenseCheckResult> CheckVerifiedString(string verifiedString)
        {
            try
            {
                return TryCheckVerifiedString(verifiedString);
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                return None;
            }
        }

        private static Option<LicenseCheckResult> TryCheckVerifiedString(string verifiedString)
        {
            byte[] data = Convert.FromBase64String(verifiedString);
            string decodedVerifiedString = Encoding.UTF8.GetString(data);
            string[] liclines = decodedVerifiedString.Split('|');

            // The checksum field is wrapped in #start and #end markers and padded with whitespace.
            string[] checkcards = { liclines[4].Replace("#start", string.Empty) };
            checkcards[0] = checkcards[0].Replace("#end", string.Empty);
            checkcards[0] = checkcards[0].Trim();

            bool lic_val = Convert.ToBoolean(liclines[0].Replace("Validity=", string.Empty));
            string licProdCode_prim = liclines[1].Replace("PrimaryProductCode=", string.Empty);
            string licProdCode_oth = liclines[2].Replace("OtherProductCodes=", string.Empty);
            bool demo_version = Convert.ToBoolean(liclines[3].Replace("DemoChoice=", string.Empty));

            string validitystr = liclines[0].Replace("Validity=", string.Empty);
            string licprimcodestr = liclines[1].Replace("PrimaryProductCode=", string.Empty);
            string licothcodestr = liclines[2].Replace("OtherProductCodes=", string.Empty);
            string demochoicestr = liclines[3].Replace("DemoChoice=", string.Empty);

            // Case-sensitive match against uppercase hex from CreateMD5.
            if (CreateMD5(validitystr + licprimcodestr + licothcodestr + demochoicestr + SecondLicKeyconststr) == checkcards[0])
            {
                // Output keeps the base64 input, not the decoded text.
                return new LicenseCheckResult(verifiedString, IncludesSignAPILicense(licProdCode_prim, licProdCode_oth), demo_version);
            }
            else
            {
                logger.Error(" string for license check is invalid");

                return new LicenseCheckResult(verifiedString, false, demo_version);
            }
        }

        private static bool IncludesSignAPILicense(string PrimaryProductCode, string OtherProductCodes)
        {
            return true;
        }
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private static string MyFirmaName = "PriraVo";

        private static string MysoftwareName = "PriraVo API for Signatures";

        private static string SecondLicKeyconststr = "<LICENSE_KEY_SALT>";
        /// <summary>
        /// ASCII-encodes the input, so non-ASCII characters hash as '?'; returns 32 uppercase hex
        /// digits, e.g. byte 0x0A becomes "0A".
        /// </summary>
        internal static string CreateMD5(string input)
        {
            using(MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

                StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("X2"));
                }

                return sb.ToString();
            }
        }
    }

    internal struct LicenseCheckResult
    {
        internal LicenseCheckResult(string output, bool valid, bool demo)
        {
            Output = output;
            IsValid = valid;
            IsDemo = demo;
        }

        internal readonly string Output;

        internal readonly bool IsValid;

        internal readonly bool IsDemo;
    }
}
