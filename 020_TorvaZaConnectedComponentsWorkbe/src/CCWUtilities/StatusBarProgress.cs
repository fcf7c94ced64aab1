using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Encapsulates IVsStatusbar status bar progress
    /// </summary>
    public class StatusBarProgress
    {
        /// <summary>
        /// We will pass this as the pdwCookie parameter.
        /// This means we should not pass the same instance to multiple invocations of IVsStatusbar.Progress.
        /// </summary>
        private uint _cookie;

        /// <summary>
        /// A cookie of zero tells the status bar to start a new progress session.
        /// </summary>
        public StatusBarProgress()
        {
            _cookie = 0;
        }

        /// <summary>
        /// Progress indicator, applies only if a certain action, usually one launched by us, is in progress.
        ///     1,	The action in progress is going to show a progress indicator.
        ///	fDisableCancel,	TRUE indicates that it will not be possible to cancel the action in progress.
        ///	pwszLabel,	Specifies the label to be used in the progress indicator. This argument is optional.
        ///	nComplete,	Total progress to date. If necessary, the value will be scaled relative to nTotal.
        ///	nTota,	The total number of operations, after which the indicator will display full progress.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="complete"></param>
        /// <param name="total"></param>
        public void OutputProgressToStatusBar(string message, uint complete, uint total)
        {
            // Without a status bar service, for example outside the shell, progress is silently
            // skipped.
            IVsStatusbar bar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (bar == null)
            {
                return;
            }

            // Reaching total ends the session: passing 0 as the in-progress flag removes the
            // indicator. A complete that overshoots total never equals it, so the indicator stays
            // up.
            if (complete == total)
            {
                //The action in progress is complete and good to fade out the progress indicator. 
                //Display message of the latest status. Also reset the cookie. 
                bar.Progress(ref this._cookie, 0, message, complete, total);
                // Zeroing the cookie lets the next call start a fresh progress session on this
                // same instance.
                _cookie = 0;
                return;
            }

            //The action in progress is going to show a progress indicator.
            bar.Progress(ref this._cookie, 1, message, complete, total);
        }
    }
}
