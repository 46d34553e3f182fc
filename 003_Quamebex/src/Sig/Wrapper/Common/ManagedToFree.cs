/*
 * Tree node that holds a managed value; freeing it releases nothing and logs nothing, it only
 * unlinks the node from its parent.
 */
using NLog;

namespace Sig.Wrapper.Common;

public sealed class ManagedToFree<T> : MemoryToFree
{
    public readonly T Value;
    private ManagedToFree(T value)
    {
        Value = value;
    }

    public static ManagedToFree<T> Of(T t)
    {
        return new ManagedToFree<T>(t);
    }

    private protected override void FreeThis()
    {
    }
    private protected override void LogFree()
    {
    }
}
