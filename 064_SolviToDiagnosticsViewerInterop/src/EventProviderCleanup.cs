namespace SolviTo.DiagnosticsViewer.Interop
{
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal static class EventProviderCleanup
    {
        /// <summary>
        /// Unadvises every sink still advised on the connection point, then releases it.
        /// </summary>
        internal static void Release(object owner, IConnectionPoint connectionPoint, ArrayList sinkHelpers, System.Func<object, int> cookieOf)
        {
            Monitor.Enter(owner);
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
            catch (System.Exception)
            {
                // The COM server may already be gone during finalization.
            }
            finally
            {
                Monitor.Exit(owner);
            }
        }
    }

    internal sealed partial class _IFTDiagnosticsViewerEvents_EventProvider
    {
        ~_IFTDiagnosticsViewerEvents_EventProvider()
        {
            this.ReleaseConnectionPoint();
        }

        private void ReleaseConnectionPoint()
        {
            EventProviderCleanup.Release(this, this.m_ConnectionPoint, this.m_aEventSinkHelpers, sink => ((_IFTDiagnosticsViewerEvents_SinkHelper)sink).m_dwCookie);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _IDiagnosticsViewerEvents_EventProvider
    {
        ~_IDiagnosticsViewerEvents_EventProvider()
        {
            this.ReleaseConnectionPoint();
        }

        private void ReleaseConnectionPoint()
        {
            EventProviderCleanup.Release(this, this.m_ConnectionPoint, this.m_aEventSinkHelpers, sink => ((_IDiagnosticsViewerEvents_SinkHelper)sink).m_dwCookie);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
    }
}
