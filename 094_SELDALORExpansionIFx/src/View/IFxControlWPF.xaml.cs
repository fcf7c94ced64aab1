/*
 * WPF user control that builds its XAML-defined visuals, then binds them by setting the supplied
 * view model as DataContext.
 */
namespace SELDALOR.Expansion.IFx.View
{
    using System.Windows.Controls;
    using ViewModel;

    public partial class IFxControlWPF : UserControl
    {
        private IFxViewModel _ifxViewModel;

        public IFxControlWPF(IFxViewModel ifxViewModel)
        {
            InitializeComponent();

            this._ifxViewModel = ifxViewModel;

            DataContext = _ifxViewModel;
            
        }
    }
}
