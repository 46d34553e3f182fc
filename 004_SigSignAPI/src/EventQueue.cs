/*
 * Holds event strings in one shared queue. GetEvents drains the queue into a single comma-joined
 * string, and every access locks on the queue object itself.
 */
using System.Collections.Generic;

namespace Sig.SignAPI
{
    public static class EventQueue
    {
        private static Queue<string> eventQueue = new Queue<string>();
        internal static void ClearAllEvents()
        {
            lock (eventQueue) eventQueue.Clear();
        }

        internal static void AddEvent(string evnt)
        {
            lock (eventQueue) eventQueue.Enqueue(evnt);
        }

        public static string GetEvents()
        {
            // The pad's events are added from the driver's threads while a host reads.
            lock (eventQueue)
            {
                var all = string.Join(",", eventQueue.ToArray());
                // The lock is re-entrant, so ClearAllEvents can take it again here without
                // blocking. Clearing while it is still held means no event can be added between
                // the join and the clear and then be dropped.
                ClearAllEvents();
                return all;
            }
        }
    }
}
