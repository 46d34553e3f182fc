/*
 * Internal contract for types exposing a read-only integer FromRight value.
 */
namespace Sig.SignAPI.DocSign
{
    internal interface IFromRight
    {
        int FromRight { get; }
    }
}
