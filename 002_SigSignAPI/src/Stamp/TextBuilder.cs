/*
 * Callback that builds one string from three label/value pairs plus a DateTime.
 */
using System;

namespace Sig.SignAPI.Stamp
{
    public delegate string TextBuilder(string signedBy, string signer, string reasonForSigningIs, string reason, string locationAndDateIs, string location, DateTime dateTime);
}
