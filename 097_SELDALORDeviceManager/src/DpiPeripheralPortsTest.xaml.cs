using System.Collections.Generic;
using System.Windows;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Development page: the active logic, port and write masks of the primary module's peripheral
    /// ports class, and the allocation and access level of each peripheral port item.
    /// </summary>
    public partial class DpiPeripheralPortsTest
    {
        public DpiPeripheralPortsTest()
        {
            InitializeComponent();
        }

        public DpiPeripheralPortsTest(IDpiNode dpiNode)
            : this()
        {
            m_peripheralPorts = dpiNode.PrimaryModule.PeripheralPorts;
        }

        /// <summary>
        /// Reads the three masks and every item's values, then shows them; on failure the message
        /// is shown and the labels keep their old values.
        /// </summary>
        private async void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            var toRead = new List<IChangingData>
            {
                m_peripheralPorts.LogicMaskActive, m_peripheralPorts.PortMaskActive, m_peripheralPorts.WriteMaskActive
            };
            foreach (var item in m_peripheralPorts.PeripheralPorts.Values)
            {
                toRead.Add(item.PortAllocation);
                toRead.Add(item.AccessLevel);
            }
            var result = await LongTask.AsResult(System.Threading.Tasks.Task.Run(() => toRead.ReadAllRetry(new TaskToken())), true);
            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result));
                return;
            }
            LogicMask.Content = "Logic Mask Active: " + m_peripheralPorts.LogicMaskActive.Data.Value;
            PortMask.Content = "Port Mask Active: " + m_peripheralPorts.PortMaskActive.Data.Value;
            WriteMask.Content = "Write Mask Active: " + m_peripheralPorts.WriteMaskActive.Data.Value;
            PortItems.Items.Clear();
            foreach (var item in m_peripheralPorts.PeripheralPorts.Values)
            {
                PortItems.Items.Add(new NamedData { Name = "Port " + item.PortInstance + " Allocation", Data = item.PortAllocation.Data.Value });
                PortItems.Items.Add(new NamedData { Name = "Port " + item.PortInstance + " Access Level", Data = item.AccessLevel.Data.Value });
            }
        }

        private readonly IDpiPeripheralPortsClass m_peripheralPorts;
    }
}
