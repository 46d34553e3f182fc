/*
 * Keeps one process-wide licence check result and acts on it. Set and CheckParentSoftware store a
 * result, and CheckAndPassTo loads the stored licence output into a driver, checking first if
 * nothing is stored. After each new result, reflection writes a delegate into a static DemoStamp
 * field of Sig.PdfClient.Client. That delegate makes the PDF client stamp when there is no valid
 * full licence and the driver does not stamp itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LanguageExt;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Helper;
using Sig.PdfClient;
using static LanguageExt.Prelude;

// ReSharper disable LocalizableElement

namespace Sig.SignAPI
{
    public static class License
    {
        /// <summary>
        /// This is None until a check has run. It is shared static state that the demo-stamp
        /// delegate reads live.
        /// </summary>
        private static Option<LicenseCheckResult> licenseCheckResult;

        public static void Set(string verifiedString)
        {
            Set(verifiedString, checkWithLicenseChecker);
        }

        internal static void Set(string verifiedString, CheckLicense checkLicense)
        {
            // Replaces any earlier result, even with None.
            licenseCheckResult = checkLicense(verifiedString);
            // The lambda reads ClientShallStamp on every call, so later changes to the stored
            // result are seen without setting the field again.
            SetClientDemoStamp(() => ClientShallStamp);
        }

        internal static void CheckAndPassTo(IDriver driver)
        {
            // Reuses a stored result, or else runs the checker with no string. Do loads the output
            // into the driver only when there is a result. The outcome is stored, so a later call
            // checks again only if it was None.
            licenseCheckResult = licenseCheckResult
                .Match<Option<LicenseCheckResult>>(x => x, () => checkWithLicenseChecker(None))
                .Do(response => driver.LoadLicensestring(response.Output));
        }

        /// <summary>
        /// The licence of the software this SDK runs in, as DalveRix finds it for that product,
        /// its licence extensions and the custom licence folder. A valid one is kept and passed
        /// on as Set does; anything else leaves the licence as it was and gives false.
        /// </summary>
        internal static bool CheckParentSoftware(IDriver driver, string softwareName, string licenseExtensions,
            bool isNextGenDevice, string customLicensePath)
        {
            if (softwareName == null) return false;
            var sol = new DalveRix.Sol(softwareName, string.Empty);
            sol.setLicenseExtensions(licenseExtensions ?? string.Empty);
            sol.setIfnextGenDevice(isNextGenDevice);
            sol.setCustomLicPath(customLicensePath);
            var result = sol.check();
            if (!result.IsValid) return false;

            licenseCheckResult = new LicenseCheckResult(result.Output, result.IsValid, result.IsDemo);
            // A null driver skips loading, but the result is still stored.
            driver?.LoadLicensestring(result.Output);
            SetClientDemoStamp(() => ClientShallStamp);
            return true;
        }

        private static CheckLicense checkWithLicenseChecker => LicenseChecker.Check;

        private static bool ClientShallStamp => NoSignApiLicense && !DriverStamps;

        private static bool DriverStamps => DriverInfo.MayDemoStamp();

        /// <summary>
        /// No stored result at all counts as unlicensed.
        /// </summary>
        private static bool NoSignApiLicense => licenseCheckResult.Match(result => result.IsDemo || !result.IsValid, true);

        private static void SetClientDemoStamp(Func<bool> demoStamp)
        {
            var option = ClientTypeInfo();
            // If the type has no field of that name, the null-conditional skips it. The null
            // target means the field is static.
            option.IfSome(type => { type.GetDeclaredField("DemoStamp")?.SetValue(null, demoStamp); });
        }

        private static Option<TypeInfo> ClientTypeInfo()
        {
            // Searches the types of the assembly that holds Field for that exact full name and
            // returns the first match, or None.
            return ((IEnumerable<Assembly>)Optional(typeof(Field).Assembly))
                .Bind(x => x?.GetTypes())
                .Filter(x => x.FullName?.Equals("Sig.PdfClient.Client") ?? false)
                .Map(x => x.GetTypeInfo())
                .HeadOrNone();
        }
    }
}
