/*
 * Code-behind for a WPF user control that takes its view model through the constructor and binds
 * to it by making it the DataContext.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using SELDALOR.IOFramework.GenericDLLBasedModule.ViewModel;

namespace SELDALOR.IOFramework.GenericDLLBasedModule.View
{
    /// <summary>
    /// Interaction logic for GeneralModuleView.xaml
    /// </summary>
    public partial class GeneralModuleView : UserControl
    {
        public GeneralModuleView(GeneralModulePageViewModel generalModulePageViewModel)
        {
            InitializeComponent();

            _generalModulePageViewModel = generalModulePageViewModel;

            // The field keeps the reference, and every binding in the XAML reads its properties
            // from this DataContext.
            DataContext = _generalModulePageViewModel;
        }

        private GeneralModulePageViewModel _generalModulePageViewModel;
    }
}
