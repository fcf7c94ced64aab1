/*
 * Shows and edits the router settings of a chosen port on a DSI node: the address source, the
 * single-byte address, and the IPv4 address, subnet mask and gateway, each as a configured and an
 * actual value. When the control becomes visible, the node's port keys are loaded into Ports.
 * Choosing a port fetches its router, toggles the not-supported and data panels, and starts a
 * background read. The read builds a list of the supported values and a matching list of field
 * setters, reads the values together, and fills the fields in order or shows an error. Commit
 * writes the edited fields concurrently, then clears and rereads everything.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Threading.Tasks;
using LORLEVEX.Utilities.Logging;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.DSI.PeriphInfo;
using LORLEVEX.Model.DSI.Node;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DsiRouterTest.xaml
    /// </summary>
    public partial class DsiRouterTest : UserControl
    {
        private IDsiNode m_dsiNode;
        /// <summary>
        /// Set on each port selection. Null means the port has no router, and every refresh is then
        /// skipped.
        /// </summary>
        private IDsiRouterClass m_router;
        public DsiRouterTest()
        {
            InitializeComponent();
        }


        public DsiRouterTest(IDsiNode dsiNode):this()
        {
            // Offers every AddressSource enum value as a choice. This happens only in this
            // constructor, so the parameterless one leaves the combo box empty.
            AddressSourceConfig.ItemsSource =Enum.GetValues(typeof(AddressSource));
            m_dsiNode = dsiNode;
            this.IsVisibleChanged += DpiRouterTest_IsVisibleChanged;
        }

        private void DpiRouterTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                Ports.ItemsSource = m_dsiNode.Ports.Keys;
            }
        }
       private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            if (Ports.SelectedItem == null)
                return;
            // The selected key is parsed back into a byte with the current culture to index Ports.
            // TryGetRouter's out value replaces m_router whether or not it is null.
            m_dsiNode.Ports[Byte.Parse(Ports.SelectedItem.ToString(), System.Globalization.CultureInfo.CurrentCulture)].TryGetRouter(out m_router);

            if (m_router.IsNull())
            {
                NotSupported.Visibility = System.Windows.Visibility.Visible;
                DataDisplay.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                NotSupported.Visibility = System.Windows.Visibility.Hidden;
                DataDisplay.Visibility = System.Windows.Visibility.Visible;
            }			
			RefreshData();
        }

        private void RefreshData()
        {
            if (m_router.IsNull())
            {
                return;
            }

            // An OfflineConnection is opened on its own ConnectionPath before any values are read.
            if(m_dsiNode.Connection != null && m_dsiNode.Connection is OfflineConnection )
                m_dsiNode.Connection.Open(m_dsiNode.Connection.ConnectionPath);
			
			// The returned task is not awaited, so LastUpdated records when the read started, not
			// when it finished.
			var tempTask = UpdateLiveData();
            LastUpdated.Text = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// setItems and readItems are parallel lists: the setter at index i receives
        /// readResults.Data[i]. Each block below adds a setter together with its matching value,
        /// which keeps the two lists in step. For example, a router without address source support
        /// but with IPv4 and no single-byte object gives six pairs, in the order IP, subnet and
        /// gateway config, then IP, subnet and gateway actual.
        /// </summary>
        private async  Task UpdateLiveData()
        {
            ClearValues();
            List<Action<Datum>> setItems = new List<Action<Datum>>();
            List<IChangingData> readItems = new List<IChangingData>();
            if (m_router.AddressSourceConfig.IsSupported)
            {
               
                // The config value is cast to Datum<AddressSource> so the enum value can be
                // selected in the combo box. The other fields use the datum's String text.
                setItems.Add((a) => { AddressSourceConfig.SelectedItem = ((Datum<AddressSource>)a).Value; });
                readItems.Add(m_router.AddressSourceConfig);
            }

            if (m_router.AddressSourceActual.IsSupported)
            {

                setItems.Add((a) => { AddressSourceActual.Text = a.String; });
                readItems.Add(m_router.AddressSourceActual);
            }

            // SingleByte and Ipv4 may be null. Their fields are only queued when the object
            // exists, so fields for a missing object stay cleared.
            IStdDriveSingleByte singleByte = m_router.SingleByte;
            if (singleByte.IsNotNull())
            {
                setItems.Add((a) => { ConfigByteAddress.Text = a.String; });
                readItems.Add(singleByte.SingleByteAddressConfig);
                setItems.Add((a) => { ActualByteAddress.Text = a.String; });
                readItems.Add(singleByte.SingleByteAddressActual);
            }

            IStdDriveIpv4 ipv4 = m_router.Ipv4;
            if (ipv4.IsNotNull())
            {
                setItems.Add((a) => { ConfigIPAddress.Text = a.String; });
                readItems.Add(ipv4.IPAddressConfig);
                setItems.Add((a) => { ConfigSubnetAddress.Text = a.String; });
                readItems.Add(ipv4.SubnetMaskConfig);
                setItems.Add((a) => { ConfigGatewayAddress.Text = a.String; });
                readItems.Add(ipv4.GatewayAddressConfig);
                setItems.Add((a) => { ActualIPAddress.Text = a.String; });
                readItems.Add(ipv4.IPAddressActual);
                setItems.Add((a) => { ActualSubnetAddress.Text = a.String; });
                readItems.Add(ipv4.SubnetMaskActual);
                setItems.Add((a) => { ActualGatewayAddress.Text = a.String; });
                readItems.Add(ipv4.GatewayAddressActual);
            }
            using (TaskToken token = new TaskToken())
            {
                var readResults = await LongTask.StartFunc((t) =>
                {
                    // ReadAllRetry reads all queued values as one call, with the token passed
                    // through.
                    return readItems.ReadAllRetry(t);
                }, token).AsResponse(true);

                if (readResults.Result.IsSuccess())
                {
                    for (int i = 0; i < setItems.Count; i++)
                    {
                        // The results are applied only when the whole read succeeds, so the fields
                        // are filled all at once or not at all.
                        setItems[i](readResults.Data[i]);
                    }
                }
                else
                {
                    ErrorMessage data = new ErrorMessage(readResults.Result, MessageInputButtonData.GetOk());
                    // A failed read is reported through the node's UserConfirmation rather than a
                    // message box.
                    m_dsiNode.UserConfirmation.RequestInput(data);
                }
            }
        }

        private void ClearValues()
        {
            AddressSourceActual.Text = string.Empty;
            // An index of -1 clears the combo box selection. CommitAddressSource treats that state
            // as nothing to write.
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

        private void ReloadData(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// All four writes are started before any of them is awaited, so they run concurrently.
        /// Each write shows its own error message. The fields are then cleared and reread so they
        /// reflect the device.
        /// </summary>
        private async void CommitData(object sender, RoutedEventArgs e)
        {
            List<Task> commitTasks = new List<Task>();
            commitTasks.Add(CommitAddressSource());
            commitTasks.Add(CommitNetworkNodeAddress());
            commitTasks.Add(CommitNetworkMaskAddress());
            commitTasks.Add(CommitGatewayAddress());

            await Task.WhenAll(commitTasks);
            ClearValues();
            RefreshData();
        }

        private async Task CommitAddressSource() 
        {
            // A write happens only when an address source is selected.
            if(AddressSourceConfig.SelectedIndex != -1)
            {
                var result = await DataExtensions.WriteAsync(m_router.AddressSourceConfig, (AddressSource)AddressSourceConfig.SelectedItem);
                 if(!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }
        }

        private async Task CommitNetworkNodeAddress() 
        {

            // DeviceNet and ControlNet take the single-byte address, and EtherNet/IP takes the IP address
            // text; other network types write nothing.
            if (m_router.Network == NetworkType.DeviceNet || m_router.Network == NetworkType.ControlNet)
            {
                // This write is not guarded by a blank-text check, unlike the subnet and gateway
                // writes. An empty text box is still written on these networks.
                var result = await DataExtensions.WriteAsync(m_router.SingleByte.SingleByteAddressConfig, ConfigByteAddress.Text);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
              
            }
            else if (m_router.Network == NetworkType.EthernetIP)
            {
                var result = await DataExtensions.WriteAsync(m_router.Ipv4.IPAddressConfig, ConfigIPAddress.Text);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }

        }
        
        
        private async Task CommitNetworkMaskAddress() 
        {
            // The write is skipped when the text is blank or only whitespace, or when the network
            // is not EtherNet/IP.
            if (ConfigSubnetAddress.Text.Trim() != string.Empty  && m_router.Network == NetworkType.EthernetIP)
            {
                var result = await DataExtensions.WriteAsync(m_router.Ipv4.SubnetMaskConfig, ConfigSubnetAddress.Text);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }


        }
        
        
        private async Task CommitGatewayAddress() 
        {
            // This uses the same guard as the subnet mask: the text must be non-blank and the
            // network must be EtherNet/IP.
            if (ConfigGatewayAddress.Text.Trim() != string.Empty && m_router.Network == NetworkType.EthernetIP)
            {
                var result = await DataExtensions.WriteAsync(m_router.Ipv4.GatewayAddressConfig, ConfigGatewayAddress.Text);
                if (!result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                }
            }
        }

    }
}
