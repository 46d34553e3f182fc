/*
 * Searches a subtree, the node first and then its descendants, for an addressable node whose
 * pointer equals the given address; no match gives None.
 */
using LanguageExt;

namespace Sig.Wrapper.Common;

public static class MemoryToFreeEx
{
    public static LanguageExt.Seq<MemoryToFree> Flatten(this MemoryToFree m)
    {
        return MemoryToFree.Flatten(m);
    }
    public static Option<AddressableToFree> FindAdressableNode(this MemoryToFree m, nint ptr)
    {

        var flatList = Flatten(m);
        return (from node in flatList where node is AddressableToFree addressableToFree && ptr == addressableToFree.GetPointer() select node).Cast<AddressableToFree>().ToOption();
    }

}
