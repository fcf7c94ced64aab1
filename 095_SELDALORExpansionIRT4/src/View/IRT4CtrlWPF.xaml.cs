/*
 * Hosts the IRT4 view: the injected view model becomes the data context for the control's XAML
 * bindings.
 */
using SELDALOR.Expansion.IRT4.ViewModel;
using System.Windows.Controls;

namespace SELDALOR.Expansion.IRT4.View
{
	public partial class IRT4CtrlWPF : UserControl
	{
		private IRT4ViewModel _irt4ViewModel;

		public IRT4CtrlWPF(IRT4ViewModel irt4ViewModel)
		{
			InitializeComponent();
			_irt4ViewModel = irt4ViewModel;
			// Set after InitializeComponent so the bindings created from the XAML resolve against
			// this view model.
			DataContext = _irt4ViewModel;
		}
	}
}
