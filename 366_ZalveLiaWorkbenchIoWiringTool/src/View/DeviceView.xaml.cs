namespace ZalveLia.Workbench.IoWiringTool.View
{
    using System.Windows.Controls;
    
    /// <summary>List of all the devices connected to the selected fieldbus instance.</summary>
    public partial class DeviceView : UserControl
    {
        /// <summary>Initializes the main tab.</summary>
        public DeviceView()
        {
            InitializeComponent();
        }

		private void DevicesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Focus moves to this control before scrolling so keyboard navigation continues from
			// the list.
			this.Focus();
			// Scroll current selection into view
			this._devicesListBox.ScrollIntoView(this._devicesListBox.SelectedItem);
		}
    }
}
