/*
 * Code-behind for the serial port settings view. It keeps the shared settings grid's second column
 * as wide as the second column of the grid for the selected driver. It also asks the user to
 * confirm before the driver combo moves to value "0" while the active editor uses Modbus
 * terminals. Mouse hover over the combo switches the context help keyword. The driver combo's
 * handler is attached on Loaded and detached on Unloaded.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLELIX.ContextHelper;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;
using TORLELIX.CommonDialog;

namespace TORLELIX.DeviceDetailsView
{
    public partial class SerialPortConfigView
    {
        public SerialPortConfigView()
        {
            this.InitializeComponent();
            this.StationAddressUpDn.EntryControl.TextChanged += this.NumericUPDownEntryControl_TextChanged;
            this.Loaded += this.SerialPortCtrlWPF_Loaded;
            this.Unloaded += this.SerialPortCtrlWPF_Unloaded;
        }
        private void NumericUPDownEntryControl_TextChanged(object sender, TextChangedEventArgs e)
        {

        }


        private void SerialPortCtrlWPF_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DriverCombo.SelectionChanged -= this.DriverCombo_SelectionChanged;
            StationAddressUpDn.EntryControl.TextChanged -= NumericUPDownEntryControl_TextChanged;
        }

        private void SerialPortCtrlWPF_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateSerialPortCommonGrid();

            // Removing the handler before adding it keeps repeated Loaded events, such as
            // re-showing the view, from stacking duplicate handlers.
            this.DriverCombo.SelectionChanged -= this.DriverCombo_SelectionChanged;
            this.DriverCombo.SelectionChanged += this.DriverCombo_SelectionChanged;
        }

        /// <summary>
        /// Index 0 follows the DF1 grid and index 1 the Modbus grid. Any other index, or an
        /// ActualWidth of 0 because layout has not run yet, pins the column to 100. Setting
        /// MinWidth and MaxWidth to the same value fixes the column to exactly that width.
        /// </summary>
        private void UpdateSerialPortCommonGrid()
        {
            double innerGridWidth = 0;

            switch (this.DriverCombo.SelectedIndex)
            {
                case 0:
                    innerGridWidth = this.DF1DriverGrid.ColumnDefinitions[1].ActualWidth;
                    break;
                case 1:
                    innerGridWidth = this.ModbusDriverGrid.ColumnDefinitions[1].ActualWidth;
                    break;
            }
            if (Math.Abs(innerGridWidth) < 0.000001)
            {
                this.SerialPortCommonGrid.ColumnDefinitions[1].MinWidth = 100;
                this.SerialPortCommonGrid.ColumnDefinitions[1].MaxWidth = 100;
            }
            else
            {
                this.SerialPortCommonGrid.ColumnDefinitions[1].MinWidth = innerGridWidth;
                this.SerialPortCommonGrid.ColumnDefinitions[1].MaxWidth = innerGridWidth;
            }
        }

        /// <summary>
        /// This is null when the DataContext is not a SerialPortViewModel.
        /// </summary>
        private SerialPortViewModel VM { get { return this.DataContext as SerialPortViewModel; } }

        /// <summary>
        /// The service is looked up again on every access. ActiveSLEVM yields null when no data
        /// manager is registered.
        /// </summary>
        private static ISLEDataManager SLEDataMgr { get { return ServicesProvider.GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; } }
        private static ISafetyEditorVM ActiveSLEVM { get { if (null != SLEDataMgr) return SLEDataMgr.ActiveEditorViewModel; return null; } }

        private void DriverCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            var sel = e.AddedItems[0] as DisplayValue;
            var bindExpr = this.DriverCombo.GetBindingExpression(ComboBox.SelectedValueProperty);
            // This is true only when the selection moves to "0" from a different current driver;
            // for example, Driver "1" with a new selection of "0" gives true.
            var changingModbusDriver = null != sel && "0" == sel.RealValue && !StringExtensions.EqualsOrdinal(this.VM.Driver, sel.RealValue);
            var needPromptUser = null != ActiveSLEVM && ActiveSLEVM.IsAnyTerminalUsed(IOSource.Modbus);

            if (null != sel && changingModbusDriver && needPromptUser)
            {
                var result = CommonMessageBox.Show(ConfigViewsRex.ShutdownModbusWarningMsg, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result != MessageBoxResult.Yes)
                {
                    // When the user declines, UpdateTarget re-reads the bound value into the
                    // combo, so the selection reverts and the view model is not updated.
                    bindExpr.UpdateTarget();
                    return;
                }
            }
            bindExpr.UpdateSource();
            // Forcing layout first lets UpdateSerialPortCommonGrid read the ActualWidth of the
            // newly selected driver's grid instead of a stale or zero width.
            this.UpdateLayout();
            UpdateSerialPortCommonGrid();
        }

        /// <summary>
        /// Maps the driver index to a help keyword, and returns an empty keyword for no selection
        /// or any other index.
        /// </summary>
        private string GetHelpItemName()
        {
            string helpItemName;
            switch (this.DriverCombo.SelectedIndex)
            {
                case 0:
                    helpItemName = HelpKeywords.SafetyRelayModbusRTU;
                    break;
                case 1:
                    helpItemName = HelpKeywords.SafetyRelayShutdown;
                    break;
                default:
                    helpItemName = string.Empty;
                    break;
            }
            return helpItemName;
        }

        private void DriverCombo_OnMouseEnter(object sender, MouseEventArgs e)
        {
            GSRContextHelper.SetHelpKeyword(this.GetHelpItemName());
        }

        private void DriverCombo_OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the combo restores the general serial port help keyword set by hovering.
            GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyRelaySerialPort);
        }
    }
}
