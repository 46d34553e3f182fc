/*
 * Internal contract for types exposing a read-only integer FromTop value.
 */
namespace Sig.SignAPI.DocSign
{
    internal interface IFromTop
    {
        int FromTop { get; }
    }
}
