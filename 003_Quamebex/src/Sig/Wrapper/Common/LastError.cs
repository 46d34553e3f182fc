/*
 * Holds one process-wide error code for GetLastQuamebexError; the SetReturn helpers build
 * functions that store the code only when invoked, e.g. SetReturnZero(5)() sets the code to 5 and
 * returns zero.
 */
namespace Sig.Wrapper.Common;

public static class LastError
{
    private static int lastError = 0;
    public static int Get()
    {
        return lastError;
    }
    public static Func<int,int> SetReturn()
    {
        return (int nextError) =>
        {
            lastError = nextError;
            return nextError;
        };
    }

    public static Func<int> SetReturn(int nextError)
    {
        return () => SetReturn().Invoke(nextError);
    }

    public static Func<T> SetReturn<T>(int nextError, T t)
    {
        return () =>
        {
            lastError = nextError;
            return t;
        };
    }

    public static Func<nint> SetReturnZero(int nextError)
    {
        return SetReturn(nextError, nint.Zero);
    }
}
