/*
 * Records the latest import/export status and broadcasts it to subscribers of StatusUpdated. Each
 * handler is called separately through DynamicInvoke, so a handler that throws is unsubscribed and
 * the remaining handlers still run. CurrentStatus reports the last status passed in, or Success
 * before any call.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    public class Isa5ImportExportNotificationService : IWbImportExportNotificationService
    {
        #region IWbImportExportNotificationService Members

        public event ImportExportStatusChangedEventHandler StatusUpdated;

        public void NotifyImportExportStatusChanged(AcfImportExportStatus status)
        {
            // Stored before the subscriber check, so CurrentStatus changes even when nobody is
            // listening.
            _currentStatus = status;

            if (StatusUpdated == null)
                return;

            // Snapshot of the handlers, so unsubscribing one inside the loop leaves this pass
            // unchanged.
            List<ImportExportStatusChangedEventHandler> evtHandlers = new List<ImportExportStatusChangedEventHandler>(StatusUpdated.GetInvocationList().OfType<ImportExportStatusChangedEventHandler>());
            foreach (ImportExportStatusChangedEventHandler d in evtHandlers)
            {
                try
                {
                    // We use dynamic invoke, so event handlers can raise exceptions that will be catch.
                    d.DynamicInvoke(status);
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    //Need to be removed due to the fact that is raise an exception
                    this.StatusUpdated -= d;
                }
            }
        }

        private AcfImportExportStatus _currentStatus = AcfImportExportStatus.Success;
        public AcfImportExportStatus CurrentStatus{
            get { return _currentStatus; }
        }

        #endregion
    }
}
