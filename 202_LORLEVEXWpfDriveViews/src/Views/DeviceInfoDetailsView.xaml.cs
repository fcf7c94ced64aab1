using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for DeviceInfoDetailsView.xaml
	/// </summary>
	public partial class DeviceInfoDetailsView : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="viewModel"></param>
		public DeviceInfoDetailsView( IDeviceInfoDetailsViewModel viewModel )
		{
			// Set before InitializeComponent so the tree's bindings resolve against the view model
			// from the start.
			DataContext = viewModel;
			InitializeComponent();
		}
	}
}
