namespace LORLEVEX.Comm.EtherNetIP
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Class for EtherNetIP browser
    /// </summary>
    public class EtherNetIPBrowser : CommBrowser
    {
        /// <summary>
        /// Gets MenuText
        /// </summary>
        public override string MenuText
        {
            get
            {
                return Properties.Resources.MenuText;
            }
        }

        /// <summary>
        /// Browse method
        /// </summary>
        /// <param name="parentWindow">The parent window</param>
        /// <param name="itemDependencyDictionary">Item depend dictionary which contains initial info</param>
        /// <returns>A response object of string</returns>
        public override Response<string> Browse(IWin32Window parentWindow, Dictionary<string, BrowserItemDependency> itemDependencyDictionary)
        {
            // The dependencies are stored before the dialog opens; the token argument is null
            // here.
            this.AddDependencyDictionary(itemDependencyDictionary);

            return this.Browse(parentWindow, (TaskToken)null);
        }

        /// <summary>
        /// Browse method
        /// </summary>
        /// <param name="parentWindow">The parent window</param>
        /// <param name="token">A cancellation token</param>
        /// <returns>A response object of string</returns>
        public override Response<string> Browse(IWin32Window parentWindow, TaskToken token = null)
        {
            try
            {
                // The dialog is disposed when it returns, which also closes the navigator's socket.
                using (NavigateForm dialog = new NavigateForm())
                {
                    DialogResult result;
                    // With a token, cancelling it closes the dialog, which then returns a non-OK
                    // result and is reported as a cancel. The registration is removed once the dialog
                    // returns.
                    if (token.IsNotNull())
                    {
                        using (var registration = token.CancellationToken.Register(() => dialog.Close()))
                        {
                            result = dialog.ShowDialog(parentWindow);
                        }
                    }
                    else
                    {
                        result = dialog.ShowDialog(parentWindow);
                    }

                    if (result == DialogResult.OK)
                    {
                        // The path is the selected node's Tag text, an IP address or an empty string
                        // if the root was chosen.
                        return new Response<string>(dialog.ConnectionPath, DateTime.UtcNow);
                    }
                    else
                    {
                        return new Response<string>(Result.GetCancelResult());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from an unselected node, comes back as a failed
                // response instead of being thrown.
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Creates a new Comm.
        /// </summary>
        /// <returns>The new Comm.</returns>
        public override CommConnection CreateComm()
        {
            return new EtherNetIPCommConnection();
        }

        /// <summary>
        /// This browser provides no embedded panel.
        /// </summary>
        /// <returns>Never returns.</returns>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public override IEmbeddedPanel CreateEmbeddedPanel()
        {
            // Callers must not ask this browser for an embedded panel.
            throw new NotSupportedException();
        }
    }
}
