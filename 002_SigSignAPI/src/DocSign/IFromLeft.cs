/*
 * Internal contract for types exposing a read-only integer FromLeft value.
 */
namespace Sig.SignAPI.DocSign
{
    internal interface IFromLeft
    {
        int FromLeft { get; }
    }
}
