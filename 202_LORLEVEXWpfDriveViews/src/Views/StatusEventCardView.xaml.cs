/*
 * Loads its XAML and stores itself in ViewRef whenever its DataContext becomes a
 * StatusEventCardViewModel.
 */
using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for StatusEventCardView.xaml
	/// </summary>
	public partial class StatusEventCardView : UserControl
	{
		// CTOR
		public StatusEventCardView()
		{
			InitializeComponent();
			this.DataContextChanged += StatusEventCardView_DataContextChanged;
		}

		void StatusEventCardView_DataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			// Other DataContext types and null are ignored; a previous view model keeps its
			// ViewRef.
			if ( DataContext is StatusEventCardViewModel )
			{
				( DataContext as StatusEventCardViewModel ).ViewRef = this;
			}
		}
	}
}
