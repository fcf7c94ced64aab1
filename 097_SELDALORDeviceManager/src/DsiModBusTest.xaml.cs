/*
 * Shows and edits the Modbus settings of one chosen port of a DSI node, in three panels: slave,
 * comm and host. When the control becomes visible it lists the node's port keys. Choosing a port
 * looks up each of the three Modbus data kinds on that port, shows only the panels whose data
 * exists and is supported, and loads them. Every refresh drops the handler of the previous
 * MultiUpdater, builds a new one and registers the shown items with it; its Update event calls the
 * refresh again with the changed items. Buttons write edited slave or host values back
 * asynchronously, reporting each failed write, and run the comm data's upload and download
 * adapters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.MultiDrive_Modbus;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DSIModBusTest.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.UInt16.ToString", Justification = "This is a page meant for testing only. It is not meant to be maintained long term.")]
    public partial class DsiModBusTest : UserControl
    {
        #region Fields

        /// <summary>
        /// Node whose Ports dictionary feeds the port list. Only the parameterized constructor sets
        /// it, so the parameterless one leaves it null with no visibility handler attached.
        /// </summary>
        private IDsiNode m_dsiNode;
        /// <summary>
        /// The three Modbus views of the selected port. Each port selection overwrites them through
        /// TryGetValue, and each is null or unsupported when the port lacks that data kind.
        /// </summary>
        private IDsiSlaveModbusClass m_slaveModbus;
        private IDsiCommModbusClass m_commModbus;
        private IDsiHostModbusClass m_hostModbus;
        /// <summary>
        /// Rebuilt on every refresh. Only the newest instance has the Update handler attached and
        /// holds the registered items.
        /// </summary>
        private MultiUpdater m_multiUpdater;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Only builds the XAML content. Without a node the port list is never filled.
        /// </summary>
        public DsiModBusTest()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the named XAML elements exist before the visibility handler can use
        /// them.
        /// </summary>
        public DsiModBusTest(IDsiNode dsiNode) : this()
        {
            this.m_dsiNode = dsiNode;
            this.IsVisibleChanged += this.DsiModBusTest_IsVisibleChanged;
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// The event also fires when the control is hidden. That case is skipped, so the port list
        /// is rebuilt each time the control is shown.
        /// </summary>
        private void DsiModBusTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                this.Ports.ItemsSource = this.m_dsiNode.Ports.Keys;
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // Starts true, and any panel that turns out to be supported clears it.
            bool notSupported = true;
            // The selected key is turned back into a byte through its text, then used to fetch the
            // port's data of the slave kind. The same lookup is repeated for the comm and host
            // kinds.
            this.m_dsiNode.Ports[byte.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)].Data
                .TryGetValue(out this.m_slaveModbus);

            // A panel is shown only when its data is both present and reports IsSupported.
            if (this.m_slaveModbus.IsNotNull() && this.m_slaveModbus.IsSupported)
            {
                this.SlaveDisplay.Visibility = Visibility.Visible;
                notSupported = false;
            }
            else
            {
                this.SlaveDisplay.Visibility = Visibility.Collapsed;
            }

            this.m_dsiNode.Ports[byte.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)].Data
                .TryGetValue(out this.m_commModbus);

            if (this.m_commModbus.IsNotNull() && this.m_commModbus.IsSupported)
            {
                this.CommDisplay.Visibility = Visibility.Visible;
                notSupported = false;
            }
            else
            {
                this.CommDisplay.Visibility = Visibility.Collapsed;
            }

            this.m_dsiNode.Ports[byte.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)].Data
                .TryGetValue(out this.m_hostModbus);

            if (this.m_hostModbus.IsNotNull() && this.m_hostModbus.IsSupported)
            {
                this.HostDisplay.Visibility = Visibility.Visible;
                notSupported = false;
            }
            else
            {
                this.HostDisplay.Visibility = Visibility.Collapsed;
            }

            // When none of the three panels is supported, the NotSupported notice is shown and no
            // refresh runs, so no new updater is built for this port.
            if (notSupported == true)
            {
                this.NotSupported.Visibility = Visibility.Visible;
            }
            else
            {
                this.NotSupported.Visibility = Visibility.Collapsed;
                // Called with no updater arguments, so every visible slave value is loaded in full
                // rather than only changed ones.
                this.RefreshData();
            }
        }

        /// <summary>
        /// Detaching the old updater's handler first stops it from calling back into this page once
        /// a new updater replaces it. Comm and host panels are always reloaded in full. Only the
        /// slave panel uses the updater arguments to rewrite just the changed fields.
        /// </summary>
        private void RefreshData(UpdaterEventArgs updater = null)
        {
            if (this.m_multiUpdater.IsNotNull())
            {
                this.m_multiUpdater.Update -= this.m_multiUpdater_Update;
            }

            this.SetupUpdater();
            this.RefreshCommData();
            this.RefreshHostData();
            this.RefreshSlaveData(updater);
            this.LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The Update handler is attached only after CallbackData is set. Items are added
        /// afterwards by the host and slave refresh steps.
        /// </summary>
        private void SetupUpdater()
        {
            this.m_multiUpdater = new MultiUpdater(this.m_dsiNode);
            this.m_multiUpdater.CallbackData = CallbackData.OnlyChanged;
            this.m_multiUpdater.Update += this.m_multiUpdater_Update;
        }

        /// <summary>
        /// Passes the event arguments on so the slave panel can limit itself to the items listed as
        /// changed.
        /// </summary>
        private void m_multiUpdater_Update(object sender, UpdaterEventArgs e)
        {
            this.RefreshData(e);
        }

        /// <summary>
        /// With updater arguments, only fields whose item is reported changed are rewritten, so
        /// text typed into the other fields survives. For example, an update listing only
        /// CommFormat as changed leaves the CommNodeAddress box untouched. Without arguments, every
        /// field is overwritten.
        /// </summary>
        private void RefreshSlaveData(UpdaterEventArgs updater = null)
        {
            if (this.m_slaveModbus.IsNull())
            {
                return;
            }

            if (updater.IsNotNull())
            {
                if (this.DidDataUpdate(updater, this.m_slaveModbus.CommNodeAddr))
                {
                    this.CommNodeAddress.Text = this.m_slaveModbus.CommNodeAddr.Data.String;
                }

                if (this.DidDataUpdate(updater, this.m_slaveModbus.CommFormat))
                {
                    this.CommFormat.IsChecked = this.m_slaveModbus.CommFormat.Data.Value;
                }

                if (this.DidDataUpdate(updater, this.m_slaveModbus.CommDataRate))
                {
                    this.CommDataRate.IsChecked = this.m_slaveModbus.CommDataRate.Data.Value;
                }

                // Pf520Multidrive is optional. Its row is shown or collapsed in both branches to
                // follow whether the item exists.
                if (this.m_slaveModbus.Pf520Multidrive.IsNotNull())
                {
                    if (this.DidDataUpdate(updater, this.m_slaveModbus.Pf520Multidrive))
                    {
                        this.Pf520Multidrive.IsChecked = this.m_slaveModbus.Pf520Multidrive.Data.Value;
                    }

                    this.Pf520MultidriveDisplay.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Pf520MultidriveDisplay.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.CommNodeAddress.Text = this.m_slaveModbus.CommNodeAddr.Data.String;
                this.CommFormat.IsChecked = this.m_slaveModbus.CommFormat.Data.Value;
                this.CommDataRate.IsChecked = this.m_slaveModbus.CommDataRate.Data.Value;

                if (this.m_slaveModbus.Pf520Multidrive.IsNotNull())
                {
                    this.Pf520Multidrive.IsChecked = this.m_slaveModbus.Pf520Multidrive.Data.Value;
                    this.Pf520MultidriveDisplay.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Pf520MultidriveDisplay.Visibility = Visibility.Collapsed;
                }
            }

            // Runs after the updater has been recreated, so the items go into a fresh updater and
            // are not added twice.
            this.UpdateSlaveUpdater();
        }

        /// <summary>
        /// Looks up the first UpdateInfo whose ChangingData is the same instance as the given item.
        /// Returns false both when the item is not in the current updates and when it is listed but
        /// not marked as changed.
        /// </summary>
        private bool DidDataUpdate(UpdaterEventArgs updater, IChangingData writableBool)
        {
            UpdateInfo update = updater.CurrentUpdates.FirstOrDefault(x => x.ChangingData == writableBool);
            return update.IsNotNull() && update.IsDataChanged;
        }

        private void UpdateSlaveUpdater()
        {
            this.m_multiUpdater.Items.Add(this.m_slaveModbus.CommNodeAddr);
            this.m_multiUpdater.Items.Add(this.m_slaveModbus.CommFormat);
            this.m_multiUpdater.Items.Add(this.m_slaveModbus.CommDataRate);

            if (this.m_slaveModbus.Pf520Multidrive.IsNotNull())
            {
                this.m_multiUpdater.Items.Add(this.m_slaveModbus.Pf520Multidrive);
            }
        }

        /// <summary>
        /// The combo box lists every DriveCount value, and the current value is selected.
        /// </summary>
        private void RefreshHostData()
        {
            if (this.m_hostModbus.IsNull())
            {
                return;
            }

            this.DriveCountVals.ItemsSource = DriveCount.GetValues(typeof(DriveCount));
            this.DriveCountVals.SelectedItem = this.m_hostModbus.DriveCount.Data.Value;

            if (this.m_hostModbus.Pf520Multidrive.IsNotNull())
            {
                this.HostPf520Multidrive.IsChecked = this.m_hostModbus.Pf520Multidrive.Data.Value;
                this.HostPf520MultidriveDisplay.Visibility = Visibility.Visible;
            }
            else
            {
                this.HostPf520MultidriveDisplay.Visibility = Visibility.Collapsed;
            }

            // Builds one row per DriveAddresses entry. A null entry still gets a row with ID 0,
            // Name "N/A" and address 0, so Index keeps matching the list position. For example,
            // entries [a, null, c] give rows with Index 0, 1 and 2, where row 1 is the
            // placeholder.
            IList<DriveAddressContext> addresses = new List<DriveAddressContext>();

            if (this.m_hostModbus.DriveAddresses.IsNotNull() && this.m_hostModbus.DriveAddresses.Count > 0)
            {
                int index = 0;
                foreach (IWritableByte item in this.m_hostModbus.DriveAddresses)
                {
                    int id = 0;
                    string name = "N/A";
                    byte nodeAddress = 0;
                    if (item.IsNotNull())
                    {
                        id = item.Parameter.Instance;
                        name = item.Parameter.Name.Data.String;
                        nodeAddress = item.Data.Value;
                    }

                    addresses.Add(new DriveAddressContext { Index = index, ID = id, Name = name, NodeAddress = nodeAddress });
                    index += 1;
                }
            }

            // Assigned even when the list is empty, which clears any rows left from a previously
            // selected port.
            this.DriveAddressGrid.ItemsSource = addresses;
            this.UpdateHostUpdater();
        }

        /// <summary>
        /// Registers the host items with the current updater. Null address entries are skipped,
        /// since they have nothing to watch.
        /// </summary>
        private void UpdateHostUpdater()
        {
            this.m_multiUpdater.Items.Add(this.m_hostModbus.DriveCount);

            if (this.m_hostModbus.Pf520Multidrive.IsNotNull())
            {
                this.m_multiUpdater.Items.Add(this.m_hostModbus.Pf520Multidrive);
            }

            if (this.m_hostModbus.DriveAddresses.IsNotNull())
            {
                foreach (IWritableByte item in this.m_hostModbus.DriveAddresses)
                {
                    if (item.IsNotNull())
                    {
                        this.m_multiUpdater.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// The ModbusMasterPort text comes from the comm data itself. The port number comes from
        /// the ModbusMaster object, and "-1" is shown when that object is absent.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString")]
        private void RefreshCommData()
        {
            if (this.m_commModbus.IsNull())
            {
                return;
            }

            this.ModbusMasterPortFromCatalog.Text = this.m_commModbus.ModbusMasterPort.ToString();
            this.MultidriveMaster.Text = this.m_commModbus.MasterType.ToString();
            this.ModbusMasterPort.Text = this.m_commModbus.ModbusMaster.IsNotNull() ?
                this.m_commModbus.ModbusMaster.PortNumber.ToString() : @"-1";
        }

        private void DownloadRequired(object sender, RoutedEventArgs e)
        {
            // The task token is disposed as soon as the download call returns.
            using (TaskToken task = new TaskToken())
            {
                this.m_commModbus.ModbusRequiredDownloadAdapter.PerformDownload(task);
            }
        }

        private void UploadRequired(object sender, RoutedEventArgs e)
        {
            using (TaskToken task = new TaskToken())
            {
                // Uploads the required records piecemeal, restricted to all configuration record
                // types.
                this.m_commModbus.ModbusRequiredUploadAdapter.UploadPiecemeal(task, RecordTypes.AllConfig);
            }
        }

        private void DownloadAddresses(object sender, RoutedEventArgs e)
        {
            using (TaskToken task = new TaskToken())
            {
                this.m_commModbus.ModbusAddressDownloadAdapter.PerformDownload(task);
            }
        }

        private void UploadAddresses(object sender, RoutedEventArgs e)
        {
            using (TaskToken task = new TaskToken())
            {
                this.m_commModbus.ModbusAddressUploadAdapter.UploadPiecemeal(task, RecordTypes.AllConfig);
            }
        }

        /// <summary>
        /// Writes the node address, data rate, format and then the optional Pf520 flag, in that
        /// order. A failed write shows an error box but does not stop the writes that follow.
        /// IsChecked.Value needs each checkbox to hold true or false, not null.
        /// </summary>
        private async void Button_CommitSlaveData(object sender, RoutedEventArgs e)
        {
            if (this.m_slaveModbus.IsNull())
            {
                return;
            }

            Result result = await DataExtensions.WriteAsync(this.m_slaveModbus.CommNodeAddr,
                            this.CommNodeAddress.Text);
            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
            }

            result = await DataExtensions.WriteAsync(this.m_slaveModbus.CommDataRate,
                this.CommDataRate.IsChecked.Value);
            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
            }

            result = await DataExtensions.WriteAsync(this.m_slaveModbus.CommFormat,
                this.CommFormat.IsChecked.Value);
            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
            }

            if (this.m_slaveModbus.Pf520Multidrive.IsNotNull())
            {
                result = await DataExtensions.WriteAsync(this.m_slaveModbus.Pf520Multidrive,
                    this.Pf520Multidrive.IsChecked.Value);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }
        }

        /// <summary>
        /// Writes the drive count, then the optional Pf520 flag, then at most one drive address.
        /// Each failure shows its own error box and the remaining writes still run.
        /// </summary>
        private async void Button_CommitHostData(object sender, RoutedEventArgs e)
        {
            if (this.m_hostModbus.IsNull())
            {
                return;
            }

            // The selected combo item is turned back into a DriveCount through its name text.
            Result result = await DataExtensions.WriteAsync(this.m_hostModbus.DriveCount, (DriveCount)
                Enum.Parse(typeof(DriveCount), this.DriveCountVals.SelectedItem.ToString()));
            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
            }

            if (this.m_hostModbus.Pf520Multidrive.IsNotNull())
            {
                result = await DataExtensions.WriteAsync(this.m_hostModbus.Pf520Multidrive,
                    this.HostPf520Multidrive.IsChecked.Value);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }

            // The address write runs only when both boxes hold non-blank text. The index is parsed
            // as an int and used as a position in DriveAddresses, the same position shown in the
            // grid's Index column. For example, index "2" and value "5" write "5" to the third
            // address entry.
            if (!string.IsNullOrWhiteSpace(this.HostDriveAddressIndexToChange.Text) &&
                !string.IsNullOrWhiteSpace(this.HostValueToChangeTo.Text))
            {
                result = await DataExtensions.WriteAsync(this.m_hostModbus.DriveAddresses[
                            int.Parse(this.HostDriveAddressIndexToChange.Text)],
                            this.HostValueToChangeTo.Text);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Row model for the drive address grid. Index is the list position, ID is the parameter
        /// instance, Name is the parameter's name text, and NodeAddress is the byte value read at
        /// refresh time.
        /// </summary>
        private class DriveAddressContext
        {
            #region Properties

            public int Index { get; set; }

            public int ID { get; set; }

            public string Name { get; set; }

            public byte NodeAddress { get; set; }

            #endregion Properties
        }
    }
}
