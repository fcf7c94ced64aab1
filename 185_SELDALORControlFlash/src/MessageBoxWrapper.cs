/*
 * Implements IMessageBoxWrapper by showing the shared CCW error box or, for missing firmware, a
 * modal NoAvailableTargetRevisionWindow given the executable path.
 */
using SELDALOR.CatalogPackage;
using SELDALOR.ControlFlash.View;
using SELDALOR.UI.Framework;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.ControlFlash
{
    public class MessageBoxWrapper : IMessageBoxWrapper
    {
        public void ShowError(string message, string caption)
        {
            CCWMessageBox.ShowError(message, caption);
        }
        

        public void ShowNoAvailableFirmwareFiles(string controlFlashExecutablePath)
        {
           

            View.NoAvailableTargetRevisionWindow noAvailableTargetRevisionWindow = new View.NoAvailableTargetRevisionWindow(controlFlashExecutablePath);
            // Blocks until the user closes the window.
            noAvailableTargetRevisionWindow.ShowDialog();
        }
    }
}
