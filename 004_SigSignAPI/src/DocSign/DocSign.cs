/*
 * Four interfaces, each exposing a single integer offset measured from one edge.
 */
namespace Sig.SignAPI.DocSign;

interface IFromBottom
{
    int FromBottom { get; }
}

interface IFromLeft
{
    int FromLeft { get; }
}

interface IFromRight
{
    int FromRight { get; }
}

interface IFromTop
{
    int FromTop { get; }
}
