/*
 * Delegate that builds stamp text from label and value pairs for signer, reason and location, plus
 * a timestamp.
 */
using System;

namespace Sig.SignAPI.Stamp;

public delegate string TextBuilder(
    string signedBy,   string   signer,
    string reasonForSigningIs, string reason,
    string locationAndDateIs, string location, DateTime dateTime);
