/*
 * Code-behind that passes the control's visibility to an Isa5FailoverInfo data context and
 * disposes that context when the control unloads.
 */
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Workbench.Controls;
using ZalveLia.ObviFen.Workbench.Model;
using WbControls = ZalveLia.Workbench.Controls;
namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
    public partial class FailoverUC : UserControl {
        public FailoverUC() {
            this.InitializeComponent();
        }

        private void UserControl_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e ) {
            if( this.DataContext is Isa5FailoverInfo failoverInfo ) {
                // A data context of any other type is ignored. Only an Isa5FailoverInfo receives
                // the visibility flag.
                failoverInfo.IsVisible = this.IsVisible;
            }
        }

        private void UserControl_Unloaded( object sender, RoutedEventArgs e ) {
            if( this.DataContext is Isa5FailoverInfo failoverInfo ) {
                failoverInfo.Dispose();
            }
        }
    }
}
