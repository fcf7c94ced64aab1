using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.CommIo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.ParameterComponents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.Models;
using TorvaZa.UI.Views;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiClassicCommIoTest.xaml
    /// </summary>
    public partial class DpiClassicCommIoTest : UserControl
    {

        class DatalinkContext
        {
            public string Description { get; set; }

            public UInt32 LinkedParameterID { get; set; }

            public bool IsReadOnly { get; set; }

            public bool IsValid { get; set; }

            public IStdDriveDatalinkValue Data { get; set; }
        }

        #region Private Members

        /// <summary>
        /// Stores a reference to the DPI node
        /// </summary>
        private IDpiNode m_dpiNode;

        /// <summary>
        /// Stores a reference to the module data
        /// </summary>
        private IDpiCommIoDLEnableClass m_moduleData;

        /// <summary>
        /// Holds the DPI Client Manager
        /// </summary>
        private DpiParSelClientManager m_manager;

        /// <summary>
        /// Stores a reference to the parameter updater
        /// </summary>
        private MultiUpdater m_updater;

        /// <summary>
        /// Stores a reference to the current selected data link
        /// </summary>
        private IStdDriveDatalinkValue m_currentDataLink;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DpiClassicCommIoTest class.
        /// </summary>
        public DpiClassicCommIoTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the DpiClassicCommIoTest class.
        /// </summary>
        /// <param name="dpiNode">The DPI node for this page to operate on</param>
        public DpiClassicCommIoTest(IDpiNode dpiNode)
            : this()
        {
            // The browser type and launch string set up the parameter browser used to choose a
            // datalink's linked parameter.
            this.DIB.BrowserType = "tag";
            m_manager = new DpiParSelClientManager(dpiNode);
            m_manager.DrilledIn += DibManager_DrilledIn;
            m_manager.InitializeDIBControlOnStartup(this.DIB, new StringBuilder());
            m_manager.InitialLaunchString = "hi__";

            // Save off our variables
            m_dpiNode = dpiNode;

            // Register for events
            IsVisibleChanged += DpiClassicCommIoTest_IsVisibleChanged;
            // Both grids share one column filter.
            InputCommDatalinks.AutoGeneratingColumn += Datalinks_AutoGeneratingColumn;
            OutputCommDatalinks.AutoGeneratingColumn += Datalinks_AutoGeneratingColumn;
        }

        #endregion

        #region DIB

        private void DibManager_DrilledIn(object sender, EventArgs e)
        {
            // Move focus to the DIB container so the keyboard is comfortable to use once the page loads.
            DibContainer.Focus();

            // DataBind priority defers the second focus call until after layout. By then the DIB
            // has its drilled-in content and can take focus.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Move focus again to the DIB, this is needed when drilling in.
                this.DIB.Focus();
            }), DispatcherPriority.DataBind);
        }

        #endregion

        #region Event Handlers

        private void Datalinks_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // The Data column would show the raw datalink object. It is hidden from the grid but
            // stays on the row for selection and writes.
            if (e.PropertyName == "Data")
            {
                e.Cancel = true;
            }
        }

        private void DpiClassicCommIoTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                // The port list is re-read on every show, so ports added since the last view
                // appear.
                this.Ports.ItemsSource = this.m_dpiNode.Ports.Keys;
                this.Ports.Items.Refresh();

                // Subscribe only while visible and unsubscribe when hidden. The handler is then
                // attached once per show and never refreshes a hidden page.
                this.m_dpiNode.CanWriteRefreshed += DpiNode_CanWriteRefreshed;
            }
            else
            {
                this.m_dpiNode.CanWriteRefreshed -= DpiNode_CanWriteRefreshed;
            }
        }

        /// <summary>
        /// CanWriteRefreshed is marshalled through the Dispatcher because RefreshData sets UI
        /// controls.
        /// </summary>
        private void DpiNode_CanWriteRefreshed(object sender, EventArgs e)
        {
            // Update our config value is read-only status
            this.Dispatcher.BeginInvoke(new Action(this.RefreshData));
        }

        /// <summary>
        /// Handles the event when a port is selected from the combo box
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // Dose the existing updater need disposed?
            if (this.m_updater.IsNotNull())
            {
                // Unhook before closing, so the old port's updater can no longer call RefreshData
                // after the switch.
                this.m_updater.Update -= Updater_Update;
                this.m_updater.Close();
            }
            
            // Get the selected port at get it's communication module
            IDpiPort port = m_dpiNode.Ports[(byte)Int16.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)];

            // TryGetValue sets m_moduleData to the module's comm I/O view, or to null if it is not
            // one; the null case takes the NotSupported branch below.
            port.DefaultModule.Data.TryGetValue<IDpiCommIoDLEnableClass>(out this.m_moduleData);

            // Make sure the object was convertable and it's supported
            if (this.m_moduleData.IsNotNull() && this.m_moduleData.IsSupported)
            {
                this.NotSupported.Visibility = Visibility.Collapsed;
                this.DataDisplay.Visibility = Visibility.Visible;

                // The updater is only created for supported modules. An unsupported port leaves
                // m_updater null until a supported one is chosen.
                this.SetupUpdater();
            }
            else
            {
                this.NotSupported.Visibility = Visibility.Visible;
                this.DataDisplay.Visibility = Visibility.Collapsed;
            }

            // Refresh the data right away so we get data faster
            this.RefreshData();
        }

        /// <summary>
        /// Handles the update event of each item in the MultiUpdater
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">The event arguments</param>
        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            // Refresh the data
            this.RefreshData();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets up the updater
        /// </summary>
        private void SetupUpdater()
        {
            // A new updater is made per supported port. It polls every 5 seconds and raises Update
            // for both config and actual values and for every datalink in both directions.
            m_updater = new MultiUpdater(m_dpiNode);
            m_updater.Update += Updater_Update;
            m_updater.CallbackData = CallbackData.AllReturned;
            m_updater.UpdateInterval = TimeSpan.FromSeconds(5);
            m_updater.Items.Add(m_moduleData.ControllerIoActual);
            m_updater.Items.Add(m_moduleData.ControllerIoConfig);
            m_updater.Items.AddRange(m_moduleData.ToDeviceDatalinks);
            m_updater.Items.AddRange(m_moduleData.ToNetworkDatalinks);
        }

        /// <summary>
        /// Refreshes the data in the forms
        /// </summary>
        private void RefreshData()
        {
            // RefreshData can also run from CanWriteRefreshed before any port has been selected,
            // when m_moduleData is still null.
            if (m_moduleData.IsNull())
            {
                return;
            }

            this.ConfigValue.Text = m_moduleData.ControllerIoConfig.Data.String;
            this.ActualValue.Text = m_moduleData.ControllerIoActual.Data.String;
            // Each refresh builds new row lists. Replacing ItemsSource drops the grid's selection,
            // which raises Datalinks_SelectionChanged with no item and collapses the link popup.
            this.InputCommDatalinks.ItemsSource = this.CreateDataContext(m_moduleData.ToDeviceDatalinks);
            this.OutputCommDatalinks.ItemsSource = this.CreateDataContext(m_moduleData.ToNetworkDatalinks);
            
            // Local time of the last refresh, whether it came from the updater, a port change or a
            // write-access change.
            this.LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Handles the commit button click event
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private async void CommitConfigValue(object sender, RoutedEventArgs e)
        {
            // The text is written as typed. The displayed config value is replaced by the device's
            // value on the next refresh.
            await this.m_moduleData.ControllerIoConfig.WriteAsync(this.ConfigValue.Text);
        }

        /// <summary>
        /// Creates the data context for the given datalink list
        /// </summary>
        /// <param name="sourceList">The list to create the context for</param>
        /// <returns>The new data context</returns>
        private IEnumerable CreateDataContext(IList<IStdDriveDatalinkValue> sourceList)
        {
            // Create the list
            List<DatalinkContext> list = new List<DatalinkContext>();

            // Change each item
            foreach (IStdDriveDatalinkValue item in sourceList)
            {
                // Validate is waited on for each row, so the row is built only once its validity
                // is known.
                list.Add(new DatalinkContext()
                {
                        LinkedParameterID = item.Data.Value,
                        Description = item.Description,
                        Data = item,
                        IsReadOnly = !item.CanWrite.IsSuccess(),
                        IsValid = item.Validate(item.Data.Value).Result.IsSuccess()
                });
            }

            return list;
        }

        /// <summary>
        /// Handles the selection changed event of the data grid
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private void Datalinks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DatalinkContext context = (sender as DataGrid).SelectedItem as DatalinkContext;
            // Cleared first so a deselection never leaves the previous datalink as the write
            // target.
            this.m_currentDataLink = null;

            if (context != null)
            {
                this.headerPopupControl.Visibility = Visibility.Visible;
                this.m_currentDataLink = context.Data;
            }
            else
            {
                this.headerPopupControl.Visibility = Visibility.Collapsed;
            }
        }

        private async void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
        {
            // Close the popup before the awaited write so the browser is not left open while the
            // device responds.
            this.headerPopupControl.IsDropDownOpen = false;
            string selected = (sender as DataItemBrowser).SelectedItem;
            IStdDriveParameterItem item = (sender as DataItemBrowser).SelectedDataItemBase.GetParameterItem();

            // legalValue starts at 0. It is written unchanged if TryGetValue does not assign it
            // for the chosen parameter.
            UInt32 legalValue = 0;

            this.m_currentDataLink.TryGetValue(item, out legalValue);

            var result = await DataExtensions.WriteAsync(this.m_currentDataLink, legalValue);

            // Only an error result is reported. A successful write shows up at the next refresh.
            if (result.IsError())
            {
                ErrorMessage message = new ErrorMessage(result, MessageInputButtonData.GetOk());

                BasicMessageHelper.ShowMessageBox(message);
            }


        }

        private void DIB_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // A fresh browser context is built on every show, so each opening starts from the
                // launch state set up in the constructor.
                var context = new DataItemBrowserContext.CreateBuilder().Build();
                DIB.Initialize(m_manager, context, string.Empty);
            }
        }

        /// <summary>
        /// Handles the open dib clicked event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">The event arguments</param>
        private void OpenDIB_Clicked(object sender, RoutedEventArgs e)
        {
            // Do we have a valid selection?
            if (this.m_currentDataLink != null)
            {
                // Setup the DIB values
                this.m_manager.LegalValues = this.GetLegalValues().Keys;
                // The datalink's default value is handed to the browser as its disabled text.
                this.m_manager.DisabledText = this.m_currentDataLink.Default.String;
                // Parameters are linked as whole values, so bit selection is turned off.
                this.m_manager.SelectBit = false;

                // Show the window
                this.headerPopupControl.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Gets the legal values for the data item browser
        /// </summary>
        /// <returns>The legal values from the current DPI node</returns>
        private Dictionary<DataItemBase, uint> GetLegalValues()
        {
            // Create our values
            Dictionary<DataItemBase, uint> legalValues = new Dictionary<DataItemBase, uint>();
            // Each legal parameter is wrapped in its own new DataItemBase, the item type the
            // browser's legal-value list takes.
            Dictionary<IStdDriveParameterItem, uint> values = this.m_currentDataLink.GetLegalValues();

            foreach (KeyValuePair<IStdDriveParameterItem, uint> item in values)
            {
                // Create our data item
                DataItemBase dbase = new DataItemBase();
                dbase.SetParameterItem(item.Key);

                // Setup our combo box values
                legalValues.Add(dbase, item.Value);
            }

            return legalValues;
        }

        /// <summary>
        /// Handles the hide parameters click event
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private void HideParameters_Click(object sender, RoutedEventArgs e)
        {
            // Block the common parameters
            if (this.m_moduleData.IsNotNull())
            {
                // Blocks the datalink parameter set, passing a Result that carries the reason
                // text.
                this.m_moduleData.BlockParameters(IoParameterSetType.Controller, new Result("test page fake result"));
            }

        }

        #endregion
    }
}
