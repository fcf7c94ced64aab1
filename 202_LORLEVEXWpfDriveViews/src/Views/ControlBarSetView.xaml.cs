/*
 * Code-behind for a user control that puts its combo box back on the first entry whenever the item
 * collection changes, so any new or altered list starts at index 0.
 */
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Collections.Specialized;
using LORLEVEX.WpfDriveViews.ViewModels;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class ControlBarSetView : UserControl, IComponentConnector
    {
		public ControlBarSetView()
        {
			// Required to initialize variables
			InitializeComponent();
            ((INotifyCollectionChanged)ComboBoxSelection.Items).CollectionChanged += ControlBarSetView_CollectionChanged;
			
		}

        private void ControlBarSetView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on every kind of collection change, additions included, so a user's earlier
            // pick is overwritten each time the items change.
            ComboBoxSelection.SelectedIndex = 0;
        }
    }
#pragma warning restore IDE1006 // Naming Styles
}
