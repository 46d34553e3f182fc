/*
 * Tree node owning a CoTaskMem UTF-8 string; Of(string) allocates the copy and gives None if that
 * fails, and freeing the node releases it with StringMarshal.Free.
 */
using LanguageExt;

namespace Sig.Wrapper.Common;

public class StringToFree : AddressableToFree
{
    private StringToFree(nint text) : base(text)
    {
    }

    public static Option<StringToFree> Of(nint text)
    {
        LogAllocation(text, "String");
        return new StringToFree(text);
    }

    public static Option<StringToFree> Of(string text)
    {
        return StringMarshal.ToUnmanagedString(text).Bind(Of);
    }

    private protected override void FreeThis()
    {
        StringMarshal.Free(pointer);
    }
}
