/*
 * Shows and manages the faults of a node's primary module. The constructor reads the fault object
 * once and displays its support flag and fault buffer size. Each command button writes true to one
 * parameter: clear the queue, clear the faults, or power cycle. It then awaits a refresh, so the
 * grid reflects the state after the write. A refresh reads the fault instances one at a time and
 * rebinds the grid.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    ///    Interaction logic for DsiFaultTest.xaml
    /// </summary>
    public partial class DsiFaultTest : UserControl
    {
        private IDsiNode m_dsiNode;
        private IDsiFaultsClass m_faults;

        public DsiFaultTest()
        {
            InitializeComponent();
        }

        public DsiFaultTest(IDsiNode dsiNode) : this()
        {
            m_dsiNode = dsiNode;

            // Get the faults
            m_faults = m_dsiNode.PrimaryModule.Faults;
            this.IsSupported.Text = m_faults.IsSupported.ToString();
            this.SizeOfBuffer.Text = m_faults.DefinitionData.SizeOfFaultBuffer.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        private async void ClearFaultQueue(object sender, RoutedEventArgs e)
        {
            // The handler is async void because it is an event handler, and the refresh starts
            // only after the write completes.
            await m_faults.ClearFaultQueue.WriteAsync(true);
            await this.RefreshData();
        }

        private async void ClearFaults(object sender, RoutedEventArgs e)
        {
            await m_faults.ClearFaults.WriteAsync(true);
            await this.RefreshData();
        }

        private async void ResetDevice(object sender, RoutedEventArgs e)
        {
            await m_faults.DeviceInfo.PowerCycle.WriteAsync(true);
            await this.RefreshData();
        }

        private void RefreshData(object sender, RoutedEventArgs e)
        {
            // The refresh is started and not awaited, so the click handler returns at once.
            Task x = this.RefreshData();
        }

        private async Task RefreshData()
        {
            List<FaultDataContext> faultData = new List<FaultDataContext>();

            foreach (KeyValuePair<ushort, IDsiFault> item in m_faults.Faults)
            {
                // Each read is awaited before the next starts, so fault instances are read in
                // order and not in parallel.
                var data = await DataExtensions.ReadAsync(item.Value);
                if (!data.Result.IsSuccess())
                {
                    LORLEVEX.Utilities.WPF.BasicMessageHelper.ShowMessageBox(new ErrorMessage(data.Result, MessageInputButtonData.GetOk()));
                    // A failed read shows its own message box, leaves that instance out of the
                    // grid and moves on to the rest.
                    continue;
                }

                // The fault code is cast to int for display.
                faultData.Add(new FaultDataContext() { Instance = item.Key, FaultText = data.Data.Value.FaultText, FaultCode = (int)data.Data.Value.Code });
            }

            this.FaultData.ItemsSource = faultData;
            this.LastUpdated.Text = DateTime.Now.ToString();
        }

        private class FaultDataContext
        {
            public int Instance { get; set; }
            public int FaultCode { get; set; }
            public string FaultText { get; set; }
        }
    }
}
