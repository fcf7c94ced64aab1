using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for PortSelectionHeaderView.xaml
	/// </summary>
	public partial class PortSelectionHeaderView : UserControl
	{
		// CTOR
		public PortSelectionHeaderView()
		{
			// The parent supplies the DataContext; this view sets none itself.
			InitializeComponent();
		}
	}
}
