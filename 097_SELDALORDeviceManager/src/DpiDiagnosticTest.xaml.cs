/*
 * Shows the diagnostic items of one port of a DPI node in a data grid, and lets the user write a
 * value to one item or upload the item set. Showing the control lists the node's port numbers.
 * Choosing a port fetches that port's default-module diagnostics, switches between the
 * not-supported notice and the data display, and, when supported, starts a MultiUpdater that polls
 * the items and refreshes the grid every five seconds. m_diagnostic is set by the port choice and
 * read by the refresh, write and upload handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

using System.Globalization;

using LORLEVEX.OperationComponents.StdDrive;

using LORLEVEX.WpfViews;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Comm;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiDiagnosticTest.xaml
    /// </summary>
    public partial class DpiDiagnosticTest : UserControl
    {
        /// <summary>
        /// Node passed to the constructor; its Ports map supplies both the port list and each
        /// port's diagnostics.
        /// </summary>
        IDpiNode m_dpiNode;
        /// <summary>
        /// Diagnostics of the port chosen last; null until a port is chosen.
        /// </summary>
        IDpiDiagnosticsClass m_diagnostic;
        /// <summary>
        /// Poller for the current port; it is closed and replaced on every port change.
        /// </summary>
        MultiUpdater m_updater;
        
        /// <summary>
        /// Builds only the XAML; no node is set, so the handlers that use m_dpiNode need the other
        /// constructor.
        /// </summary>
        public DpiDiagnosticTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the XAML elements exist before handlers are attached to
        /// DiagnosticItems below.
        /// </summary>
        public DpiDiagnosticTest(IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
            IsVisibleChanged += DpiDiagnosticTest_IsVisibleChanged;
            DiagnosticItems.AutoGeneratingColumn += DiagnosticItems_AutoGeneratingColumn;
        }

        void DiagnosticItems_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyName == "Data")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The port list is rebound each time the control becomes visible, so it reflects the
        /// node's ports at that moment; hiding the control does nothing.
        /// </summary>
        void DpiDiagnosticTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            if (IsVisible)
            {
                Ports.ItemsSource = m_dpiNode.Ports.Keys;
            }
        }

        /// <summary>
        /// On the first selection m_updater is still null; later, the handler is detached before
        /// Close so the old port's poller cannot refresh the grid after the switch.
        /// </summary>
        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            if (m_updater.IsNotNull())
            {
                m_updater.Update -= Updater_Update;
                m_updater.Close();
            }

           
            // The selected item is one of the byte keys bound from Ports.Keys, so it can index
            // Ports directly.
            m_diagnostic = m_dpiNode.Ports[(byte)Ports.SelectedItem].DefaultModule.Diagnostics;
            // A missing diagnostics object and one that reports no support are handled the same
            // way.
            if (m_diagnostic.IsNull() || !m_diagnostic.IsSupported)
            {
                NotSupported.Visibility = System.Windows.Visibility.Visible;
                DataDisplay.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                NotSupported.Visibility = System.Windows.Visibility.Hidden; 
                DataDisplay.Visibility = System.Windows.Visibility.Visible;
                SetupUpdater();            
            }
            // Runs in both branches; when m_diagnostic is null RefreshData returns at once and
            // leaves the grid as it was.
            RefreshData();
        }

        /// <summary>
        /// Each diagnostic item is cast to IDpiBasicParameterItem so its AnyInstanceData can be
        /// added to the updater's polled items.
        /// </summary>
        private void SetupUpdater( )
        {
            m_updater = new MultiUpdater(m_dpiNode);
            m_updater.Update += Updater_Update;
            m_updater.UpdateInterval = TimeSpan.FromSeconds(5);
            m_updater.Items.AddRange(m_diagnostic.Items.Values.Select(x => (x as IDpiBasicParameterItem).AnyInstanceData));

        }

        /// <summary>
        /// Raised by the updater after each poll.
        /// </summary>
        void Updater_Update(object sender, UpdaterEventArgs e)
        {
            RefreshData();
        }

        private void RefreshData()
        {
           
            // Called before any port is chosen, or for a port without diagnostics, there is
            // nothing to bind.
            if(m_diagnostic.IsNull())
            {
                return;
            }
            DiagnosticItems.ItemsSource = CreateDataContext();
            LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
        }


        /// <summary>
        /// Row type for the grid; the columns are generated from these public properties, with Data
        /// dropped by the handler above.
        /// </summary>
        private class DiagnosticContext
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public string Value { get; set; }
            public string Units { get; set; }
            public string Mimimum { get; set; }
            public string Maximum { get; set; }
            public IDpiDiagnosticItem Data {get;set;}
        }

        /// <summary>
        /// Builds one row per entry in the item dictionary's enumeration order; the UInt16 key is
        /// widened to int, and the scaled value, minimum and maximum are turned into text with
        /// ToString.
        /// </summary>
        private System.Collections.IEnumerable CreateDataContext()
        {
           
            
            List<DiagnosticContext> Diagnostics = new List<DiagnosticContext>();

            foreach(KeyValuePair<UInt16, IDpiDiagnosticItem> item in m_diagnostic.Items)
            {
                DiagnosticContext dc = new DiagnosticContext(); 
                dc.ID = (int)item.Key;
                dc.Value = item.Value.ScaledValue.Data.ToString();
                dc.Name = item.Value.Name.Data.Value;
                dc.Units = item.Value.Units.Data.Value;
                dc.Mimimum = item.Value.MinimumScaledData.Data.ToString();
                dc.Maximum = item.Value.MaximumScaledData.Data.ToString();
                dc.Data = item.Value;

                Diagnostics.Add(dc);
               

            }
            return Diagnostics;
        }

        /// <summary>
        /// Writes the ValueToWrite text to the scaled value of the item whose ID was typed; text
        /// such as "70000" or "-1" fails the UInt16 parse and gets the same prompt as an unknown
        /// ID.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            UInt16 id;
            if (m_diagnostic.IsNotNull() && UInt16.TryParse(IDToWrite.Text, out id) && m_diagnostic.Items.ContainsKey(id))
            {

                // The ID is known to be in the item table, so the indexer lookup succeeds here.
                IDpiDiagnosticItem item = m_diagnostic.Items[id];
                await item.ScaledValue.WriteAsync(ValueToWrite.Text);
            }
            else
            {
                MessageBox.Show("Pick a valid Diagnostic ID please");
            }
        }

        /// <summary>
        /// Uploads volatile data through an adapter over the current diagnostics, using header
        /// blocks fetched for module 0 with an empty name and an empty list of data pieces.
        /// </summary>
        private void Upload_Click(object sender, RoutedEventArgs e)
        {
            DiagnosticUploadAdapter adapter = new DiagnosticUploadAdapter(m_diagnostic);


            IDpiConfigClass configClass = m_diagnostic.Owner.Config;

            try
            {
                DpiConfigHeaderBlockOne hb1;
                DpiConfigHeaderBlockTwo hb2;
                configClass.ConfigHelper.GetHeaderBlocksForModule(0, string.Empty, out hb1, out hb2);
                DpiConfigParsedData data = new DpiConfigParsedData(hb1, hb2, new List<DpiConfigDataPiece>());
                // Both the data set and the token are disposed once Upload returns or throws.
                using (UpdatedDataSet uds = new UpdatedDataSet(m_dpiNode))
                {
                    using (TaskToken token = new TaskToken())
                    {
                        adapter.Upload(token, RecordTypes.VolatileData, data, DateTime.UtcNow, uds);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage message = new ErrorMessage(ex.GetAsResult());
                BasicMessageHelper.ShowMessageBox(message);
            }

        }

    }
}
