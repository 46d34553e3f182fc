/*
 * Node of the ownership tree: Add links a child with a callback that unlinks it again, and Free
 * releases all descendants first, then this node, then unlinks it from its parent.
 */
using NLog;

namespace Sig.Wrapper.Common;

public abstract class MemoryToFree
{

    private LanguageExt.AtomSeq<MemoryToFree> children = LanguageExt.Prelude.AtomSeq<MemoryToFree>();
    private Action Remove = () => { };
    private protected static Logger logger => LogManager.GetCurrentClassLogger();
    private protected abstract void FreeThis();
    private protected abstract void LogFree();

    public LanguageExt.Unit Add(MemoryToFree toFree)
    {
        toFree.Remove = () =>
        {
            children.Swap(s => s.Filter(x => toFree != x));
        };
        children.Add(toFree);
        return LanguageExt.Prelude.unit;
    }

    public void Free()
    {
        // Ends because each child's Free finishes by calling its Remove, which filters it out of
        // this list.
        while (children.Any())
        {
            var memoryToFree = children.HeadOrNone();
            memoryToFree.Do(x => { x.Free(); });
        }
        LogFree();
        FreeThis();
        Remove();
    }

    internal static LanguageExt.Seq<MemoryToFree> Flatten(MemoryToFree m)
    {
        // Pre-order: the node itself comes before its descendants.
        return m.children.Fold(LanguageExt.Prelude.Some(m).ToSeq(), (s, child) =>
        {
            return s.Append(Flatten(child));
        });
    }
}
