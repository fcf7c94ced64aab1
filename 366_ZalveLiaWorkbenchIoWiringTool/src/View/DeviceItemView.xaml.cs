namespace ZalveLia.Workbench.IoWiringTool.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ViewModel;

    /// <summary>Data template of a device into a device list as a <see cref="IDeviceNodeViewModel"/>.
    /// Shows the properties of this Device View Model, give the ability to configure the user properties and the device's channels.</summary>
    public partial class DeviceItemView
    {
        public DeviceItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Triggered by a left click anywhere on the item grid, routed through
        /// ApplicationCommands.Open.
        /// </summary>
        private void ExpanderHeaderCommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Grid expandGrid = sender as Grid;

            if (expandGrid == null)
                return;

            IDeviceNodeViewModel device = expandGrid.DataContext as IDeviceNodeViewModel;

            if (device == null)
                return;

            // Each click toggles the expanded state.
            device.IsExpanded = !device.IsExpanded;

            // Marked handled so the Open command does not bubble up to outer command bindings.
            e.Handled = true;
        }
    }
}
