/*
 * Shows the device-info and control-IO values of one port of a DSI node and keeps them current
 * through a MultiUpdater. It also lets the user write the ADC config signature and user text,
 * reset the device to defaults, upload or download configuration, export the node to a file, and
 * push imported volatile data into the node. The constructor lists the node's ports and creates
 * the updater. Selecting a port registers that port's data items with the updater and does a full
 * read into the controls. After that, each updater callback patches only the controls whose item
 * changed. Visibility switches polling between 500 ms and off, and the pause button holds a
 * trend-pause handle until the user resumes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DsiDeviceInfoTest.xaml
    /// </summary>
    public partial class DsiDeviceInfoTest : UserControl
    {
        /// <summary>
        /// Node whose ports are listed; `DeviceInfo` and `ControlIo` are taken from the selected
        /// port.
        /// </summary>
        IDsiNode m_dsiNode;
        /// <summary>
        /// Polls the data items registered in PortSelect and raises Update with the values that
        /// came back.
        /// </summary>
        MultiUpdater m_updater;
        /// <summary>
        /// Null while updates are not paused; otherwise it holds the trend-pause handle until
        /// Resume disposes it.
        /// </summary>
        IDisposable m_pausedUpdates;

        /// <summary>
        /// Only builds the XAML tree. No node is set and no updater is created, so the port-related
        /// handlers depend on the other constructor.
        /// </summary>
        public DsiDeviceInfoTest()
        {
            InitializeComponent();
        }

        public DsiDeviceInfoTest(IDsiNode dsiNode)
            : this()
        {
            m_dsiNode = dsiNode;

            // The ports dictionary's keys fill the selector, so PortSelect can unbox the selected
            // item straight back to a byte key.
            Ports.ItemsSource = m_dsiNode.Ports.Keys;
            
            m_updater = new MultiUpdater(m_dsiNode);
            m_updater.Update += m_updater_Update;
            // m_updater_Update iterates `e.CurrentUpdates`, so the updater is configured with
            // `CallbackData.AllReturned`.
            m_updater.CallbackData = CallbackData.AllReturned;

            IsVisibleChanged += DsiDeviceInfoTest_IsVisibleChanged;
            
            // `First()` throws on an empty sequence, so the node must expose at least one port.
            // `DeviceInfo` and `ControlIo` stay null until a port has been selected and PortSelect
            // has run.
            Ports.SelectedItem = dsiNode.Ports.Keys.First();
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // Drops the previous port's items so that only the newly selected port is polled.
            m_updater.Items.Clear();

            // The selected item is a boxed byte key, and unboxing with `(byte)` needs exactly that
            // type.
            DeviceInfo = m_dsiNode.Ports[(byte)Ports.SelectedItem].DeviceInfo;
            ControlIo = DeviceInfo.Owner.ControlIo;

            IdLabel.Content = DeviceInfo.Owner.ModuleId.ToString();

            // These casts throw InvalidCastException if the port's device info is not an
            // `IStdDriveDeviceInfoClass`.
            m_updater.Items.Add(((IStdDriveDeviceInfoClass)DeviceInfo).AdcConfigSignature);
            m_updater.Items.Add(DeviceInfo.NVSCRC);
            m_updater.Items.Add(((IStdDriveDeviceInfoClass)DeviceInfo).DeviceDetails);

            m_updater.Items.Add(DeviceInfo.ExtendedSupportBits);
            m_updater.Items.Add(DeviceInfo.SupportBits);
            m_updater.Items.Add(DeviceInfo.StatusText);

            m_updater.Items.Add(DeviceInfo.Owner.DpiExtensions.UserText);

            // Status items are registered only when the port supports control IO; otherwise the
            // updater never reports them.
            if (ControlIo.IsSupported)
            {
                m_updater.Items.Add(((IStdDriveControlIoClass)ControlIo).Status);
                m_updater.Items.Add(((IStdDriveControlIoClass)ControlIo).CommonStatus);
                m_updater.Items.Add(ControlIo.DsiCommonStatus);
            }

            UpdateDefinitionData();
            UpdateLastUpdated();
            // Calls the visibility handler directly to read the new port's values at once. The
            // handler checks `IsVisible` and ignores its arguments, so default event args are
            // enough.
            DsiDeviceInfoTest_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
        }

        private void DsiDeviceInfoTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When visible, every control is filled from each item's current `Data`, so the
            // display is complete before the first updater callback arrives.
            if (IsVisible)
            {
                // Poll every 500 ms while the control is on screen. The else branch sets
                // `Timeout.InfiniteTimeSpan` so no interval-driven polling happens while hidden.
                m_updater.UpdateInterval = TimeSpan.FromMilliseconds(500);
                                
                databaseFileTextBlock.Text = DatabasesV2.PathForDatabase(((ModuleId)DeviceInfo.Owner.ModuleId).AllIdParts, true);

                // The tree view needs a collection as its source, so the single device-details
                // root is wrapped in a one-element list.
                DetailsTreeView.ItemsSource = new List<Object>() { new DsiDevInfoTreeNode( ((IStdDriveDeviceInfoClass)DeviceInfo).DeviceDetails.Data.Value) };
                ADCConfigSignature.Text = ((IStdDriveDeviceInfoClass)DeviceInfo).AdcConfigSignature.Data.String;
                SupportBitsLabel.Text = DeviceInfo.SupportBits.Data.String;
                ExtendedSupportBitsLabel.Text = DeviceInfo.ExtendedSupportBits.Data.String;
                StatusText.Text = DeviceInfo.StatusText.Data.String;
                NVSCRC.Text = DeviceInfo.NVSCRC.Data.String;
                userTextTextBox.Text = DeviceInfo.Owner.DpiExtensions.UserText.Data.Value;
                
                if (ControlIo.IsSupported)
                {
                    StatusBitsLabel.Content = ((IStdDriveControlIoClass)ControlIo).Status.Data.String;
                    CommonStatusBitsLabel.Content = ((IStdDriveControlIoClass)ControlIo).CommonStatus.Data.String;
                    DsiStatusBitsLabel.Content = ControlIo.DsiCommonStatus.Data.String;
                }
                else
                {
                    // Blanks the status labels so values from a previously selected port that did
                    // support control IO are not left showing.
                    StatusBitsLabel.Content = String.Empty;
                    CommonStatusBitsLabel.Content = String.Empty;
                    DsiStatusBitsLabel.Content = String.Empty;
                }

                UpdateDefinitionData();
            }
            else
            {
                m_updater.UpdateInterval = Timeout.InfiniteTimeSpan;
            }

            UpdateLastUpdated();
        }

        private void UpdateLastUpdated()
        {
            LastUpdated.Text = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Each update is matched to its control by reference identity against the same items
        /// PortSelect registered. The else-if chain stops at the first match. The timestamp is
        /// refreshed once per callback, not once per item.
        /// </summary>
        private void m_updater_Update(object sender, UpdaterEventArgs e)
        {
            foreach (var i in e.CurrentUpdates)
            {
                if (i.ChangingData.RefEquals(((IStdDriveDeviceInfoClass)DeviceInfo).DeviceDetails))
                {
                    // Device details arrive as a `Datum<DeviceDetailsInfo>`; a new tree root is
                    // built from its `Value` rather than showing it as a string.
                    var devDetails = (Datum<DeviceDetailsInfo>)i.Data;
                    DetailsTreeView.ItemsSource = new List<Object>() { new DsiDevInfoTreeNode(devDetails.Value) };
                }
                else if (i.ChangingData.RefEquals(((IStdDriveDeviceInfoClass)DeviceInfo).AdcConfigSignature))
                {
                    ADCConfigSignature.Text = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(DeviceInfo.SupportBits))
                {
                    SupportBitsLabel.Text = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(DeviceInfo.ExtendedSupportBits))
                {
                    ExtendedSupportBitsLabel.Text = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(DeviceInfo.StatusText))
                {
                    StatusText.Text = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(DeviceInfo.NVSCRC))
                {
                    NVSCRC.Text = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(DeviceInfo.Owner.DpiExtensions.UserText))
                {
                    userTextTextBox.Text = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(((IStdDriveControlIoClass)ControlIo).Status))
                {
                    StatusBitsLabel.Content = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(((IStdDriveControlIoClass)ControlIo).CommonStatus))
                {
                    CommonStatusBitsLabel.Content = i.Data.String;
                }
                else if (i.ChangingData.RefEquals(ControlIo.DsiCommonStatus))
                {
                    DsiStatusBitsLabel.Content = i.Data.String;
                }
            }

            UpdateLastUpdated();
        }
        
        /// <summary>
        /// Builds label/value rows from the device's static definition data and rebinds the list.
        /// It is rerun on port selection and on becoming visible.
        /// </summary>
        private void UpdateDefinitionData()
        {
            List<DefinitionData> DefInfoList = new List<DefinitionData>();
            
            DefInfoList.Add( new DefinitionData() { Label = "Config Text", Value = DeviceInfo.DefinitionData.ConfigText });
            DefInfoList.Add(new DefinitionData() { Label = "Extended Support Bits", Value = DeviceInfo.DefinitionData.ExtendedSupportBits.ToString() });
            DefInfoList.Add(new DefinitionData() { Label = "Family Text", Value = DeviceInfo.DefinitionData.FamilyText });
            // Formatted with the current UI culture, the same culture used for the last-updated
            // timestamp.
            DefInfoList.Add(new DefinitionData() { Label = "Product Series Number", Value = DeviceInfo.DefinitionData.ProductSeriesNumber.ToString(CultureInfo.CurrentCulture) });
            DefInfoList.Add(new DefinitionData() { Label = "Support Bits", Value = DeviceInfo.DefinitionData.SupportBits.ToString() });
            
            DefinitionDatas.ItemsSource = DefInfoList;
        }

        /// <summary>
        /// Set only by PortSelect; read by the visibility, update, write and transfer handlers.
        /// </summary>
        public IDsiDeviceInfoClass DeviceInfo { get; private set; }

        public IDsiControlIoClass ControlIo { get; private set; }
        
        private void ADCTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key commits the edited signature; other keys just edit the text box.
            if (e.Key == Key.Return)
            {
                WriteADC();
            }
        }
        
        /// <summary>
        /// Disables the whole control while the write is pending so no second write or port change
        /// can start. It is re-enabled after the result is known, whether or not the write
        /// succeeded; a failed result is shown in an OK message box.
        /// </summary>
        private async void WriteADC()
        {
            IsEnabled = false;

            Result result = await DataExtensions.WriteAsync(((IStdDriveDeviceInfoClass)DeviceInfo).AdcConfigSignature, ADCConfigSignature.Text);

            if (!result.IsSuccess())
            {
                var errMsg = new ErrorMessage(result, MessageInputButtonData.GetOk());
                BasicMessageHelper.ShowMessageBox(errMsg);
            }
            
            IsEnabled = true;
        }

        private void userTextTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                WriteUserText();
            }
        }
        
        /// <summary>
        /// Same pattern as WriteADC, but it writes the user text of the owner's DPI extensions.
        /// </summary>
        private async void WriteUserText()
        {
            IsEnabled = false;

            Result result = await DataExtensions.WriteAsync(DeviceInfo.Owner.DpiExtensions.UserText, userTextTextBox.Text);

            if (!result.IsSuccess())
            {
                var errMsg = new ErrorMessage(result, MessageInputButtonData.GetOk());
                BasicMessageHelper.ShowMessageBox(errMsg);
            }
            
            IsEnabled = true;
        }

        private async void ResetToDefaults(object sender, RoutedEventArgs e)
        {
           // Writes true to the reset item; the returned result is not inspected here. Refreshed
           // values arrive later through the updater.
           await DeviceInfo.ResetToDefaults.WriteAsync(true);
           UpdateLastUpdated();
        }

        private void pauseResumeUpdatesButton_Click(object sender, RoutedEventArgs e)
        {
            // A null handle means updates are running, so this click starts a pause on the node's
            // connection and the button offers Resume. Otherwise the handle is disposed and
            // cleared, which brings back the null check's first state.
            if (m_pausedUpdates.IsNull())
            {
                pauseResumeUpdatesButton.Content = "Resume";
                m_pausedUpdates = TrendManager.GetTrendPause(((IDataManager)m_dsiNode).Connection);
            }
            else
            {
                pauseResumeUpdatesButton.Content = "Pause";
                m_pausedUpdates.Dispose();
                m_pausedUpdates = null;
            }
        }

        private async void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            // Captured on the UI thread, so the background task does not touch the `DeviceInfo`
            // property.
            var dpiExtensions = DeviceInfo.Owner.DpiExtensions;
            // The read runs on a thread-pool thread to keep the UI responsive. `AsResult` turns
            // the task's outcome into a Result that is checked below.
            var result = await System.Threading.Tasks.Task.Run(() =>
            {
                using (var token = new TaskToken())
                {
                    // Reads all configuration record types through the upload port for this
                    // device's data GUID. The token is disposed once the read returns.
                    dpiExtensions.DeviceInfo.UploadPort.Read(token, dpiExtensions.DataGuid, RecordTypes.AllConfig);
                }
            }).AsResult(false);

            if (!result.IsSuccess())
            {
                var errMsg = new ErrorMessage(result, MessageInputButtonData.GetOk());
                BasicMessageHelper.ShowMessageBox(errMsg);
            }
        }

        private async void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            var token = new TaskToken();

            var dpiExtensions = DeviceInfo.Owner.DpiExtensions;
            // Mirrors the upload, but writes through the download port for the same data GUID.
            var result = await System.Threading.Tasks.Task.Run(() => dpiExtensions.DeviceInfo.DownloadPort.Write(token, dpiExtensions.DataGuid)).AsResult(false);

            if (!result.IsSuccess())
            {
                ErrorMessage errMsg = new ErrorMessage(result, MessageInputButtonData.GetOk());
                BasicMessageHelper.ShowMessageBox(errMsg);
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            var fileExporter = new IuuxExport();
            // Builds the filter string with "iuux" as the first segment and the exporter's
            // description as the second.
            dlg.Filter = string.Format("iuux|{0}", fileExporter.FileExtensionDescription);
            dlg.DefaultExt = "iuux";
            //Show the Dialog
            if (dlg.ShowDialog() == true)
            {
                //Export the selected node
                Result result = fileExporter.Export(m_dsiNode.PrimaryModule, FileCompatibility.Node, dlg.FileName);
                
                //Check for errors in exporting
                if (!result.IsSuccess())
                {
                    var errMsg = new ErrorMessage(result);
                    BasicMessageHelper.ShowMessageBox(errMsg);
                }
            }
        }

        private void Import_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = FileImportExport.ImportFileFilter;
            dlg.CheckFileExists = true;
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == true)
            {
                // The callback passed to the import does nothing with its argument.
                Response<INode> response = FileImportExport.ImportNode(dlg.FileName, n => { });
                if (!response.Result.IsSuccess())
                {
                    var errMsg = new ErrorMessage(response.Result);
                    BasicMessageHelper.ShowMessageBox(errMsg);
                    // Returns before the push because a failed import leaves no node data to push.
                    return;
                }

                try
                {
                    // Only volatile (utilization) records are pushed into the connected node; exceptions from
                    // the push are turned into a result and shown.
                    response.Data.PushToNode(m_dsiNode, RecordTypes.VolatileData);
                }
                catch (Exception exc)
                {
                    var errMsg = new ErrorMessage(exc.GetAsResult());
                    BasicMessageHelper.ShowMessageBox(errMsg);
                }
            }
        }

        /// <summary>
        /// Row type bound by the definition-data list; each instance pairs a display label with its
        /// formatted value.
        /// </summary>
        private class DefinitionData
        {
            public String Label { get; set; }
            public String Value { get; set; }
        }
    }
}
