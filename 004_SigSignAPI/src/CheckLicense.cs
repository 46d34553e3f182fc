/*
 * Delegate type that maps an optional verified string to an optional license check result.
 */
using LanguageExt;

namespace Sig.SignAPI;

internal delegate Option<LicenseCheckResult> CheckLicense(Option<string> verifiedString);
