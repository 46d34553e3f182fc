/*
 * Process-wide ownership tree that native-facing code registers allocations in; frees of single
 * pointers and of the whole tree run under one lock, and the root itself releases nothing, so
 * after FreeAll the empty root accepts new nodes.
 */
using System.Runtime.InteropServices;
using LanguageExt;
using NLog;

namespace Sig.Wrapper.Common;

public static class MemoryTree
{
    private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
    private static MemoryToFree Root = new MemoryTreeRoot();
    private static readonly object freeLock = new Object();
    public static void Free()
    {
        if (Root.IsNull())
        {
            logger.Error("Root is already null, returning");
            return;
        }
        try
        {
            logger.Debug("Freeing Root");
            // Exceptions are logged, not rethrown, so a failing free returns normally to the
            // native caller; nodes freed before the failure stay freed.
            lock (freeLock) Root.Free();
            logger.Debug("Freeing Root Successful");
        }
        catch (Exception e)
        {
            logger.Error("Exception Caught : " + e.Message);
        }
    }

    public static void Free(nint ptr)
    {
        // Single-pointer frees and Free() of the whole tree share this lock.
        lock (freeLock)
        {
            var toFree = FindAdressableNode(ptr);
            // Frees the whole subtree under the found node; an unknown pointer does nothing.
            toFree.Do(m => { m.Free(); });
        }
    }

    public static Option<AddressableToFree> FindAdressableNode(nint ptr)
    {
        return Root.FindAdressableNode(ptr);
    }
    public static LanguageExt.Unit Add(MemoryToFree m)
    {
        return Root.Add(m);
    }

    public static LanguageExt.Unit MayAdd(IDisposable disposable)
    {
        // Wrapping the same object twice would dispose it twice when the tree is freed, so the
        // whole tree is searched by reference first.
        if (!HasDisposable(disposable)) return Add(DisposableToFree.Of(disposable));
        return Prelude.unit;
    }

    public static bool HasDisposable(IDisposable disposable)
    {
        var list = Root.Flatten();
        return (from m in list where m is DisposableToFree disposableToFree && disposableToFree.Has(disposable) select m).Any();
    }
    public static Seq<GCHandle> GetGCHandles()
    {
        var list = Root.Flatten();
        return (from x in list where x is GCHandleToFree select x).Cast<GCHandleToFree>()
            .Map(x=>x.GetHandle());
    }
    /// <summary>
    /// Always false, so FreeOrAddIfCalleeHasToFree always frees immediately.
    /// </summary>
    private static bool calleeHasToFree { get => false; }
    public static void FreeOrAddIfCalleeHasToFree(MemoryToFree memoryToFree)
    {
        if (calleeHasToFree)
        {
            Add(memoryToFree);
            return;
        }
        memoryToFree.Free();
    }
}
