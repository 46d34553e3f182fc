/*
 * Packs the addresses of several nodes into one length-prefixed pointer array in HGlobal memory
 * and makes the nodes children of the array's node, so freeing the array also frees everything it
 * points to; an empty input gives None.
 */
using LanguageExt;

namespace Sig.Wrapper.Common;

public static class AddressableToFreeMarshal
{
    public static Option<HGlobalToFree> ToHArray(
        this IEnumerable<AddressableToFree> addressables
    )
    {
        return _AdressablesToHArray(addressables.ToSeq());
    }
    public static Option<HGlobalToFree> AdressablesToHArray(IEnumerable<AddressableToFree> addressables)
    {
        return _AdressablesToHArray(addressables.ToSeq());
    }
    private static Option<HGlobalToFree> _AdressablesToHArray(
        Seq<AddressableToFree> addressables)
    {
        var pointers = addressables.Map(a => a.GetPointer());
        return PtrArrayMarshal.ToLengthPrefixedHArray(pointers).Map(HGlobalToFree.Of)
            .Do(hGlobalToFree =>
            {
                addressables.Do(x => hGlobalToFree.Add(x));
            });
    }
}
