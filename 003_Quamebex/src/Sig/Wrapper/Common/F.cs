/*
 * Integer conventions for native callers: BoolToInt maps true and false to 1 and 0, while
 * ResultToInt maps success and failure to 0 and -1.
 */
namespace Sig.Wrapper.Common;

public static class F
{
    public static int BoolToInt(bool x)
    {
        return x?1:0;
    }

    public static int ResultToInt(bool x)
    {
        return x?0:-1;
    }
    public static int ToInt(this bool x)
    {
        return BoolToInt(x);
    }
    public static int ToResult(this bool x)
    {
        return ResultToInt(x);
    }
    /// <summary>
    /// Any non-zero value counts as true.
    /// </summary>
    public static bool ToBool(this int x)
    {
        return x != 0;
    }
}
