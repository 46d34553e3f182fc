/*
 * Tree node for a bitmap handle that frees it with DeleteObject from the Windows or Unix GDI
 * binding, chosen at free time from the reported platform; logging comes from AddressableToFree.
 */
using NLog;

namespace Sig.Wrapper.Common;

public sealed class HBitmapToFree : AddressableToFree
{
    private HBitmapToFree(nint pointer) : base(pointer)
    {
    }
    public static HBitmapToFree Of(nint pointer)
    {
        LogAllocation(pointer, "HBitmap");
        return new HBitmapToFree(pointer);
    }
    private protected override void FreeThis()
    {
        switch (Environment.OSVersion.Platform)
        {
            case PlatformID.Win32S:
            case PlatformID.Win32Windows:
            case PlatformID.Win32NT:
            case PlatformID.WinCE:
                var response=InvokeGDIOnWin.DeleteObject(pointer);
                logger.Debug("GDI returned: {response}", response);
                break;
            case PlatformID.Unix:
            case PlatformID.MacOSX:
                InvokeGDIOnUnix.DeleteObject(pointer);
                break;
            // On these platforms the handle is not released, though the node is still removed from
            // its parent.
            case PlatformID.Xbox:
            case PlatformID.Other:
            default:
                break;
        }
    }
}
