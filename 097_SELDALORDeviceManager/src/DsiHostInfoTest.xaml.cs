/*
 * Shows host information for a port that the user picks from the node's ports. Becoming visible
 * fills the port list. Picking a port asks that port's data for an IDsiHostInfoClass and chooses
 * the not-supported panel or the data panel by whether one came back. RefreshData then copies the
 * catalog fields and flags into text boxes and builds one grid row per peripheral entry. Nothing
 * reloads this data except a new port selection.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    ///    Interaction logic for DsiHostInfoTest.xaml
    /// </summary>
    public partial class DsiHostInfoTest : UserControl
    {
        private IDsiNode m_dsiNode;
        private IDsiHostInfoClass m_moduleData;

        public DsiHostInfoTest()
        {
            InitializeComponent();
        }

        public DsiHostInfoTest(IDsiNode dsiNode) : this()
        {
            m_dsiNode = dsiNode;
            this.IsVisibleChanged += this.DsiHostInfoTest_IsVisibleChanged;
        }

        private void DsiHostInfoTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                this.Ports.ItemsSource = m_dsiNode.Ports.Keys;
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // TryGetValue writes m_moduleData through its out argument, and the check below relies
            // on it being null when the port has no host info.
            m_dsiNode.Ports[byte.Parse(this.Ports.SelectedItem.ToString(), System.Globalization.CultureInfo.CurrentCulture)].Data.TryGetValue(out m_moduleData);

            if(m_moduleData.IsNull())
            {
                this.NotSupported.Visibility = Visibility.Visible;
                this.DataDisplay.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.NotSupported.Visibility = Visibility.Collapsed;
                this.DataDisplay.Visibility = Visibility.Visible;  
            }
            
            // On an unsupported port RefreshData returns early, so the old values stay in the
            // fields, hidden behind the not-supported panel.
            RefreshData();
        }

        private void RefreshData()
        {
            if (m_moduleData.IsNull())
            {
                return;
            }

            this.AppCatalogImage.Source = m_moduleData.AppCatalogData.Icon.GetImageSource();
            this.AppCatalogIsMultiDrive.Text = m_moduleData.AppCatalogData.IsMultidrive.ToString();
            this.AppCatalogName.Text = m_moduleData.AppCatalogData.Name;
            this.IsPowerflex520Single.Text = m_moduleData.IsPf520_Single.ToString();
            this.PrimaryPort.Text = m_moduleData.PrimaryPort.ToDecString();
            this.IsOrderedPorts.Text = m_moduleData.IsOrderedPorts.ToString();

            List<PeripheralInfoContext> periphInfoContextList = new List<PeripheralInfoContext>();
            // One row per peripheral entry, keyed by byte.
            foreach (KeyValuePair<byte, PeripheralCatalogItemData> item in m_moduleData.PeripheralInfo)
            {
                // Driver codes are joined with commas, so codes 1, 2 and 5 become "1,2,5".
                periphInfoContextList.Add(new PeripheralInfoContext() { DriverCodes = string.Join(",", item.Value.DriverCodes), LoadRatio = item.Value.LoadRatio, Port = item.Value.Port });
            }
            this.PeripheralInfo.ItemsSource = periphInfoContextList;
        }

        /// <summary>
        /// Row type for the peripheral grid.
        /// </summary>
        private class PeripheralInfoContext
        {
            public byte Port { get; set; }
            public uint LoadRatio { get; set; }
            public string DriverCodes { get; set; }
        }
    }
}
