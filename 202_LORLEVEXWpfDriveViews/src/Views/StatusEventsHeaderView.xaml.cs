using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for StatusEventsHeaderView.xaml
	/// </summary>
	public partial class StatusEventsHeaderView : UserControl
	{
		// CTOR
		public StatusEventsHeaderView()
		{
			// The parent supplies the DataContext; this view sets none itself.
			InitializeComponent();
		}
	}
}
