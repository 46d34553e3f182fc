/*
 * Tree node that owns an IDisposable: freeing it disposes the object, logging its runtime type,
 * and Has lets the tree check whether a given object is already wrapped.
 */
using NLog;

namespace Sig.Wrapper.Common;

public sealed class DisposableToFree : MemoryToFree
{

    private readonly IDisposable disposable;
    private DisposableToFree(IDisposable disposable)
    {
        this.disposable = disposable;
    }
    public static DisposableToFree Of(IDisposable disposable)
    {
        LogAllocation(disposable);
        return new DisposableToFree(disposable);
    }

    private protected override void FreeThis()
    {
        disposable.Dispose();
    }
    private static void LogAllocation(IDisposable disposable)
    {
        logger.Debug($"Allocated a disposable {disposable.GetType()}");
    }

    public bool Has(IDisposable disposable)
    {
        // Compares references, so only the very same object counts as wrapped.
        return this.disposable == disposable;
    }

    private protected override void LogFree()
    {
        logger.Debug($"Disposing a {disposable.GetType()}");
    }
}
