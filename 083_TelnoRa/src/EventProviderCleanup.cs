namespace TelnoRa
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal static class EventProviderCleanup
    {
        /// <summary>
        /// Unadvises every sink still advised on the connection point, then releases it.
        /// </summary>
        internal static void Release(object owner, IConnectionPoint connectionPoint, ArrayList sinkHelpers, Func<object, int> cookieOf)
        {
            lock (owner)
            {
                try
                {
                    if (connectionPoint != null)
                    {
                        if (sinkHelpers != null)
                        {
                            foreach (object sinkHelper in sinkHelpers)
                            {
                                connectionPoint.Unadvise(cookieOf(sinkHelper));
                            }
                        }
                        Marshal.ReleaseComObject(connectionPoint);
                    }
                }
                catch (Exception)
                {
                    // The COM server may already be gone during finalization.
                }
            }
        }
    }

    internal sealed partial class ITopologyBusEvents_EventProvider
    {
        ~ITopologyBusEvents_EventProvider()
        {
            this.Cleanup();
        }

        private void Cleanup()
        {
            EventProviderCleanup.Release(this, this.m_ConnectionPoint, this.m_aEventSinkHelpers, sink => ((ITopologyBusEvents_SinkHelper)sink).m_dwCookie);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class IRSTopologyOnlineNotify_EventProvider
    {
        ~IRSTopologyOnlineNotify_EventProvider()
        {
            this.Cleanup();
        }

        private void Cleanup()
        {
            EventProviderCleanup.Release(this, this.m_ConnectionPoint, this.m_aEventSinkHelpers, sink => ((IRSTopologyOnlineNotify_SinkHelper)sink).m_dwCookie);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class IOnlineDeviceNotify_EventProvider
    {
        ~IOnlineDeviceNotify_EventProvider()
        {
            this.Cleanup();
        }

        private void Cleanup()
        {
            EventProviderCleanup.Release(this, this.m_ConnectionPoint, this.m_aEventSinkHelpers, sink => ((IOnlineDeviceNotify_SinkHelper)sink).m_dwCookie);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
    }
}
