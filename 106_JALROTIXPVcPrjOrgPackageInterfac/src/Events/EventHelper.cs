/*
 * Raises a generic event by calling each subscriber on its own, and defines two argument classes
 * for workflow status and catalog changes.
 */
using System;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces.Events
{
    public static class EventHelper
    {
        public static void Fire<T>(EventHandler<T> del, object sender, T args) where T : EventArgs
        {
            if(del == null)
            {
                return;
            }

            // Taking the invocation list lets each handler run separately. One that throws does
            // not stop the handlers after it.
            Delegate[] invocationList = del.GetInvocationList();

            foreach(Delegate handler in invocationList)
            {
                try
                {
                    // DynamicInvoke calls through reflection, so an exception from a handler
                    // arrives wrapped in a TargetInvocationException. The empty catch discards it,
                    // and the caller never sees it.
                    handler.DynamicInvoke(sender, args);
                }
                catch
                {
                }
            }
        }
    }

    public class WorkflowEventArgs : EventArgs
    {
        public WorkflowEventArgs()
        { }

        /// <summary>
        /// A status-only WorkflowEventArgs has a null ResultValue. DevicePath is never set by any
        /// constructor, only through its setter.
        /// </summary>
        public WorkflowEventArgs(int status)
            : this(status, null)
        { }

        public WorkflowEventArgs(int status, object result)
        {
            this.Status = status;
            this.ResultValue = result;
        }

        public string DevicePath { get; set; }

        public int Status { get; set; }

        public object ResultValue { get; set; }
    }

    public class PVcChangeCatalogEventArgs : EventArgs
    {
        public PVcChangeCatalogEventArgs(string appName, string catalogName)
        {
            this.ApplicationName = appName;
            this.CatalogName = catalogName;
        }

        public string ApplicationName { get; set; }

        public string CatalogName { get; set; }
    }
}
