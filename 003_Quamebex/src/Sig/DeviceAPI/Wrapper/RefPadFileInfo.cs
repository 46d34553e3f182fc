/*
 * Wraps a PadFileInfo so that callers read only its Name and Size; instances come from Of because
 * the constructor is private.
 */
namespace Sig.DeviceAPI.Wrapper
{
    internal class RefPadFileInfo
    {
        private readonly PadFileInfo padFileInfo;
        private RefPadFileInfo (PadFileInfo padFileInfo) => this.padFileInfo = padFileInfo;

        internal static RefPadFileInfo Of (PadFileInfo padFileInfo) => new RefPadFileInfo(padFileInfo);

        internal string Name => padFileInfo.Name;
        internal int Size => padFileInfo.Size;
    }
}
