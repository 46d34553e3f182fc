/*
 * Tree node owning a block from Marshal.AllocHGlobal, released with FreeHGlobal when the node is
 * freed, so the pointer must come from AllocHGlobal.
 */
using System.Runtime.InteropServices;
using NLog;

namespace Sig.Wrapper.Common;

public sealed class HGlobalToFree : AddressableToFree
{
    private HGlobalToFree(nint pointer) : base(pointer)
    {
    }
    public static HGlobalToFree Of(nint pointer)
    {
        LogAllocation(pointer, "HGlobal");
        return new HGlobalToFree(pointer);
    }

    private protected override void FreeThis()
    {
        Marshal.FreeHGlobal(pointer);
    }
}
