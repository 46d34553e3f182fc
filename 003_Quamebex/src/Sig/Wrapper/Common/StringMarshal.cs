/*
 * Converts strings to and from UTF-8 in CoTaskMem; pointers from ToUnmanagedString must be
 * released with Free, which uses the matching FreeCoTaskMem.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LanguageExt;

namespace Sig.Wrapper.Common;

public static class StringMarshal
{
    public static Option<nint> ToUnmanagedString(string text)
    {
        try
        {
            return Marshal.StringToCoTaskMemUTF8(text);
        }
        catch
        {
            // Any allocation or encoding failure becomes None instead of an exception.
            return Option<nint>.None;
        }
    }

    public static Option<string> ToManagedString(nint ptr)
    {
        // A zero pointer gives a null string, which converts to None.
        return Marshal.PtrToStringUTF8(ptr);
    }

    internal static void Free(nint ptr)
    {
        Marshal.FreeCoTaskMem(ptr);
    }
}

public static class StringMarshalEx
{
    public static Option<string> ToManagedString(this nint ptr)
    {
        return StringMarshal.ToManagedString(ptr);
    }

    /// <summary>
    /// Null for a null pointer.
    /// </summary>
    public static string? ToNullableString(this nint ptr)
    {
        return StringMarshal.ToManagedString(ptr).IfNoneUnsafe((string?)null);
    }
}
