using SELDALOR.Expansion.OF4.ViewModel;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace SELDALOR.Expansion.OF4.View {
    /// <summary>
    /// Interaction logic for OF4CtrlView.xaml
    /// </summary>
    /// 
    public partial class OF4CtrlView : UserControl {
        private OF4CtrlViewModel _of4ViewModel;
        /// <summary>
        /// Initializes a new instance of the <see cref="OF4CtrlView"/> class.
        /// </summary>
        /// <param name="of4ViewModel">The ViewModel whose contents are being shown in the view</param>
        public OF4CtrlView(OF4CtrlViewModel of4ViewModel) {
            InitializeComponent();
            // The view model is held here and set as the binding source for the XAML.
            _of4ViewModel = of4ViewModel;
            this.DataContext = _of4ViewModel;
        }
    }
}
