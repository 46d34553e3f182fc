/*
 * Calls ConfigureAwait(false) on a task and returns that same task.
 */
namespace Sig.SignAPI
{
    using System.Threading.Tasks;

    internal static class TaskExtensions
    {
        public static T NoSync<T>(this T task) where T : Task
        {
            task.ConfigureAwait(false);
            return task;
        }
    }
}
