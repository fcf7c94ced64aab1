/*
 * Turns the application-wide wait cursor on for the lifetime of a WaitCursor instance, and
 * refreshes the active form so the change shows.
 */
namespace HighSpeedTrendWizard.Config
{
    using System;
    using System.Windows.Forms;

    internal class WaitCursor : IDisposable
    {
        /// <summary>
        /// Meant for a using block. Flags are not counted, so disposing any instance clears the
        /// cursor for all of them.
        /// </summary>
        public WaitCursor()
        {
            Enabled = true;
        }

        public void Dispose()
        {
            Enabled = false;
        }

        public static bool Enabled
        {
            get
            {
                return Application.UseWaitCursor;
            }
            set
            {
                // Setting the current value again does nothing, so no message is resent.
                if (value != Application.UseWaitCursor)
                {
                    Application.UseWaitCursor = value;

                    Form form = Form.ActiveForm;

                    // Only a form whose handle already exists is messaged.
                    if ((form != null) && form.IsHandleCreated)
                    {
                        _ = form.Handle;

                        NativeMethods.SendMessage(form.Handle, 0x20, form.Handle, new IntPtr(1));
                    }
                }
            }
        }
    }
}
