using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfDownloadSession"/>.
    /// </summary>
    public partial class AcfDownloadSession : AcfSession, IAcfDownloadSession
    {
        #region Protected Fields

        /// <summary>
        /// The current download status.
        /// </summary>
        protected AcfDownloadStatus downloadState;

        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AcfDownloadSession"/> class.
        /// </summary>
        public AcfDownloadSession()
        {
            // A new session reports Standby until a derived class changes downloadState, so
            // DownloadStatus is Standby by default.
            downloadState = AcfDownloadStatus.Standby;
        }
        
        #region Protected Methods

        /// <summary>
        /// Gets the current status of the transfer process.
        /// </summary>
        /// <returns>
        /// One of the enumeration constants indicating the current status of the transfer process.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Override this method to implement its download process.
        /// </para>
        /// </remarks>
        protected virtual AcfDownloadStatus GetDownloadStatus()
        {
            // Derived classes may compute the status elsewhere and leave downloadState unused;
            // DownloadStatus always goes through this method, never the field directly.
            return downloadState;
        }

        /// <summary>
        /// Requests cancellation of a currently running transfer process.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Override this method to implement its download process.
        /// </para>
        /// </remarks>
        protected virtual void CancelDownloadCore()
        {
            // The base cancel does no transfer work; it only raises DownloadCompleted with
            // cancelled set to true and no error, so subscribers still get exactly one completion
            // notice.
            NotifyCompleted(null, true, null);
        }

        #endregion

        // exposed for internal use
        // call the event handlers registered for it on current thread
        /// <summary>
        /// Raises the <see cref="DownloadCompleted"/> event.
        /// </summary>
        /// <param name="error">
        /// The occurred error.
        /// </param>
        /// <param name="cancelled">
        /// Indicate whether or not an asynchronous operation has been canceled.
        /// </param>
        /// <param name="userState">
        /// A user-definied state.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public void NotifyCompleted(Exception error, bool cancelled, object userState)
        {
            // A handler that throws must not unwind into the transfer code that raised the event,
            // so every exception is caught here and routed to the shell.
            try
            {
                // The delegate is read twice, once for the null test and once for the call, so a
                // handler removed on another thread between the two reads can leave a null
                // delegate; the catch below then absorbs it.
                if (DownloadCompleted != null)
                {
                    DownloadCompleted(this, new AsyncCompletedEventArgs(error, cancelled, userState));
                }
            }
            catch (Exception ex)
            {
                // With no shell service available the handler's exception is dropped without a
                // report.
                IAcfUIShell Shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (Shell != null)
                {
                    Shell.ReportFatalError("DownloadCompleted Event Handler Error", ex, GetType(), string.Empty);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="DownloadProgressChanged"/> event.
        /// </summary>
        /// <param name="percentComplete">
        /// The percentage, from 0 to 100, of operation is complete.
        /// </param>
        /// <param name="userState">
        /// A user-definied state.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public void NotifyProgressChanged(int percentComplete, object userState)
        {
            // Same containment as NotifyCompleted: a failing progress handler must not break the
            // transfer that reports progress.
            try
            {
                if (DownloadProgressChanged != null)
                {
                    // percentComplete is passed through without range checking; callers are
                    // expected to keep it from 0 to 100.
                    DownloadProgressChanged(this, new ProgressChangedEventArgs(percentComplete, userState));
                }
            }
            catch (Exception ex)
            {
                IAcfUIShell Shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (Shell != null)
                {
                    // This report reuses the completion event's title text, so the shell message
                    // does not say that the progress handler failed.
                    Shell.ReportFatalError("DownloadCompleted Event Handler Error", ex, GetType(), string.Empty);
                }
            }
        }

        #region IAcfDownloadSession Members

        /// <summary>
        /// Occurs each time an asynchronous transfer process reports progress.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> DownloadProgressChanged;

        /// <summary>
        /// Occurs when an asynchronous transfer process completes, is cancelled or raises an exception.
        /// </summary>
        public event AsyncCompletedEventHandler DownloadCompleted;

        /// <summary>
        /// Gets the current status of the transfer process.
        /// </summary>
        /// <value>
        /// <para>
        /// One of the enumeration values that indicating the current status of the transfer process.
        /// </para>
        /// <para>
        /// Default: <see cref="AcfDownloadStatus.Standby"/>
        /// </para>
        /// </value>
        public AcfDownloadStatus DownloadStatus
        {
            get
            {
                // Routed through the virtual so an override can report status without using the
                // downloadState field.
                return GetDownloadStatus();
            }
        }

        /// <summary>
        /// Requests cancellation of a currently running transfer process.
        /// </summary>
        public void CancelDownload()
        {
            // Cancellation behaviour comes entirely from CancelDownloadCore; the base version
            // raises DownloadCompleted on the calling thread.
            CancelDownloadCore();
        }

        /// <summary>
        /// <para>
        /// Requests user to confirm commit of the transfer process.
        /// </para>
        /// </summary>
        public void CommitDownload()
        {
            CommitDownloadCore();
        }

        /// <summary>
        /// <para>
        /// Requests user to confirm rollback of the transfer process.
        /// </para>
        /// </summary>
        public void RollbackDownload()
        {
            RollbackDownloadCore();
        }

        #endregion
    }
}
