/*
 * Reads native pointer arrays, from a head address with a known count or from a length-prefixed
 * block whose first pointer-sized slot holds the count.
 */
using System.Runtime.InteropServices;

namespace Sig.Wrapper.Common;

public static partial class PtrArrayMarshal
{
    /// <summary>
    /// The pointers of a length-prefixed array start after its count slot.
    /// </summary>
    public static nint PayLoadHArray(nint array)
    {
        return array + Marshal.SizeOf<nint>();
    }

    public static IEnumerable<nint> GetPointers(nint head, int count)
    {
        // Reads all pointers at once, stepping by the pointer size.
        return Enumerable.Range(0, count).Select(i => Marshal.ReadIntPtr(head, i * Marshal.SizeOf<nint>())).ToArray();
    }

    public static IEnumerable<nint> GetPointers(nint lengthPrefixed)
    {
        return GetPointers(PayLoadHArray(lengthPrefixed), (int)Marshal.ReadIntPtr(lengthPrefixed));
    }
}
