namespace SELDALOR.DeviceManager
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Xml;
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI;
	using LORLEVEX.Model.DPI.CommIo;
	using LORLEVEX.Model.DPI.Node;
	using LORLEVEX.Model.StdDrive.CommIo;
	using LORLEVEX.Model.StdDrive.DeviceInfo;
	using LORLEVEX.Model.StdDrive.Parameters;
	using LORLEVEX.ParameterComponents;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.WPF;
	using TorvaZa.Client.Services.Query.AbstractItem;
	using TorvaZa.UI;
	using static TorvaZa.UI.Models.DataItemBrowserContext;
	using TorvaZa.UI.WindowsControl.DIBClient;

	/// <summary>
	/// Interaction logic for DpiDataLinkTest.xaml
	/// </summary>
	public partial class DpiDataLinkTest : UserControl
	{
		private IDpiNode m_dpiNode;
		private IDpiCommIoClass m_moduleData;
		private DpiParSelClientManager m_manager;
		private MultiUpdater m_updater;
		private IStdDriveDatalinkValue m_currentDataLink = null;

		public DpiDataLinkTest()
		{
			this.InitializeComponent();
		}

		static DpiDataLinkTest()
		{
			XceedDeploymentLicense.SetLicense();
		}

		#region Constructor/Cleaners

		/// <summary>
		/// Initializes a new instance of the <see cref="DpiDataLinkTest"/> class.
		/// </summary>
		/// <param name="dpiNode">The DPI node.</param>
		public DpiDataLinkTest(IDpiNode dpiNode) : this()
		{
			this.DIB.BrowserType = "tag";

			this.m_manager = new DpiParSelClientManager(dpiNode);
			this.m_manager.DrilledIn += this.DibManager_DrilledIn;
			this.m_manager.InitializeDIBControlOnStartup(this.DIB, new System.Text.StringBuilder());
			this.m_manager.InitialLaunchString = "hi__";

			this.m_dpiNode = dpiNode;

			this.IsVisibleChanged += this.DpiRouterTest_IsVisibleChanged;
			this.InputCommDatalinks.AutoGeneratingColumn += this.Datalinks_AutoGeneratingColumn;
			this.OutputCommDatalinks.AutoGeneratingColumn += this.Datalinks_AutoGeneratingColumn;
		}

		/// <summary>
		/// Handles the DrilledIn event of the DibManager control.  This triggers setting focus to the
		/// DIB control.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">An <see cref="System.EventArgs"/> instance that contains the event data.</param>
		private void DibManager_DrilledIn(object sender, EventArgs e)
		{
			// Focus goes to the container first. The browser is focused later, at DataBind
			// priority, so the focus change happens after pending layout and binding work in the
			// drilled-in view.
			this.DibContainer.Focus();
			this.Dispatcher.BeginInvoke(
				new System.Action(() => this.DIB.Focus()),
				System.Windows.Threading.DispatcherPriority.DataBind);
		}

		/// <summary>
		/// Handles the AutoGeneratingColumn event of the Datalinks control.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">An <see cref="System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs"/> instance that contains the event data.</param>
		private void Datalinks_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
		{
			// The Data column holds the raw datalink object for the selection logic and is never
			// shown. The other properties still generate columns.
			if (e.PropertyName == "Data")
			{
				// We generate this ourselves
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Handles the IsVisibleChanged event for this user control.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private void DpiRouterTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (this.IsVisible)
			{
				// The port list is rebuilt every time the control becomes visible, so ports added
				// to the node while it was hidden appear.
				this.Ports.ItemsSource = this.m_dpiNode.Ports.Keys;
				this.Ports.Items.Refresh();
			}
		}
		#endregion

		#region UI Events

		/// <summary>
		/// Ports the select.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void PortSelect(object sender, SelectionChangedEventArgs e)
		{
			// The previous updater is unsubscribed before it is closed, so a late Update from the
			// old port cannot reload data for the newly selected port.
			if (this.m_updater.IsNotNull())
			{
				this.m_updater.Update -= this.Updater_Update;
				this.m_updater.Close();
			}

			// This can throw if the selected port key is not numeric. It may also leave
			// m_moduleData null, and then the not-supported panel is shown.
			this.DetermineModuleData();

			if (this.m_moduleData.IsNotNull() && this.m_moduleData.IsSupported)
			{
				// Supports getting data
				this.NotSupported.Visibility = Visibility.Collapsed;
				this.DataDisplay.Visibility = Visibility.Visible;
				this.SetupUpdater();
			}
			else
			{
				// Does not support getting data
				this.NotSupported.Visibility = Visibility.Visible;
				this.DataDisplay.Visibility = Visibility.Collapsed;
			}

			// ReloadData runs in both branches. It returns early only when no module data was
			// found, so an unsupported module still fills the hidden grids.
			this.ReloadData();
		}

		/// <summary>
		/// Determines the module data.  This first tries the defualt module on the port.  If it
		/// is not supported, then it attempts the virtual module instead.
		/// </summary>
		private void DetermineModuleData()
		{
			// Port keys are shown as text in the combo box and are parsed back to a byte key. A
			// value above 255 wraps when cast, so it would select a different port.
			IDpiPort port = this.m_dpiNode.Ports[(byte)short.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)];

			// The virtual module is tried only when the default module has comm I/O data that is
			// unsupported. If the default module has no such data, TryGetValue leaves m_moduleData
			// in its failed-lookup state and the virtual module is not checked.
			if (port.DefaultModule.Data.TryGetValue<IDpiCommIoClass>(out this.m_moduleData))
			{
				if (this.m_moduleData.IsSupported == false && port.Virtual.IsNotNull())
				{
					port.Virtual.Data.TryGetValue<IDpiCommIoClass>(out this.m_moduleData);
				}
			}
		}

		/// <summary>
		/// Sets up the updater for this module.  It will listen for updates on the datalinks.
		/// </summary>
		private void SetupUpdater()
		{
			// A new updater is created on every supported port selection. It watches both datalink
			// lists, so a change in either one reloads both grids.
			this.m_updater = new MultiUpdater(this.m_dpiNode);
			this.m_updater.Update += this.Updater_Update;
			this.m_updater.CallbackData = CallbackData.OnlyChanged;
			this.m_updater.Items.AddRange(this.m_moduleData.ToDeviceDatalinks);
			this.m_updater.Items.AddRange(this.m_moduleData.ToNetworkDatalinks);
		}

		/// <summary>
		/// Handles the Update event of the Updater control.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="data">The <see cref="LORLEVEX.Model.Core.UpdaterEventArgs"/> instance containing the event data.</param>
		private void Updater_Update(object sender, UpdaterEventArgs data)
		{
			this.ReloadData();
		}

		/// <summary>
		/// Reloads the data from the module into the display
		/// </summary>
		private void ReloadData()
		{
			if (this.m_moduleData.IsNull())
			{
				return;
			}

			this.InputCommDatalinks.ItemsSource = this.CreateDataContext(this.m_moduleData.ToDeviceDatalinks);
			this.OutputCommDatalinks.ItemsSource = this.CreateDataContext(this.m_moduleData.ToNetworkDatalinks);
			this.LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Creates the data context for displaying.
		/// </summary>
		/// <param name="sourceList">The source list.</param>
		/// <returns>Data context.</returns>
		private IEnumerable CreateDataContext(IList<IStdDriveDatalinkValue> sourceList)
		{
			var result = new List<DatalinkContext>();
			foreach (IStdDriveDatalinkValue datalink in sourceList)
			{
				// LinkedParameterID is a copy of the value at reload time. Data keeps the live
				// object used for later writes.
				result.Add(new DatalinkContext()
				{
					LinkedParameterID = datalink.Data.Value,
					Description = datalink.Description,
					Data = datalink,
					DatalinkString = datalink.ToString()
				});
			}

			return result;
		}

		/// <summary>
		/// Datalinks the selection changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void Datalinks_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			DatalinkContext dlContext = (sender as DataGrid).SelectedItem as DatalinkContext;
			// The current datalink is cleared first, so a cleared selection never leaves a stale
			// target for the browser.
			this.m_currentDataLink = null;

			if (dlContext != null)
			{
				this.headerPopupControl.Visibility = Visibility.Visible;
				this.m_currentDataLink = dlContext.Data;
			}
			else
			{
				this.headerPopupControl.Visibility = Visibility.Collapsed;
			}
		}
		#endregion

		#region DIB

		/// <summary>
		/// Called when the DIB has completed selecting an item.  If they are changing the value to something
		/// new before pasting, we will update now.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private async void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
		{
			this.headerPopupControl.IsDropDownOpen = false;

			string selectedValue = (sender as TorvaZa.UI.Views.DataItemBrowser).SelectedItem;
			IStdDriveParameterItem item = (sender as TorvaZa.UI.Views.DataItemBrowser).SelectedDataItemBase.GetParameterItem();
			uint data;
			// The result of TryGetValue is ignored. If the lookup fails, data keeps whatever value
			// the out parameter was given, and that value is what gets validated. This handler
			// assumes a datalink was selected before the browser opened; OpenDIB_Clicked only
			// opens the popup in that case.
			this.m_currentDataLink.TryGetValue(item, out data);

			ValidateResponse<uint> resp = this.m_currentDataLink.Validate(data);
			if (!resp.Result.IsSuccess())
			{
				ErrorMessage message = new ErrorMessage(resp.Result);
				message.ShowMessageBox();
				return;
			}

			// Side effects need user confirmation. If the user cancels, nothing is written.
			if (resp.SideEffects.Count > 0)
			{
				MessageBoxResult result = System.Windows.MessageBox.Show(resp.GetConfirmationMessage(), string.Empty, MessageBoxButton.OKCancel);

				if (result == MessageBoxResult.Cancel)
				{
					return;
				}
			}

			// The write is awaited on the UI context, so the reload after a successful write runs
			// on the UI thread.
			Result writeResult = await DataExtensions.WriteAsync(this.m_currentDataLink, data);

			if (!writeResult.IsSuccess())
			{
				ErrorMessage message = new ErrorMessage(writeResult);
				message.ShowMessageBox();
				return;
			}

			this.ReloadData();
		}

		/// <summary>
		/// Handles the IsVisibleChanged event of the DIB.  This is to handle any initializations
		/// that need to be done once a DIB is in view.
		/// </summary>
		/// <param name="sender">Source object.</param>
		/// <param name="e">Event args.</param>
		private void DIB_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue == true)
			{
				// The browser is initialised again each time it becomes visible, so it picks up
				// the legal values set by OpenDIB_Clicked.
				this.DIB.Initialize(
					this.m_manager,
					new CreateBuilder().Build(),
					string.Empty);
			}
		}
		#endregion

		#region Button Events
		/// <summary>
		/// Handles the Clicked event of the OpenDIB control.  This will get all the available parameters
		/// and show the popup DIB.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void OpenDIB_Clicked(object sender, RoutedEventArgs e)
		{
			if (this.m_currentDataLink != null)
			{
				// Only the keys are passed to the browser. The uint codes in the dictionary are
				// rebuilt later by the datalink's own TryGetValue.
				this.m_manager.LegalValues = this.GetLegalValues().Keys;
				this.m_manager.DisabledText = this.m_currentDataLink.Default.String;
				this.m_manager.SelectBit = false;
				this.headerPopupControl.IsDropDownOpen = true;
			}
		}

		/// <summary>
		/// Gets the legal values for the current datalink.
		/// </summary>
		/// <returns>Legal values of the current datalink.</returns>
		private Dictionary<DataItemBase, uint> GetLegalValues()
		{
			Dictionary<DataItemBase, uint> result = new Dictionary<DataItemBase, uint>();
			var values = this.m_currentDataLink.GetLegalValues();
			foreach (var kvp in values)
			{
				DataItemBase item = new DataItemBase();
				item.SetParameterItem(kvp.Key);
				// Add throws if two legal values map to equal DataItemBase keys.
				result.Add(item, kvp.Value);
			}

			return result;
		}

		/// <summary>
		/// Handles the Click event of the HideParameters control.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void HideParameters_Click(object sender, RoutedEventArgs e)
		{
			if (this.m_moduleData.IsNotNull())
			{
				// Blocking device parameters with a made-up Result lets this page show how the
				// model behaves when those parameters are unavailable.
				this.m_moduleData.BlockParameters(
					IoParameterSetType.Controller,
					new Result("Fake error for test page", "Test fake error", "Test fake error"));
			}
		}

		/// <summary>
		/// Handles the Click event of the RefreshData control.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void RefreshData_Click(object sender, RoutedEventArgs e)
		{
			this.ReloadData();
		}

		/// <summary>
		/// Handles the Click event of the UploadDL control.  This will cause the node to upload from
		/// the connected module.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void UploadDL_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				using (TaskToken token = new TaskToken())
				{
					// The upload and the download both run synchronously on the UI thread. Any
					// exception is shown to the user instead of escaping the handler.
					this.m_moduleData.DeviceInfo.UploadPort.Read(token, this.m_moduleData.DataGuid, RecordTypes.AllConfig);
				}
			}
			catch (Exception ex)
			{
				ErrorMessage msg = new ErrorMessage(ex.GetAsResult());
				msg.ShowMessageBox();
			}
		}

		/// <summary>
		/// Handles the Click event of the DownloadDL control.  This will cause the node to download to
		/// the connected module.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void DownloadDL_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				using (TaskToken token = new TaskToken())
				{
					this.m_moduleData.DeviceInfo.DownloadPort.Write(token, this.m_moduleData.DataGuid);
				}
			}
			catch (Exception ex)
			{
				ErrorMessage msg = new ErrorMessage(ex.GetAsResult());
				msg.ShowMessageBox();
			}
		}

		/// <summary>
		/// Handles the Click event of the CopyColumn control.  This copies the datalink information
		/// from the Datalink InComm to a string and puts in on the clipboard.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void CopyDL_Click(object sender, RoutedEventArgs e)
		{
			CommIoLiveIuxmlAdapter adapter = new CommIoLiveIuxmlAdapter();
			// This takes all configuration records from the compare cache for this module, not
			// only the datalinks shown in the grids.
			RecordInfo recordInfo = this.m_moduleData.Owner.CompareCacheAdapters[this.m_moduleData.DataGuid].GetData(RecordTypes.AllConfig, GetLiveDataOptions.None);
			MemoryStream stream = new MemoryStream();
			Encoding enc;

			using (XmlWriter writer = XmlHelper.GetStandardWriter(stream))
			{
				// The encoding is captured inside the using block because the writer is disposed
				// afterwards; disposing it also flushes everything into the stream before the
				// buffer is read.
				enc = writer.Settings.Encoding;
				// The adapter output is wrapped in one root element so that the text forms a
				// single XML document that paste can read back.
				writer.WriteStartElement("start");
				adapter.SaveData(recordInfo, writer);
				writer.WriteEndElement();
			}

			// GetBuffer returns the whole backing array, which can be longer than the written
			// data, so only the first stream.Length bytes are decoded. The encoding is taken from
			// the writer settings so the bytes are read back the way they were written.
			Clipboard.SetText(enc.GetString(stream.GetBuffer(), 0, (int)stream.Length));
		}

		/// <summary>
		/// Handles the Click event of the PasteColumn control.  This gets the information from the clipboard
		/// updates the datalink column using the stored info.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void PasteDL_Click(object sender, RoutedEventArgs e)
		{
			CommIoLiveIuxmlAdapter adapter = new CommIoLiveIuxmlAdapter();
			RecordInfo recordInfo;

			// Clipboard text is re-encoded as UTF-8 before parsing. An empty or non-XML clipboard
			// makes LoadData or the reader throw, and nothing here catches it.
			MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(Clipboard.GetText()));
			using (XmlReader reader = XmlHelper.GetStandardReader(stream))
			{
				recordInfo = adapter.LoadData(new XmlReaderEx(reader));
			}

			// The data set is disposed right after SetData, so any change notifications it
			// collects are handled when the block ends.
			using (UpdatedDataSet updatedDataSet = new UpdatedDataSet(this.m_dpiNode))
			{
				this.m_moduleData.Owner.CompareCacheAdapters[this.m_moduleData.DataGuid].SetData(recordInfo, SetLiveDataOptions.None, DateTime.UtcNow, updatedDataSet);
			}
		}
		#endregion

		/// <summary>
		/// DL to display for the user.
		/// </summary>
		private class DatalinkContext
		{
			/// <summary>
			/// Gets or sets the datalink string.
			/// </summary>
			/// <value>Datalink string.</value>
			public string DatalinkString
			{
				get;
				set;
			}

			/// <summary>
			/// Gets or sets the description.
			/// </summary>
			/// <value>Datalink description.</value>
			public string Description
			{
				get;
				set;
			}

			/// <summary>
			/// Gets or sets the linked parameter ID.
			/// </summary>
			/// <value>Linked parameter ID.</value>
			public uint LinkedParameterID
			{
				get;
				set;
			}

			/// <summary>
			/// Gets or sets the data.
			/// </summary>
			/// <value>Readable datalink data.</value>
			public IStdDriveDatalinkValue Data
			{
				get;
				set;
			}
		}
	}
}
