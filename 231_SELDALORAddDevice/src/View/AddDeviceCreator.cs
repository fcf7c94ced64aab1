/*
 * Builds the Add Device dialog for a caller that supplies a service provider: it asks the provider
 * for the catalog service, wraps that in a new view model and shows the window modally.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows;
using System.Windows.Interop;
using SELDALOR.AddDevice.ViewModel;
using SELDALOR.CatalogService;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.AddDevice.View
{
    public class AddDeviceCreator
    {
        public void ShowAddDeviceWindow(IServiceProvider serviceProvider)
        {
            try
            {
                var cmdService = serviceProvider.GetService(typeof(SCatalogService)) as ICatalogService;
                var settingsViewModel = new AddDeviceViewModel(cmdService);

                AddDeviceWindow addDeviceWindow = new AddDeviceWindow(settingsViewModel);
                //Show child dialog with main window as parent.
                WindowInteropHelper helper = new WindowInteropHelper(addDeviceWindow); // IntPtr /ParentWindow.
                // Owning the dialog by the Visual Studio main window handle keeps it above that
                // window while it is shown modally.
                helper.Owner = MainWindowWrapper.GetMainWindow().Handle;
                addDeviceWindow.ShowModal();
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the dialog is reported in a message box
                // and not rethrown.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
