using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for CurrentTimeView.xaml
	/// </summary>
	public partial class CurrentTimeView : UserControl
	{
		// CTOR
		public CurrentTimeView()
		{
			// No DataContext is set here; it must come from the parent.
			InitializeComponent();
		}
	}
}
