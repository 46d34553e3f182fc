/*
 * Base for tree nodes that own memory at a native address. It keeps the pointer given at
 * construction, logs allocations and frees in hex, and converts implicitly to the pointer so a
 * node can be handed straight back to native code.
 */
using NLog;

namespace Sig.Wrapper.Common;

public abstract class AddressableToFree : MemoryToFree
{
    private protected readonly nint pointer = nint.Zero;
    private protected AddressableToFree()
    {
    }

    public virtual nint GetPointer()
    {
        return pointer;
    }

    private protected AddressableToFree(nint pointer)
    {
        this.pointer = pointer;
    }

    private protected override void LogFree()
    {
        logger.Debug("Freeing memory at " + PrettyAddress());
    }

    private protected string PrettyAddress()
    {
        return PrettyAddress(GetPointer());
    }

    private protected static void LogAllocation(nint ptr, string name)
    {
        logger.Debug("Allocated " + name + " at " + PrettyAddress(ptr));
    }

    private static string PrettyAddress(nint ptr)
    {
        return "0x" + ptr.ToString("x");
    }
    /// <summary>
    /// Uses the field, not GetPointer, so an override of GetPointer does not affect this
    /// conversion.
    /// </summary>
    public static implicit operator nint(AddressableToFree x)
    {
        return x.pointer;
    }
}
