/*
 * Signer details sent with a signature. The signing time is kept as milliseconds since the Unix
 * epoch and is converted to and from the service message.
 */
using System;

namespace Sig.PdfClient
{
    public class SignatureInfo
    {
        public string Name { get; set; } = "";
        public string Reason { get; set; } = "";
        public string Location { get; set; } = "";
        public string ContactInfo { get; set; } = "";
        internal long time;

        /// <summary>
        /// Defaults the time to the current UTC instant.
        /// </summary>
        public SignatureInfo()
        {
            time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public SignatureInfo(DateTimeOffset dateTimeOffset)
        {
            time = dateTimeOffset.ToUnixTimeMilliseconds();
        }

        internal SignatureInfo(Com.So.PdfService.SignatureInfo comSignatureInfo)
        {
            Name = comSignatureInfo.Name;
            Reason = comSignatureInfo.Reason;
            Location = comSignatureInfo.Location;
            ContactInfo = comSignatureInfo.ContactInfo;
            time = comSignatureInfo.Time;
        }

        /// <summary>
        /// A time of 0 or less means no time and gives null. A time of 1000 gives one second after
        /// the Unix epoch, at offset zero.
        /// </summary>
        public DateTimeOffset? GetTime() =>
            time <= 0 ? default(DateTimeOffset?) : DateTimeOffset.FromUnixTimeMilliseconds(time);

        internal Com.So.PdfService.SignatureInfo ToComSignatureInfo() => new Com.So.PdfService.SignatureInfo
        {
            Name = Name,
            Reason = Reason,
            Location = Location,
            ContactInfo = ContactInfo,
            Time = time
        };
    }
}
