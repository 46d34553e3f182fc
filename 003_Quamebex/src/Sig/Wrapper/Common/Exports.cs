/*
 * Entry points callable from native code: they free one pointer or the whole memory tree, report
 * the last error code, and return strings allocated as UTF-8 and registered in the tree so the
 * caller frees them through Free or FreeAll.
 */
using LanguageExt;
using NLog;

namespace Sig.Wrapper.Common;

public static class Exports
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    [System.Runtime.InteropServices.UnmanagedCallersOnly()]
    public static int Free(nint ptr)
    {
        // A pointer not found in the tree is ignored and 0 is still returned.
        MemoryTree.Free(ptr);
        return 0;
    }

    [System.Runtime.InteropServices.UnmanagedCallersOnly()]
    public static int FreeAll()
    {
        logger.Debug("Freeing memory");
        MemoryTree.Free();
        logger.Debug("Freeing Memory Completed");
        return 0;
    }

    [System.Runtime.InteropServices.UnmanagedCallersOnly()]
    public static int GetLastQuamebexError()
    {
        return LastError.Get();
    }

    [System.Runtime.InteropServices.UnmanagedCallersOnly()]
    public static int Subtract(int a, int b)
    {
        return a - b;
    }

    [System.Runtime.InteropServices.UnmanagedCallersOnly()]
    public static nint GetHello()
    {
        var response = GetHelloNet();
        return response;
    }

    [System.Runtime.InteropServices.UnmanagedCallersOnly()]
    public static nint Echo(nint text)
    {
        var text1 = StringMarshal.ToManagedString(text);
        // A zero text pointer or a failed allocation gives zero; otherwise the echo is a new
        // string owned by the tree.
        return (from x in text1
            from y in StringToFree.Of(x)
                .Do(AddToMemoryTree)
            select (nint)y).Match(x => x, () => nint.Zero);
    }

    private static nint GetHelloNet()
    {
        return StringToFree.Of("Hello")
            .Do(AddToMemoryTree)
            .Match(x => x, () => nint.Zero);
    }

    private static Action<MemoryToFree> AddToMemoryTree => x => MemoryTree.Add(x);
}
