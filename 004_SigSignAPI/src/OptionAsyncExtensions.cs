using System.Runtime.CompilerServices;
using LanguageExt;

namespace Sig.SignAPI
{
    /// <summary>
    /// Awaitable forms of Option for the signing flows; None gives the default value.
    /// </summary>
    internal static class OptionAsyncExtensions
    {
        internal static Task<B> MapAsync<A, B>(Option<A> option, Func<A, Task<B>> map) =>
            option.Match(map, () => Task.FromResult(default(B)!));

        internal static Task<B> MatchAsync<A, B>(Option<A> option, Func<A, B> some, Func<Task<B>> none) =>
            option.Match(a => Task.FromResult(some(a)), none);

        internal static TaskAwaiter<A> GetAwaiter<A>(this OptionAsync<A> option) =>
            option.IfNoneUnsafe(default(A)!).GetAwaiter();
    }
}
