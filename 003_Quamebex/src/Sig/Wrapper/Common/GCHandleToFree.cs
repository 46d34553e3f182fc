/*
 * Tree node that owns a GCHandle; its address is the handle's IntPtr value, so the number handed
 * to native code is also the key that Free(ptr) and GCHandleMarshal.GetInstance search for.
 */
using NLog;

namespace Sig.Wrapper.Common;

public sealed class GCHandleToFree : AddressableToFree
{

    private System.Runtime.InteropServices.GCHandle handle;
    private GCHandleToFree(System.Runtime.InteropServices.GCHandle handle) : base(ToPointer(handle))
    {
        this.handle = handle;
    }
    public static GCHandleToFree Of(System.Runtime.InteropServices.GCHandle handle)
    {
        var pointer = ToPointer(handle);
        LogAllocation(pointer, $"GCHandle to a {handle.Target?.GetType()}");
        return new GCHandleToFree(handle);
    }

    public System.Runtime.InteropServices.GCHandle GetHandle()
    {
        return handle;
    }

    private static nint ToPointer(System.Runtime.InteropServices.GCHandle handle)
    {
        return System.Runtime.InteropServices.GCHandle.ToIntPtr(handle);
    }

    private protected override void FreeThis()
    {
        handle.Free();
    }
    private protected override void LogFree()
    {
        // Target is still readable here because MemoryToFree.Free calls LogFree before FreeThis;
        // after handle.Free it could not be read.
        logger.Debug($"Freeing GCHandle {PrettyAddress()} to a {handle.Target?.GetType()}");
    }
    
}
