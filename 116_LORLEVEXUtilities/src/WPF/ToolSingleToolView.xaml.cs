/*
 * Control that shows one tool, set as DataContext before InitializeComponent so bindings resolve
 * against it.
 */
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF {
    /// <summary>Interaction logic for SingleToolView.xaml</summary>
    public partial class SingleToolView : UserControl {
        public SingleToolView(ITool tool) {
            DataContext = tool;
            InitializeComponent();
        }
    }
}
