/*
 * NoSync calls ConfigureAwait(false) on a task and returns that same task, typed as given.
 */
using System.Threading.Tasks;

namespace Sig.PdfClient
{
    internal static class TaskExtensions
    {
        public static T NoSync<T>(this T task) where T : Task
        {
            task.ConfigureAwait(false);
            return task;
        }
    }
}
