/*
 * Composes the HTML stamp text from labels and values, with lines separated by br tags. Get
 * returns a TextBuilder lambda whose flags choose which of the signer, reason, and location or
 * time lines to include. Build always writes all three lines.
 */
using System;
using System.Text;

namespace Sig.SignAPI.Stamp
{
    public class DefaultTextBuilder
    {
        internal static string Build(string signedBy, string signer,
            string reasonForSigningIs, string reason,
            string locationAndDateIs, string location, DateTime dateTime)
        {
            return signedBy + ": " + signer + "<br>" +
                                 reasonForSigningIs + ": " + reason + "<br>" +
                                 string.Format("{0}: {1}, {2}", locationAndDateIs, location, dateTime.ToLocalTime());
        }

        public static TextBuilder Get(bool useSigner = true, bool useReason = true, bool useLocation = true, bool useTime = true)
        {
            return (signedBy, signer, reasonForSigningIs, reason, locationAndDateIs, location, dateTime) =>
            {
                var htmlText = new StringBuilder();
                if (useSigner)
                {
                    htmlText.Append(signedBy + ": " + signer + "<br>");
                }

                if (useReason)
                {
                    htmlText.Append(reasonForSigningIs + ": " + reason + "<br>");
                }

                // Location and time share one line in the form label, location, time. Location on
                // its own keeps its label, while time on its own is written without a label. Times
                // are converted to local time and formatted with the current culture.
                if (useLocation & useTime)
                {
                    htmlText.Append(string.Format("{0}: {1}, {2}", locationAndDateIs, location, dateTime.ToLocalTime()));
                }
                else if (useLocation)
                {
                    htmlText.Append(locationAndDateIs + ": " + location);
                }
                else if (useTime)
                {
                    htmlText.Append(dateTime.ToLocalTime());
                }

                return htmlText.ToString();
            };
        }
    }
}
