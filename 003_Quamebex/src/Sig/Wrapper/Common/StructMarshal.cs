/*
 * Copies a struct into a new HGlobal block of its marshalled size; the caller must free it, for
 * example by wrapping it in an HGlobalToFree.
 */
using System.Runtime.InteropServices;
using LanguageExt;

namespace Sig.Wrapper.Common;

public static class StructMarshal
{
    public static nint ToHGlobal<T>(this T t) where T : struct
    {
        var pointer = Marshal.AllocHGlobal(Marshal.SizeOf<T>());
        Marshal.StructureToPtr(t,pointer,false);
        return pointer;
    }
}
