using System;

namespace JALROTIX.PVcValidationUIPackage.Interfaces.Events
{
    /// <summary>
    /// EventHelper class
    /// </summary>
    public static class EventHelper
    {
        /// <summary>
        /// Raises every handler on del in turn, so one handler that throws does not stop the
        /// handlers after it.
        /// </summary>
        public static void Fire<T>(EventHandler<T> del, object sender, T args) where T : EventArgs
        {
            // A null delegate means nobody has subscribed, so there is nothing to raise.
            if (del == null)
            {
                return;
            }

            Delegate[] delegateList = del.GetInvocationList();

            // Explicitly handle each invocation separately so that any exception thrown
            // does not cause some handlers to not get called.
            foreach (Delegate d in delegateList)
            {
                try
                {
                    // Exceptions from a handler come out of DynamicInvoke wrapped in
                    // TargetInvocationException.
                    d.DynamicInvoke(sender, args);
                }
                catch
                {
                }
            }
        }

    }
}
