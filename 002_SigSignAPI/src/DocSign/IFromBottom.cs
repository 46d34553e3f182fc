/*
 * Internal contract for types exposing a read-only integer FromBottom value.
 */
namespace Sig.SignAPI.DocSign
{
    internal interface IFromBottom
    {
        int FromBottom { get; }
    }
}
