/*
 * Contract for a disposable signing session that exposes its device driver and PDF client. It
 * offers async signing either for a named field or with no arguments, retrieval of signed XML as
 * bytes, page viewing and an update event.
 */
using System;
using System.Threading.Tasks;

using Sig.DeviceAPI;
using Sig.PdfClient;
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI;

public interface ISigning : IDisposable
{
    IDriver Driver { get; }

    IClient Client { get; }

    Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition, SignatureInfo? signatureInfo = null, Behaviour? behaviour = null);

    event EventHandler SigningUpdateEvent;

    Task<bool> SignAsync();

    Task<byte[]> GetSignedXml();

    Task<bool> ViewDocumentAsync(int pageNumber, Level? zoomLevel = null, bool? startSignatureButtonEnabled = null);
}
