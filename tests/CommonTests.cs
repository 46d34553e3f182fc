/*
 * Calls exports of the common native library through unmanaged function pointers that Native.Fn
 * finds by name. It checks an integer, a fixed-string and a UTF-8 round trip, and that Free
 * removes one returned pointer from MemoryTree while FreeAll removes every remaining one. Parallel
 * test runs are off for the whole assembly because FreeAll and the other tests share the one
 * static MemoryTree.
 */
using Sig.Wrapper.Common;
using static SigSignAPI.Wrapper.Tests.Native;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SigSignAPI.Wrapper.Tests;

public unsafe class CommonTests
{
    [Fact]
    public void SmokeExportsAnswer()
    {
        Assert.Equal(3, ((delegate* unmanaged<int, int, int>)Fn(Common, "Subtract"))(5, 2));
        Assert.Equal("Hello", Str(((delegate* unmanaged<nint>)Fn(Common, "GetHello"))()));
        // The non-ASCII letters check that Echo keeps multi-byte UTF-8 intact, not just ASCII.
        var text = Utf8("grüß dich");
        Assert.Equal("grüß dich", Str(((delegate* unmanaged<nint, nint>)Fn(Common, "Echo"))(text)));
    }

    [Fact]
    public void FreeReleasesOneNodeAndFreeAllTheRest()
    {
        var echo = (delegate* unmanaged<nint, nint>)Fn(Common, "Echo");
        var a = echo(Utf8("a"));
        var b = echo(Utf8("b"));
        Assert.Equal(0, ((delegate* unmanaged<nint, int>)Fn(Common, "Free"))(a));
        // Free answers 0, and only a leaves MemoryTree; b, a separate Echo result, stays until
        // FreeAll.
        Assert.True(MemoryTree.FindAdressableNode(a).IsNone);
        Assert.True(MemoryTree.FindAdressableNode(b).IsSome);
        Assert.Equal(0, ((delegate* unmanaged<int>)Fn(Common, "FreeAll"))());
        Assert.True(MemoryTree.FindAdressableNode(b).IsNone);
    }
}
