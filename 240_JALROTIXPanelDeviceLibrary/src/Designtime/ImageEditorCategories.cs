/*
 * Shows the shared SymbolCategories picker in a fixed-size WPF window and returns the title of the
 * chosen symbol. The window is owned by the Visual Studio dialog owner. One control instance is
 * kept in a static field across calls: the first call creates it with the given service, and later
 * calls only refresh its image list.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcGlobalDataService.Interfaces;
using System;
using System.Windows;
using System.Windows.Interop;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    public class ImageEditorCategories
    {
        /// <summary>
        /// Lives for the whole process; the service passed on later calls is not used to rebuild
        /// it.
        /// </summary>
        static SymbolCategories control;
        static public bool GetImagepathFromImageEditor(string lastSelectImagePath, IPVcGlobalDataService globalDataSvc, out string imagePath)
        {
            if (control == null)
            {
                control = new SymbolCategories(globalDataSvc);
            }
            else
            {
                control.GetVM().RefreshAppImageList();
            }
            // Set on every call so the picker can start from the property's current path.
            control.GetVM().SetLastSelectImagePath(lastSelectImagePath);          
            Window win = new Window() { Title = PVcPanelDeviceLibStrRes.ImageImport, Content = control , Height = 650, Width = 900 };
            win.ResizeMode = System.Windows.ResizeMode.NoResize;
            // Giving the dialog the shell's dialog owner keeps it modal over the IDE; if the shell
            // service or the call fails, the window simply has no owner.
            WindowInteropHelper owner = new WindowInteropHelper(win);            
            IVsUIShell uiShell = (IVsUIShell)Package.GetGlobalService(typeof(SVsUIShell));
            //Check we actually got it or not.
            if (uiShell != null)
            {
                int hr;
                IntPtr hwnd;

                hr = uiShell.GetDialogOwnerHwnd(out hwnd);
                // Check that call succeeded.
                if (hr == VSConstants.S_OK)
                {
                    owner.Owner = hwnd;
                }
            }
            bool? result = win.ShowDialog();
            // Detaches the shared control so the next call can place it in a new window, because a
            // WPF element can have only one parent.
            win.Content = null;
            if (result == false)
            {
                imagePath = "";
                return false;
            }
            // The symbol's Title is what the caller stores as the image path.
            imagePath = control.GetVM().SelectedSymbol.Title;
            return true;
        }
    }
}
