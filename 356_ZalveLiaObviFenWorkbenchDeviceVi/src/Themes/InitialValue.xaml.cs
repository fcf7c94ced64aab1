/*
 * Code-behind for the InitialValue user control. Its constructor loads the XAML markup defined
 * alongside it.
 */
using System.Windows.Controls;
using ZalveLia.Workbench.DeviceView.Controls;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
    public partial class InitialValue : UserControl {
        public InitialValue() {
            InitializeComponent();
        }

        private void VariableValuesUC_DataContextChanged( object sender, System.Windows.DependencyPropertyChangedEventArgs e ) {
        }
    }
}
