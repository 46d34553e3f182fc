using LanguageExt;

namespace Sig.Wrapper.Common;

/// <summary>
/// Blocks the calling thread until the task completes.
/// </summary>
public static class Wait
{
    public static R WaitForResult<R>(Task<R> task)
    {
        task.ConfigureAwait(false);
        // A faulted task gives the default result, so its exception does not reach the native
        // caller.
        try
        {
            task.Wait();
        }
        catch (AggregateException)
        {
            return default;
        }
        return task.Result;
    }
    public static LanguageExt.Option<R> WaitForOptResult<R>(Task<R> task)
    {
        // A null result becomes None.
        return Prelude.Optional(WaitForResult(task));
    }
}
