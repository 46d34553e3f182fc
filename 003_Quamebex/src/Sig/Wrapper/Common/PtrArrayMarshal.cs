/*
 * Writes pointer sequences into new HGlobal arrays, either plain or with the element count in the
 * first slot; an empty sequence allocates nothing and gives None or zero, and the caller owns the
 * memory.
 */
using System.Runtime.InteropServices;
using LanguageExt;
using LanguageExt.Common;

namespace Sig.Wrapper.Common;

public static partial class PtrArrayMarshal
{
    public static nint ToArrayOrZero(IEnumerable<nint> pointers)
    {
        return ToArray(pointers).Match(x => x, nint.Zero);
    }

    public static nint ToLengthPrefixedArrayOrZero(IEnumerable<nint> pointers)
    {
        return ToLengthPrefixedHArray(pointers).Match(x => x, nint.Zero);
    }
    public static Option<nint> ToArray(IEnumerable<nint> pointers)
    {
        // The sequence is enumerated twice, once to count and once to write, so it must yield the
        // same items both times.
        return
            from head in MayAllocArray(pointers.Count())
            select WriteArray(head, pointers);
    }
    public static Option<nint> ToLengthPrefixedHArray(IEnumerable<nint> pointers)
    {
        return MayAllocLengthPrefixedArray(pointers.Count()).Map(array =>
            {
                var payload = PayLoadHArray(array);
                WriteArray(payload, pointers);
                return array;
            });
    }

    private static nint WriteArray(nint head,IEnumerable<nint> pointers)
    {
        var byteLength = Marshal.SizeOf<nint>();
        // The fold carries the start address unchanged and a cursor that advances one pointer
        // width per element; only the start is returned.
        return pointers.Fold(
                (head, head),
                ((nint head,nint next) x,nint ptr)
                    =>
                {
                    var ptrAddress = x.next;
                    Marshal.WriteIntPtr(ptrAddress, ptr);
                    var nextAddress = ptrAddress + byteLength;
                    return (head, nextAddress);
                }
            ).Item1;
    }

    private static Option<nint> MayAllocArray(int count)
    {
        if (0 >= count) return Option<nint>.None;
        return AllocArray(count);
    }
    private static Option<nint> MayAllocLengthPrefixedArray(int count)
    {
        if (0 >= count) return Option<nint>.None;
        return AllocLengthPrefixedArray(count);
    }

    private static nint AllocLengthPrefixedArray(int count)
    {
        // Slot 0 holds the count; e.g. three pointers on 64-bit call AllocArray(4), which reserves
        // (4+1)*8 = 40 bytes, and 3 is written at offset 0 with the pointers placed where
        // PayLoadHArray puts the payload.
        var array = AllocArray(count + 1);
        Marshal.WriteIntPtr(array, count);
        return array;
    }

    private static nint AllocArray(int count)
    {
        return Marshal.AllocHGlobal((count + 1) * Marshal.SizeOf<nint>());
    }
}
