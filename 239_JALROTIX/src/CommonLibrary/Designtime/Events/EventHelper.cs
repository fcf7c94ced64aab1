/*
 * Raises an event by invoking each subscribed handler in turn, and returns at once when there are
 * none.
 */
using System;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    public static class EventHelper
    {
        public static void Fire<T>(EventHandler<T> del, object sender, T args) where T : EventArgs
        {
            if (del == null)
            {
                return;
            }
            Delegate[] handlers = del.GetInvocationList();
            foreach (var handler in handlers)
            {
                // An exception from a handler is caught and dropped, so later handlers still run.
                try
                {
                    handler.DynamicInvoke(sender, args);
                }
                catch
                {
                }
            }
        }
    }
}
