/*
 * Root node of the tree; freeing it releases nothing itself.
 */
namespace Sig.Wrapper.Common;

public sealed class MemoryTreeRoot : MemoryToFree
{
    private protected override void FreeThis()
    {
    }

    private protected override void LogFree()
    {
        logger.Debug("This is the root node.");
    }
}
