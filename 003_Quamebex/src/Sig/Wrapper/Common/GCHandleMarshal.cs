/*
 * Resolves a native handle value back to a managed object, but only when a GCHandleToFree with
 * that exact value is registered in the memory tree; unknown handles, freed handles and targets of
 * the wrong type all give None.
 */
using LanguageExt;

namespace Sig.Wrapper.Common;

public static class GCHandleMarshal
{
    public static Option<T> GetInstance<T>(nint handle) where T : class
    {
        // Walks the whole tree on every call, so lookup cost grows with the number of registered
        // nodes.
        var gcHandles = MemoryTree.GetGCHandles();
        var ptrs = gcHandles.Map(System.Runtime.InteropServices.GCHandle.ToIntPtr);
        var filter = ptrs.Where(x => x == handle);
        var instances = filter.Bind(x => GetTarget<T>(x).ToSeq());
        var head = instances.HeadOrNone();
        return head;
    }

    private static Option<T> GetTarget<T>(nint handle) where T : class
    {
        var opt = GetHandle(handle);
        // The as cast turns a target of another type into null, which Optional maps to None.
        return opt.Bind(gcHandle => Prelude.Optional(gcHandle.Target as T));
    }

    private static Option<System.Runtime.InteropServices.GCHandle> GetHandle(nint handle)
    {
        var genericHandle = TryGetHandle(handle).Match(
            Prelude.Some,
            _ => Option<System.Runtime.InteropServices.GCHandle>.None
            );
        return genericHandle;
    }

    private static Try<System.Runtime.InteropServices.GCHandle> TryGetHandle(nint handle)
    {
        // FromIntPtr throws for a zero pointer; Try catches that.
        return () => System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
    }
}

/// <summary>
/// Extension forms of GCHandleMarshal for the wrappers that call them on a handle or an object.
/// </summary>
public static class GCHandleMarshalEx
{
    public static Option<T> GetInstance<T>(this nint handle) where T : class
    {
        return GCHandleMarshal.GetInstance<T>(handle);
    }

    /// <summary>
    /// An object of another type gives None.
    /// </summary>
    public static Option<T> GetInstance<T>(this object o) where T : class
    {
        return Prelude.Optional(o as T);
    }
}
