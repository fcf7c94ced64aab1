/*
 * Only loads the XAML; with no DataContext set here, bindings use one inherited from the parent.
 */
using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for CustomTimeZoneView.xaml
	/// </summary>
	public partial class CustomTimeZoneView : UserControl
	{
		public CustomTimeZoneView()
		{
			InitializeComponent();
		}
	}
}
