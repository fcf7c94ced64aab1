using System;
using System.Threading;
using System.Windows.Forms;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WinForms;
using System.Collections.Generic;
using LORLEVEX.Comm;
using System.Globalization;
using System.Xaml;

namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// Encapsulates the RSWho control as provided in the RsLinxLib, as a DLL, or in the Browse dialog box.
    /// </summary>
    public class RSLinxCommBrowser : CommBrowser, IConfigure
    {
        /// <summary>
        /// Carries the data between the calling thread and the dialog thread. The dialog thread
        /// writes the volatile fields, and the caller reads them after ShowDialog returns.
        /// </summary>
        private class RsWhoData : IDisposable
        {
            public volatile string ConnectionPath;

            public volatile Result Result;

            public volatile IntPtr ParentWindowHandle;

            public InvisibleForm LockingForm;

            /// <summary>
            /// Only the locking form is released, and only if one was assigned.
            /// </summary>
            public void Dispose()
            {
                if (LockingForm.IsNotNull())
                {
                    LockingForm.Dispose();
                }
            }
            /// <summary>
            /// Captured when the object is built on the calling thread, so the dialog thread can
            /// adopt the caller's cultures.
            /// </summary>
            public CultureInfo CurrentCulture = CultureInfo.CurrentCulture;
            public CultureInfo CurrentUICulture = CultureInfo.CurrentUICulture;
        }

        public override string MenuText
        {
            get { return Properties.Resources.MenuText; }
        }

        /// <summary>
        /// Defines the method to launch a thread for the RsWho Dialog
        /// </summary>
        /// <param name="o">Housing object for all the data reference which cannot be returned from the thread.</param>
        private void ShowRsWho(object o)
        {
            // Runs on the dedicated STA thread started by Browse or RetrieveForm.
            var data = ((RsWhoData)o);

            // A new thread does not take the creating thread's culture, so the captured cultures
            // are applied before any form is built.
            Thread.CurrentThread.CurrentCulture = data.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = data.CurrentUICulture;
            try
            {
                //wait for the form to be instantiated.
                data.LockingForm.DialogShownResetEvent.WaitOne();
                //open the browser
                using (var navigateForm = new NavigateForm(this))
                {
                    //by binding the AutoActivateForm to the current navigateForm
                    //we can determine when the form has been closed
                    data.LockingForm.AutoActivateForm = navigateForm;
                    // The dialog gets an owner only when the caller supplied a window.
                    if (data.ParentWindowHandle != IntPtr.Zero)
                    {
                        navigateForm.SetOwner(
                                new Win32WindowWrapper(data.ParentWindowHandle)
                            );
                    }
                    //display the dialog
                    //and lock here until the dialog is dismissed.
                    Application.Run(navigateForm);


                    //return the results
                    //both the connectionPath and the DialogResult (Success or Failure)
                    //the backend client must not return "OK" when the user just closed the form.
                    if (navigateForm.DialogResult == DialogResult.OK)
                    {
                        //Save to the connection string
                        data.ConnectionPath = navigateForm.ConnectionPath;

                        data.Result = Result.GetSuccessResult();
                    }
                    else
                    {
                        data.Result = Result.GetCancelResult();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an abort from a cancelled token, becomes the result. The
                // finally block still closes the locking form.
                data.Result = ex.GetAsResult();
            }
            finally
            {
                //tell the form that it is ok to close
                data.LockingForm.CanClose = true;
                //close the form (on the UI thread)
                data.LockingForm.Invoke(new Action(data.LockingForm.Close));
            }
        }

        /// <summary>
        /// Shows the browse dialog.
        /// </summary>
        /// <returns></returns>
        ///<deprecated >Deprecated in LORLEVEX 4.0.
        ///This method is still supported as a transition from 3.0 to 4.0 for backend code.
        ///Please use the method with additional parameters and a return type of object instead.
        ///</deprecated>
        public override Response<string> Browse(
            IWin32Window parentWindow, Dictionary<string, BrowserItemDependency> itemDependencyDictionary
        )
        {
            // Registers the dependencies, then browses with no cancellation token.
            AddDependencyDictionary(itemDependencyDictionary);
            return Browse(parentWindow, (TaskToken)null);
        }

        /// <summary>
        /// Shows the browse dialog.
        /// </summary>
        /// <param name="parentWindow">The window that owns the dialog, or null.</param>
        /// <param name="token">Optional token that aborts the dialog when cancelled.</param>
        /// <returns>The result of the dialog and the selected connection path.</returns>
        public override Response<string> Browse(IWin32Window parentWindow, TaskToken token = null)
        {
            // Disposing data releases the locking form after the results have been read.
            using (var data = new RsWhoData())
            {
                data.LockingForm = new InvisibleForm();
                if (parentWindow != null)
                {
                    data.ParentWindowHandle = parentWindow.Handle;
                }
                else
                {
                    data.ParentWindowHandle = IntPtr.Zero;
                }

                var threadStart = new ParameterizedThreadStart(ShowRsWho);
                var thread = new Thread(threadStart);
                // The ActiveX browser and Windows Forms both require a single-threaded apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(data);

                if (token != null)
                {
                    // Cancelling aborts the dialog thread, and ShowRsWho's finally then closes the
                    // locking form, which releases ShowDialog. The registration is disposed
                    // afterwards so that a late cancel cannot abort the thread.
                    CancellationTokenRegistration registration = token.CancellationToken.Register(() => thread.Abort());
                    try
                    {
                        // Blocks the caller modally until the dialog thread closes the locking
                        // form.
                        data.LockingForm.ShowDialog();
                    }
                    finally
                    {
                        registration.Dispose();
                    }
                }
                else
                {
                    data.LockingForm.ShowDialog();
                }

                if (parentWindow != null)
                {
                    // Returns focus to the parent once the dialog is gone.
                    NativeMethods.SetForegroundWindow(parentWindow.Handle);
                }

                // ConnectionPath remains null unless the user confirmed with OK.
                return new Response<string>(null, data.Result, data.ConnectionPath, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Starts the browse dialog on its own thread and returns the form that locks until it is dismissed.
        /// </summary>
        public InvisibleForm RetrieveForm()
        {
            // The caller owns the returned form and its disposal. The dialog thread closes the
            // form when the dialog is dismissed.
            var data = new RsWhoData();
            data.LockingForm = new InvisibleForm();
            data.ParentWindowHandle = IntPtr.Zero;

            var threadStart = new ParameterizedThreadStart(ShowRsWho);
            var thread = new Thread(threadStart);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(data);

            return data.LockingForm;
        }

        public override CommConnection CreateComm()
        {
            return new RSLinxCommConnection();
        }

        public void LaunchConfig(IntPtr hwnd)
        {
            RSLinxCommConnection.LaunchConfig();
        }

        public override IEmbeddedPanel CreateEmbeddedPanel()
        {
            return new WpfEmbeddedPanel(this);
        }
    }
}
