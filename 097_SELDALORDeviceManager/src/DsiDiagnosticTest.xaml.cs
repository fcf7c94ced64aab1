/*
 * Shows the diagnostic items of one port of a node in a grid and keeps that grid current. When the
 * control becomes visible, the port list is filled from the node's port keys. Picking a port looks
 * up that port's diagnostics and shows either the not-supported panel or the data panel. For a
 * supported port it starts a poller whose Update event rebuilds the grid every five seconds.
 * m_diagnostic is shared by PortSelect, SetupUpdater and RefreshData, so it must be set before the
 * poller is built and before any refresh runs.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    ///    Interaction logic for DsiDiagnosticTest.xaml
    /// </summary>
    public partial class DsiDiagnosticTest : UserControl
    {
        private IDsiNode m_dsiNode;
        private IDsiDiagnosticsClass m_diagnostic;
        private MultiUpdater m_updater;

        public DsiDiagnosticTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor attaches the visibility and column handlers, so the parameterless
        /// one never fills the port list.
        /// </summary>
        public DsiDiagnosticTest(IDsiNode DsiNode) : this()
        {
            m_dsiNode = DsiNode;
            this.IsVisibleChanged += this.DsiDiagnosticTest_IsVisibleChanged;
            this.DiagnosticItems.AutoGeneratingColumn += DiagnosticItems_AutoGeneratingColumn;
        }

        private void DiagnosticItems_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // The Data column is dropped so the raw parameter object is not shown, though each row
            // still carries it.
            if (e.PropertyName == "Data")
            {
                e.Cancel = true;
            }
        }

        private void DsiDiagnosticTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                // The port list is reassigned each time the control becomes visible.
                this.Ports.ItemsSource = m_dsiNode.Ports.Keys;
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The previous port's poller is unhooked and closed first, so an old port cannot keep
            // refreshing the grid after a new one is chosen.
            if (m_updater.IsNotNull())
            {
                m_updater.Update -= this.Updater_Update;
                m_updater.Close();
            }

            // The selected key is turned back into a byte through its text, for example key 3
            // gives "3" and then 3.
            m_diagnostic = m_dsiNode.Ports[byte.Parse(this.Ports.SelectedItem.ToString(), System.Globalization.CultureInfo.CurrentCulture)].Diagnostics;

            if (!m_diagnostic.IsSupported)
            {
                this.NotSupported.Visibility = Visibility.Visible;
                this.DataDisplay.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.NotSupported.Visibility = Visibility.Collapsed;
                this.DataDisplay.Visibility = Visibility.Visible;
                this.SetupUpdater();
            }

            // This runs for both branches, and RefreshData only returns early when no diagnostics
            // object was found.
            this.RefreshData();
        }

        private void SetupUpdater()
        {
            m_updater = new MultiUpdater(m_dsiNode);
            m_updater.Update += this.Updater_Update;
            m_updater.UpdateInterval = TimeSpan.FromSeconds(5);
            // The poller watches the AnyInstanceData of every diagnostic item, so each of them
            // takes part in the update.
            m_updater.Items.AddRange(m_diagnostic.Items.Values.Select(x => x.AnyInstanceData));
        }

        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            this.RefreshData();
        }

        private void RefreshData()
        {
            if (m_diagnostic.IsNull())
            {
                return;
            }

            // A new list is built and bound on every refresh instead of editing the old rows.
            this.DiagnosticItems.ItemsSource = this.CreateDataContext();
            this.LastUpdated.Text = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        private IEnumerable CreateDataContext()
        {
            List<DiagnosticContext> diagContextList = new List<DiagnosticContext>();

            foreach (var item in m_diagnostic.Items)
            {
                DiagnosticContext diagContext = new DiagnosticContext();
                diagContext.ID = item.Key;
                // Value is taken from ToString of the scaled data, while the minimum and maximum
                // come from the String member of their data.
                diagContext.Value = item.Value.ScaledValue.Data.ToString();
                diagContext.Name = item.Value.Name.Data.Value;
                diagContext.Units = item.Value.Units.Data.Value;
                diagContext.Mimimum = item.Value.MinimumScaledData.Data.String;
                diagContext.Maximum = item.Value.MaximumScaledData.Data.String;
                diagContext.Data = item.Value;
                diagContextList.Add(diagContext);
            }

            return diagContextList;
        }

        private class DiagnosticContext
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public string Value { get; set; }
            public string Units { get; set; }
            public string Mimimum { get; set; }
            public string Maximum { get; set; }
            public IDsiParameterItem Data { get; set; }
        }
    }
}
