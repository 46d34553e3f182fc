namespace Sig.SignAPI.Translation
{
    /// <summary>
    /// The labels of the signature stamp, which the stamp text builder puts before each value.
    /// </summary>
    internal static class Resources
    {
        internal static string SignedBy => "Signed by";

        internal static string ReasonForSigning => "Reason";

        internal static string Location => "Location and date";
    }
}
