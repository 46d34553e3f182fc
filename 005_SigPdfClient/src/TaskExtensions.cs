/*
 * Extension methods wrap tasks in ConfigureAwait(false), so awaits in this library resume without
 * returning to the caller's synchronization context.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Sig.PdfClient
{
    internal static class TaskExtensions
    {
        public static ConfiguredTaskAwaitable<R> NoSync<R>(this Task<R> task) => task.ConfigureAwait(false);
        public static ConfiguredTaskAwaitable NoSync(this Task task) => task.ConfigureAwait(false);
    }
}
