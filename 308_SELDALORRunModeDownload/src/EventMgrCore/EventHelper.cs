/*
 * Raises a multicast delegate by walking its invocation list and calling each entry that is an
 * EventHandler<A>, either inline or through BeginInvoke. Entries of any other delegate type are
 * skipped without a log. An exception from one handler is logged, and the remaining handlers still
 * run. FireSync and FireAsync differ only in the flag they pass to the shared Fire routine.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.EventMgrCore
{
    internal static class EventHelper
    {
        private static ICCWLogger _logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ICCWLogger Logger
        {
            get { return _logger ?? (_logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        internal static void FireSync<A>(Delegate dlgt, object sender, A args) where A : EventArgs
        {
            Fire(dlgt, sender, args, false);
        }

        internal static void FireAsync<A>(Delegate dlgt, object sender, A args) where A : EventArgs
        {
            Fire(dlgt, sender, args, true);
        }

        private static void Fire<A>(Delegate dlgt, object sender, A args, bool asyncCall) where A : EventArgs
        {
            if (dlgt == null)
            {
                return;
            }

            // Iterating the invocation list instead of invoking dlgt directly is what lets one
            // failing subscriber be caught without stopping the others.
            Delegate[] delegates = dlgt.GetInvocationList();
            foreach (Delegate delegateItem in delegates)
            {
                try
                {
                    var handler = delegateItem as EventHandler<A>;
                    if (handler == null)
                    {
                        continue;
                    }

                    if (asyncCall)
                    {
                        // Here the catch only covers failures in starting the call, not errors
                        // thrown later inside the handler on its pool thread.
                        handler.BeginInvoke(sender, args, null, null);
                    }
                    else
                    {
                        handler(sender, args);
                    }
                }
                catch (Exception e)
                {
                    RmdLogUtilities.ErrorFormat(Logger, @"Throws exception when call File method. Message is {0}", e.Message);
                }
            }
        }
    }
}
