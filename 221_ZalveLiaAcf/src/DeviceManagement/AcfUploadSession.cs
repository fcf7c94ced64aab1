/*
 * Exposes an upload session's completion as a thread-safe multicast event and raises it on
 * request. Subscribers to UploadCompleted are kept in the dg field. NotifyCompleted reads that
 * field and invokes it with the error, the cancellation flag and the user state. Cancellation is
 * forwarded to CancelUploadCore.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The AcfUploadSession provide access to an upload session.
    /// </summary>
    public partial class AcfUploadSession : AcfSession, IAcfUploadSession
    {
        /// <summary>
        /// Stores the event handler invoked when the upload process is completed.
        /// </summary>
        private System.ComponentModel.AsyncCompletedEventHandler dg;

        /// <summary>
        /// Event exposed for upload progress changes; handlers are not stored.
        /// </summary>
        public event EventHandler<UploadProgressChangedEventArgs> UploadProgressChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        /// <summary>
        /// Event raised when the upload process is completed.
        /// </summary>
        public event AsyncCompletedEventHandler UploadCompleted
        {
            // Subscribes without a lock: read the current delegate, build a combined one, and
            // publish it with CompareExchange only if the field still holds what was read. If
            // another thread changed the field in between, CompareExchange returns that newer
            // value and the loop retries on it, so no concurrent subscription is lost.
            add
            {
                AsyncCompletedEventHandler dg2;
                AsyncCompletedEventHandler dg = this.dg;
                do
                {
                    dg2 = dg;
                    AsyncCompletedEventHandler d = (AsyncCompletedEventHandler)System.Delegate.Combine(dg2, value);
                    dg = System.Threading.Interlocked.CompareExchange(ref this.dg, d, dg2);
                }
                while ((object)dg != (object)dg2);
            }
            // Mirrors add using Delegate.Remove. Removing a handler that is not subscribed leaves
            // the list unchanged, and removing the last one sets the field to null.
            remove
            {
                AsyncCompletedEventHandler dg2;
                AsyncCompletedEventHandler dg = this.dg;
                do
                {
                    dg2 = dg;
                    AsyncCompletedEventHandler d = (AsyncCompletedEventHandler)System.Delegate.Remove(dg2, value);
                    dg = System.Threading.Interlocked.CompareExchange(ref this.dg, d, dg2);
                }
                while ((object)dg != (object)dg2);
            }
        }

        #region IAcfUploadSession Members

        /// <summary>
        /// Method to cancel the upload session.
        /// </summary>
        public void CancelUpload()
        {
            CancelUploadCore();
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        public void NotifyCompleted(Exception error, bool cancelled, object userState)
        {
            try
            {
                // Copying the field to a local means a concurrent unsubscribe cannot turn it null
                // between the check and the call.
                AsyncCompletedEventHandler handler = this.dg;
                if (handler != null)
                    handler(this, new AsyncCompletedEventArgs(error, cancelled, userState));
            }
            catch (Exception ex)
            {
                // A throwing handler ends the multicast call, so later handlers in the list are
                // skipped. The exception is reported as fatal through the UI shell if that service
                // is available, and is otherwise dropped.
                IAcfUIShell shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                    shell.ReportFatalError(@"UploadCompleted Event Handler Error", ex, GetType(), string.Empty);
            }
        }

        #endregion IAcfUploadSession Members
    }
}
