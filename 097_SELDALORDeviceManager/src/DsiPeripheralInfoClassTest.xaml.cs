/*
 * Shows the category and driver code of the peripheral info object on a chosen port of a DSI node.
 * Each time the control becomes visible, the node's port keys fill the Ports list. Picking a port
 * looks up that port's data, switches between the not-supported panel and the data panel, and then
 * fills the text fields. Only the node-taking constructor attaches the visibility handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;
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
    /// Interaction logic for DsiPeripheralInfoClassTest.xaml
    /// </summary>
    public partial class DsiPeripheralInfoClassTest : UserControl
    {
        private IDsiNode m_dsiNode;
        private IDsiPeriphInfoClass m_module;
        public DsiPeripheralInfoClassTest()
        {
            InitializeComponent();
        }


        public DsiPeripheralInfoClassTest(IDsiNode dsiNode):this()
        {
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
            {
                return;
            }
            // Parses the selected key back into a byte with the current culture so it can index
            // Ports. It then asks that port's data for an IDsiPeriphInfoClass, and the out value
            // replaces m_module.
            m_dsiNode.Ports[Byte.Parse(Ports.SelectedItem.ToString(), System.Globalization.CultureInfo.CurrentCulture)].Data.TryGetValue<IDsiPeriphInfoClass>(out m_module);

            if (m_module.IsNull())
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
            if (m_module.IsNull())
            {
                return;
            }
            CategoryText.Text = m_module.Category;
            DriverCodeText.Text = m_module.DriverCode.ToString(); 
            // Stamps the local time of this refresh, formatted for the current culture.
            LastUpdated.Text = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

    }
}
