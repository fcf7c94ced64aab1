/*
 * Writes a message to the Visual Studio status bar, and ClearStatusBar sends an empty string.
 * Nothing happens when the status bar service is unavailable or output is frozen.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class StatusBarUtility
    {
        public static void ClearStatusBar()
        {
            OutputToStatusBar(string.Empty);
        }

        public static void OutputToStatusBar(string message)
        {  
            //Get the status object.
            IVsStatusbar bar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (bar == null)
            {
                return;
            }

            //Is the status bar frozen?
            int frozen;
            bar.IsFrozen(out frozen);
            // A nonzero frozen flag means output is frozen, and the message is dropped rather than
            // queued.
            if (!Convert.ToBoolean(frozen))
            {
                bar.FreezeOutput(0);
                
                bar.Clear();

                bar.SetText(message); ;
            }
        }
    }
}
