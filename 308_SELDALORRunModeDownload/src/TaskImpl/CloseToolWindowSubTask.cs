using System;
using Microsoft.VisualStudio.Shell.Interop;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    /// <summary>
    /// Closes the LCD variable tool window, if it is open, on entering run-mode-change mode.
    /// </summary>
    internal class CloseToolWindowSubTask : IRmdExecutableTask
    {
        /// <summary>
        /// Keep the guid here to avoid loading a control when running CCW.RmdDownload unit tests.
        /// </summary>
        public const string GuidLcdToolWindow = "98d7f15f-68a0-420d-8e30-a1282dc2a156";

        public void Execute()
        {
            CloseLCDVariableToolWindow();
        }

        private static void CloseLCDVariableToolWindow()
        {
            var toolWindows = Utility.GetToolWindow(new Guid(GuidLcdToolWindow));
            // If the window was never created, there is nothing to close.
            if (toolWindows == null)
            {
                return;
            }

            // The flag value is passed straight to CloseFrame on the Visual Studio window frame.
            toolWindows.CloseFrame(65792);
        }
    }
}
