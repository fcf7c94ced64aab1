using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System.Threading.Tasks;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiRouterTest.xaml
    /// </summary>
    public partial class DpiRouterTest : UserControl
    {
        /// <summary>
        /// DPI Node
        /// </summary>
        private IDpiNode m_dpiNode;
        /// <summary>
        /// DPI Router Module
        /// </summary>
        private IDpiRouterClass m_router;

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiRouterTest" /> class.
        /// </summary>
        public DpiRouterTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiRouterTest"/> class.
        /// </summary>
        /// <param name="dpiNode">The DPI Node</param>
        public DpiRouterTest(IDpiNode dpiNode)
            : this()
        {
            // The address source combo lists every AddressSource value, and CommitAddressSource
            // casts the selection back to that enum.
            AddressSourceConfig.ItemsSource = Enum.GetValues(typeof(AddressSource));
            m_dpiNode = dpiNode;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(DpiRouterTest_IsVisibleChanged);
        }

        /// <summary>
        /// Handles the IsVisibleChanged event of the DpiRouterTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private void DpiRouterTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                // The port list is taken again each time the page becomes visible, so ports
                // present at that moment are offered.
                Ports.ItemsSource = m_dpiNode.Ports.Keys;
            }
        }

        /// <summary>
        /// Handles the Click event of the ReloadData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ReloadData(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        private void RefreshData()
        {
            // No router is selected yet, or the chosen port has none; nothing is read and the
            // displayed values stay as they were.
            if (m_router.IsNull())
            {
                return;
            }

            // An offline connection is reopened on its own path before reading, so both the
            // definition and live reads go to the device.
            if (m_dpiNode.Connection != null && m_dpiNode.Connection is OfflineConnection)
            {
                m_dpiNode.Connection.Open(m_dpiNode.Connection.ConnectionPath);
            }

            UpdateDefinitionData();
            // The live read is started but not awaited, so LastUpdated is stamped before the live
            // values arrive and Definition Data is shown first.
            var updateLive = UpdateLiveData();
            LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Updates the live data.
        /// </summary>
        private async Task UpdateLiveData()
        {
            // Fields are blanked first so values from an earlier port or read do not remain when
            // an item is unsupported or the read fails.
            ClearLiveValues();

            List<Action<Datum>> setItems = new List<Action<Datum>>();
            List<IChangingData> readItems = new List<IChangingData>();

            setItems.Add(a => { NetworkStatus.Text = a.String; });
            readItems.Add(m_router.NetworkStatus);

            if (m_router.AddressSourceConfig.IsSupported)
            {
                // The address source config item is typed, so its value goes straight into the
                // combo, whose items are the AddressSource enum values set in the constructor.
                setItems.Add(a => { AddressSourceConfig.SelectedItem = ((Datum<AddressSource>)a).Value; });
                readItems.Add(m_router.AddressSourceConfig);
            }

            if (m_router.AddressSourceActual.IsSupported)
            {
                setItems.Add(a => { AddressSourceActual.Text = a.String; });
                readItems.Add(m_router.AddressSourceActual);
            }

            var singleByte = m_router.SingleByte;
            // Single byte and IPv4 groups are optional on a router; their fields are only read
            // when the group exists, and otherwise stay blank from ClearLiveValues.
            if (singleByte.IsNotNull())
            {
                setItems.Add(a => { ConfigByteAddress.Text = a.String; });
                readItems.Add(singleByte.SingleByteAddressConfig);

                setItems.Add(a => { ActualByteAddress.Text = a.String; });
                readItems.Add(singleByte.SingleByteAddressActual);
            }

            var ip = m_router.Ipv4;
            if (ip.IsNotNull())
            {
                setItems.Add(a => { ConfigIPAddress.Text = a.String; });
                readItems.Add(ip.IPAddressConfig);

                setItems.Add(a => { ConfigSubnetAddress.Text = a.String; });
                readItems.Add(ip.SubnetMaskConfig);

                setItems.Add(a => { ConfigGatewayAddress.Text = a.String; });
                readItems.Add(ip.GatewayAddressConfig);

                setItems.Add(a => { ActualIPAddress.Text = a.String; });
                readItems.Add(ip.IPAddressActual);

                setItems.Add(a => { ActualSubnetAddress.Text = a.String; });
                readItems.Add(ip.SubnetMaskActual);

                setItems.Add(a => { ActualGatewayAddress.Text = a.String; });
                readItems.Add(ip.GatewayAddressActual);
            }

            using (TaskToken token = new TaskToken())
            {
                // All reads run as one batch with retry off the UI thread; either every field is
                // filled or none is, and a failure is reported once through the node's user
                // confirmation.
                var response = await LongTask.StartFunc(t => readItems.ReadAllRetry(t), token).AsResponse(true);
                if (response.Result.IsSuccess())
                {
                    for (int i = 0; i < setItems.Count; i++)
                    {
                        // setItems and readItems were filled in lockstep, so response.Data[i]
                        // belongs to setItems[i]. Any new entry must be added to both lists
                        // together or every later field receives another item's value.
                        setItems[i](response.Data[i]);
                    }
                }
                else
                {
                    var errorMessage = new ErrorMessage(response.Result, MessageInputButtonData.GetOk());
                    m_dpiNode.UserConfirmation.RequestInput(errorMessage);
                }
            }
        }

        /// <summary>
        /// Clears the live values.
        /// </summary>
        private void ClearLiveValues()
        {
            NetworkStatus.Text = string.Empty;
            AddressSourceActual.Text = string.Empty;
            // SelectedIndex -1 means no source is chosen, which CommitAddressSource treats as
            // nothing to write.
            AddressSourceConfig.SelectedIndex = -1;
            ActualByteAddress.Text = string.Empty;
            ConfigByteAddress.Text = string.Empty;
            ActualGatewayAddress.Text = string.Empty;
            ActualIPAddress.Text = string.Empty;
            ActualSubnetAddress.Text = string.Empty;
            ConfigGatewayAddress.Text = string.Empty;
            ConfigIPAddress.Text = string.Empty;
            ConfigSubnetAddress.Text = string.Empty;
        }

        /// <summary>
        /// Updates the definition data.
        /// </summary>
        private void UpdateDefinitionData()
        {
            NumberOfInstances.Text = m_router.DefinitionData.NumberOfInstances.ToString(CultureInfo.CurrentCulture);
            NetworkText.Text = m_router.DefinitionData.NetworkText.ToString();
            SizeOfNetworkNodeAddress.Text = m_router.DefinitionData.SizeOfNetworkNodeAddress.ToString(CultureInfo.CurrentCulture);
            // Min and max addresses may be absent; the text is then left as it was instead of
            // showing an empty value.
            if (m_router.DefinitionData.MinAddress.IsNotNull())
            {
                MinAddress.Text = m_router.DefinitionData.MinAddress.ToString();
            }

            if (m_router.DefinitionData.MaxAddress.IsNotNull())
            {
                MaxAddress.Text = m_router.DefinitionData.MaxAddress.ToString();
            }

            NetworkDescriptor.Text = m_router.DefinitionData.NetworkDescriptor.ToString();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the PortSelect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The port keys are parsed as a short and then narrowed to byte, so the combo text
            // must be a number in 0-255 for the lookup to hit the intended port. TryGetRouter
            // writes into m_router as an out argument, so the previous port's router is replaced or
            // cleared here.
            m_dpiNode.Ports[(byte)short.Parse(Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)].DefaultModule.TryGetRouter(out m_router);

            if (m_router.IsNull())
            {
                NotSupported.Visibility = Visibility.Visible;
                DataDisplay.Visibility = Visibility.Collapsed;
            }
            else
            {
                NotSupported.Visibility = Visibility.Collapsed;
                DataDisplay.Visibility = Visibility.Visible;
            }
                // Runs on both branches; for a port without a router RefreshData returns at once.
                RefreshData();
        }

        /// <summary>
        /// Handles the Click event of the ClearValues control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ClearValues(object sender, RoutedEventArgs e)
        {
            ClearLiveValues();
        }

        /// <summary>
        /// Handles the Click event of the CommitData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private async void CommitData(object sender, RoutedEventArgs e)
        {
            List<Task> tasks = new List<Task>();
            tasks.Add(CommitAddressSource());
            tasks.Add(CommitNetworkNodeAddress());
            tasks.Add(CommitNetworkMaskAddress());
            tasks.Add(CommitGatewayAddress());
            // The four writes run at the same time and each reports its own failure, so one
            // failing write does not stop the others. The reload only starts after all have
            // finished.
            await Task.WhenAll(tasks);
            ClearLiveValues();
            RefreshData();
        }

        /// <summary>
        /// Commits the data for the address source entry if changed.
        /// </summary>
        /// <returns></returns>
        private async Task CommitAddressSource()
        {
            if (AddressSourceConfig.SelectedIndex != -1)
            {
                Result result = await DataExtensions.WriteAsync(m_router.AddressSourceConfig, (AddressSource)AddressSourceConfig.SelectedItem);
                if (!result.IsSuccess())
                {
                    new ErrorMessage(result, MessageInputButtonData.GetOk()).ShowMessageBox();
                }
            }
        }

        /// <summary>
        /// Commits the data for the Network Node Address entry if changed.
        /// </summary>
        /// <returns></returns>
        private async Task CommitNetworkNodeAddress()
        {
            Result result;
            // The node address goes to the single byte item on DeviceNet and ControlNet and to the IPv4
            // address on Ethernet; on any other network type nothing is written.
            if (m_router.Network == NetworkType.DeviceNet || m_router.Network == NetworkType.ControlNet)
            {
                result = await DataExtensions.WriteAsync(m_router.SingleByte.SingleByteAddressConfig, ConfigByteAddress.Text);
                if (!result.IsSuccess())
                {
                    new ErrorMessage(result, MessageInputButtonData.GetOk()).ShowMessageBox();
                }
            }
            else if (m_router.Network == NetworkType.EthernetIP)
            {
                result = await DataExtensions.WriteAsync(m_router.Ipv4.IPAddressConfig, ConfigIPAddress.Text);
                if (!result.IsSuccess())
                {
                    new ErrorMessage(result, MessageInputButtonData.GetOk()).ShowMessageBox();
                }
            }
        }

        /// <summary>
        /// Commits the data for the network mask address entry if changed.
        /// </summary>
        /// <returns></returns>
        private async Task CommitNetworkMaskAddress()
        {
            // A blank subnet box is skipped rather than written, so clearing the field leaves the
            // device value unchanged.
            if (ConfigSubnetAddress.Text.Trim() != string.Empty && m_router.Network == NetworkType.EthernetIP)
            {
                Result result = await DataExtensions.WriteAsync(m_router.Ipv4.SubnetMaskConfig, ConfigSubnetAddress.Text);
                if (!result.IsSuccess())
                {
                    new ErrorMessage(result, MessageInputButtonData.GetOk()).ShowMessageBox();
                }
            }
        }

        /// <summary>
        /// Commits the data for the Gateway Address entry if changed.
        /// </summary>
        /// <returns></returns>
        private async Task CommitGatewayAddress()
        {
            // As with the subnet, a blank gateway box is skipped.
            if (ConfigGatewayAddress.Text.Trim() != string.Empty && m_router.Network == NetworkType.EthernetIP)
            {
                Result result = await DataExtensions.WriteAsync(m_router.Ipv4.GatewayAddressConfig, ConfigGatewayAddress.Text);
                if (!result.IsSuccess())
                {
                    new ErrorMessage(result, MessageInputButtonData.GetOk()).ShowMessageBox();
                }
            }
        }

        /// <summary>
        /// Reads the router settings of the selected port from the device, then shows them.
        /// </summary>
        private void Upload(object sender, RoutedEventArgs e)
        {
            try
            {
                using (TaskToken token = new TaskToken())
                {
                    m_router.DeviceInfo.UploadPort.Read(token, m_router.DataGuid, RecordTypes.AllConfig);
                }
                ReloadData(sender, e);
            }
            catch (Exception ex)
            {
                new ErrorMessage(ex.GetAsResult()).ShowMessageBox();
            }
        }

        /// <summary>
        /// Writes the router settings of the selected port to the device.
        /// </summary>
        private void Download(object sender, RoutedEventArgs e)
        {
            try
            {
                using (TaskToken token = new TaskToken())
                {
                    m_router.DeviceInfo.DownloadPort.Write(token, m_router.DataGuid);
                }
            }
            catch (Exception ex)
            {
                new ErrorMessage(ex.GetAsResult()).ShowMessageBox();
            }
        }

        private void CopyData(object sender, RoutedEventArgs e)
        {
            //IUXML is the defined XML schema for the device.
            //It defines valid elements that can be stored or changed.
            //It references the address to the element to read or change.

            //Exposes functions to read, change and weite the Serial/XML into actual elements
            IBaseIuxmlAdapter iuxmlAdapters = IuxmlAdapters.IucxModuleDataLiveAdapters[m_router.DataGuid];

            //Read the most recent cache for all elements
            RecordInfo baseRecord = ((IModuleNode)m_router.Owner).CompareCacheAdapters[m_router.DataGuid].GetData(RecordTypes.AllConfig, GetLiveDataOptions.None);

            //Serialize the elements and their values into an XML string, and save that string in the memory buffer
            StringBuilder buffer = new StringBuilder();
            XmlWriter xmlSerializedData = XmlWriter.Create(buffer);
            xmlSerializedData.WriteStartDocument();
            // The adapter output is wrapped in an "info" element, which PasteData looks for with
            // ReadToDescendant.
            xmlSerializedData.WriteStartElement("info");
            iuxmlAdapters.SaveData(baseRecord, xmlSerializedData);
            xmlSerializedData.WriteEndElement();
            xmlSerializedData.WriteEndDocument();
            // The writer must be flushed before the builder is read, or the clipboard text may be
            // incomplete.
            xmlSerializedData.Flush();

            //Save the buffer in the memory Windows clipboard for pasting
            Clipboard.SetText(buffer.ToString());

            xmlSerializedData.Dispose();
        }

        private void PasteData(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.ContainsText())
            {
                MessageBox.Show("no text on clipboard");
                return;
            }

            //A text buffer to hold the serialized data
            StringBuilder buffer = new StringBuilder(Clipboard.GetText());
            StringBuilderStream stream = new StringBuilderStream(buffer);
            // The stream is rewound so the reader starts at the first character of the clipboard
            // text.
            stream.Position = 0;

            //Create an instance of an XML read from the text loaded from the Windows memory clipboard
            XmlReader xmlSerializedData = XmlReader.Create(stream);

            //Exposes functions to read, change and weite the Serial/XML into actual elements
            IBaseIuxmlAdapter iuxmlAdapters = (IBaseIuxmlAdapter)(IuxmlAdapters.IucxModuleDataLiveAdapters[m_router.DataGuid]);

            try
            {
                //Move the XML document position to the element for parsing
                xmlSerializedData.ReadToDescendant("info");

                //Un-serialize the elements and their values into a structured set of elements based on IUXML configuation
                RecordInfo recordInfo = iuxmlAdapters.LoadData(new XmlReaderEx(xmlSerializedData));
                // The loaded record is marked as configuration data before it is handed to the cache.
                recordInfo.RecordType = RecordTypes.AllConfig;

                //Create a new instance to hold a collection of changed values for later writing
                using (UpdatedDataSet updatedData = new UpdatedDataSet(m_router.Node))
                {
                    //Find the live cache
                    var cacheAdapter = ((IModuleNode)m_router.Owner).CompareCacheAdapters[m_router.DataGuid];

                    //Inject the live values into the cache for comparison
                    cacheAdapter.SetData(recordInfo, default(SetLiveDataOptions), DateTime.UtcNow, updatedData);
                }
            }
            catch (Exception ex)
            {
                // Malformed XML or values the adapter rejects land here and are shown to the user
                // rather than thrown.
                ErrorMessage dialog = new ErrorMessage(ex.GetAsResult());
                dialog.ShowMessageBox();
            }
        }
    }
}
