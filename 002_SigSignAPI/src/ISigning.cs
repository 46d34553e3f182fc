using LanguageExt;
using Sig.DeviceAPI.Communication.Message;
using Sig.DeviceAPI.Communication.WebSocket;
using Sig.DeviceAPI.Config;
using Sig.PdfClient;
using Sig.SignAPI.Dialog;
using Sig.SignAPI.Model;
using Sig.SignAPI.Zoom;
using System;
using System.Threading.Tasks;

namespace Sig.SignAPI
{
    /// <summary>
    /// Both the input and the result are Options, so a missing verified string and a missing result
    /// are expressed without null.
    /// </summary>
    internal delegate Option<LicenseCheckResult> CheckLicense(Option<string> verifiedString);

    /// <summary>
    /// Disposable, so callers should dispose it once signing or viewing is finished.
    /// </summary>
    public interface ISigning : IDisposable
    {
        /// <summary>
        /// Exposes the device driver this signing session works through.
        /// </summary>
        DeviceAPI.IDriver Driver { get; }

        /// <summary>
        /// Exposes the PDF client behind the document being signed or viewed.
        /// </summary>
        PdfClient.IClient Client { get; }

        /// <summary>
        /// Checks if the device is available and asynchronously starts the signature process.
        /// <para>If the error code = -1, it means that the device is not connected.</para>
        /// </summary>
        /// <param name="signFieldName">SignField name</param>
        /// <param name="signFieldPosition">SignField position</param>
        /// <param name="signatureInfo"></param>
        /// <param name="behaviour"></param>
        /// <returns>true when the function is successfully completed.</returns>
        Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition, SignatureInfo signatureInfo = null, Behaviour behaviour = null);

        /// <summary>
        /// View single page of the document
        /// </summary>
        /// <param name="pageNumber">Page nubmber starting at 1</param>
        /// <param name="zoomLevel">Specific zoom level</param>
        /// <param name="startSignatureButtonEnabled">To show signature button</param>
        /// <returns></returns>
        Task<bool> ViewDocumentAsync(int pageNumber, Level? zoomLevel = null, bool? startSignatureButtonEnabled = null);
    }
}
