/*
 * Fills the device details area with a user control supplied by a UI source registered with the
 * shell's main UI source manager. When the data context changes to a device node view model, the
 * first UI source registered under IoWiringToolIds.UserControlRoot builds a control for that
 * context, and the control becomes the content of _userContentControl.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.View
{
    /// <summary>
    /// Interaction logic for DeviceDetailsView.xaml
    /// </summary>
    public partial class DeviceDetailsView
    {
        public DeviceDetailsView()
        {
            InitializeComponent();
        }

        private void UserContentControlOnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;
            if (frameworkElement == null)
            {
                return;
            }

            // If no source is registered, or the data context is not an IDeviceNodeViewModel, the
            // previous content stays as it is.
            var uiSourceManager = (IWbMainUISourceManager)AcfShell.Shell.GetService(typeof(IWbMainUISourceManager));
            var uiSource = uiSourceManager.GetUISources(IoWiringToolIds.UserControlRoot).FirstOrDefault();
            if (uiSource == null)
            {
                return;
            }

            var deviceNodeViewModel = frameworkElement.DataContext as IDeviceNodeViewModel;
            if (deviceNodeViewModel == null)
            {
                return;
            }

            _userContentControl.Content = uiSource.GetUserControl(frameworkElement.DataContext);
        }
    }
}
