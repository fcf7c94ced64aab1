/*
 * A WPF test page that shows the input and output datalinks of one port of a DPI node and lets the
 * user change, upload, download, copy and paste them. When the control becomes visible, the port
 * list is filled from the node. Picking a port resolves the module's comm I/O data, shows or hides
 * the data area, and builds a MultiUpdater whose Update events reload both grids. Selecting a grid
 * row stores that datalink in m_currentDataLink, which the data item browser popup then uses to
 * offer legal values and to validate and write the chosen one. Most handlers read m_moduleData, so
 * they need a port to be selected first.
 */
namespace SELDALOR.DeviceManager
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using LORLEVEX.Model.Core;
  using System.Xml;
  using LORLEVEX.Model.DPI;
  using LORLEVEX.Model.DPI.CommIo;
  using LORLEVEX.Model.DPI.Node;
  using LORLEVEX.Model.StdDrive.CommIo;
  using LORLEVEX.Model.StdDrive.Parameters;
  using LORLEVEX.ParameterComponents;
  using LORLEVEX.Utilities;
  using LORLEVEX.Utilities.WPF;

  using TorvaZa.Client.Services.Query.AbstractItem;

  /// <summary>
  /// Interaction logic for DpiDataLinkTest.xaml
  /// </summary>
  public partial class DpiDatalinkTest : UserControl
  {
    /// <summary>
    /// Sets the license.
    /// </summary>
    static DpiDatalinkTest()
    {
      // A static constructor runs once, before the first instance is built, so the license is set
      // before any instance creates its controls in InitializeComponent.
      TorvaZa.UI.XceedDeploymentLicense.SetLicense();
    }

    /// <summary>
    /// The dpi node
    /// </summary>
    private IDpiNode m_dpiNode;

    /// <summary>
    /// The module data
    /// </summary>
    private IDpiCommIoClass m_moduleData;

    /// <summary>
    /// The dib manager
    /// </summary>
    private DpiParSelClientManager m_manager;

    /// <summary>
    /// The updater
    /// </summary>
    private MultiUpdater m_updater;

    /// <summary>
    /// The current data link
    /// </summary>
    private IStdDriveDatalinkValue m_currentDataLink;

    /// <summary>
    /// Initializes a new instance of the <see cref="DpiDatalinkTest"/> class.
    /// </summary>
    public DpiDatalinkTest()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DpiDatalinkTest"/> class
    /// with tha passed dpi node
    /// </summary>
    /// <param name="dpiNode">The dpi node.</param>
    public DpiDatalinkTest(IDpiNode dpiNode)
      : this()
    {
      // The browser type is set before the manager initializes itself against the DIB control.
      DIB.BrowserType = "tag";
      m_manager = new DpiParSelClientManager(dpiNode);
      // Drilling in moves keyboard focus back into the browser; see DibManager_DrilledIn.
      m_manager.DrilledIn += new EventHandler<EventArgs>(DibManager_DrilledIn);
      m_manager.InitializeDIBControlOnStartup(DIB, new StringBuilder());
      m_manager.InitialLaunchString = "hi__";

      m_dpiNode = dpiNode;
      // The port list is filled on becoming visible rather than here, so it shows the node's ports
      // as they are when the page is shown.
      this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.DpiRouterTest_IsVisibleChanged);
      // Both grids share one handler, which drops the Data column that holds the raw datalink
      // object.
      InputCommDatalinks.AutoGeneratingColumn += new EventHandler<DataGridAutoGeneratingColumnEventArgs>(Datalinks_AutoGeneratingColumn);
      OutputCommDatalinks.AutoGeneratingColumn += new EventHandler<DataGridAutoGeneratingColumnEventArgs>(Datalinks_AutoGeneratingColumn);
    }

    private void DibManager_DrilledIn(object sender, EventArgs e)
    {
      DibContainer.Focus();
      // DIB focus is queued at DataBind priority, so it runs after the container has taken focus
      // in this handler.
      this.Dispatcher.BeginInvoke(new Action(() => { DIB.Focus(); }), System.Windows.Threading.DispatcherPriority.DataBind);
    }

    private void Datalinks_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
      // Data keeps the datalink for row selection, but it is not meant to be shown as a column.
      if (e.PropertyName == "Data")
      {
        e.Cancel = true;
      }
    }

    private void DpiRouterTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (this.IsVisible)
      {
        // The keys are byte port numbers; PortSelect parses the selected key's text back to a
        // byte, so key 2 shows as "2" and finds port 2 again.
        this.Ports.ItemsSource = m_dpiNode.Ports.Keys;
        this.Ports.Items.Refresh();
      }
    }

    private void PortSelect(object sender, SelectionChangedEventArgs e)
    {
      // The previous updater is unsubscribed and closed first, so updates for the port selected
      // before no longer reload the grids.
      if (m_updater.IsNotNull())
      {
        m_updater.Update -= new EventHandler<UpdaterEventArgs>(Updater_Update);
        m_updater.Close();
      }

      this.DetermineModuleData();

      // Only supported module data gets an updater; otherwise the not-supported notice replaces
      // the data area.
      if (m_moduleData.IsNotNull() && m_moduleData.IsSupported)
      {
        NotSupported.Visibility = System.Windows.Visibility.Collapsed;
        DataDisplay.Visibility = System.Windows.Visibility.Visible;
        SetupUpdater();
      }
      else
      {
        NotSupported.Visibility = System.Windows.Visibility.Visible;
        DataDisplay.Visibility = System.Windows.Visibility.Collapsed;
      }

      // The grids are reloaded in both branches; ReloadData fills them whenever m_moduleData is
      // non-null, even when it is unsupported.
      ReloadData();
    }

    private void DetermineModuleData()
    {
      IDpiPort port = m_dpiNode.Ports[byte.Parse(Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)];

      // The virtual port's data replaces the default module's only when the default module has
      // comm I/O data that reports unsupported and the port has a virtual module; otherwise the
      // first lookup's result stays.
      if (port.DefaultModule.Data.TryGetValue<IDpiCommIoClass>(out m_moduleData) &&
          !m_moduleData.IsSupported &&
          port.Virtual.IsNotNull())
      {
        port.Virtual.Data.TryGetValue<IDpiCommIoClass>(out m_moduleData);
      }
    }

    private void SetupUpdater()
    {
      m_updater = new MultiUpdater(m_dpiNode);
      m_updater.Update += new EventHandler<UpdaterEventArgs>(Updater_Update);
      m_updater.CallbackData = CallbackData.AllReturned;

      // One updater polls both lists, so a single Update event refreshes both grids.
      m_updater.Items.AddRange(m_moduleData.ToDeviceDatalinks);
      m_updater.Items.AddRange(m_moduleData.ToNetworkDatalinks);
    }

    private void Updater_Update(object sender, UpdaterEventArgs e)
    {
      this.ReloadData();
    }

    private void ReloadData()
    {
      if (m_moduleData.IsNull())
      {
        return;
      }

      // New context objects are built on every reload, and LastUpdated is stamped with the local
      // time.
      InputCommDatalinks.ItemsSource = CreateDataContext(m_moduleData.ToDeviceDatalinks);
      OutputCommDatalinks.ItemsSource = CreateDataContext(m_moduleData.ToNetworkDatalinks);
      LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
    }

    private static System.Collections.IEnumerable CreateDataContext(IList<IStdDriveDatalinkValue> sourceList)
    {
      List<DatalinkContext> ret = new List<DatalinkContext>();

      foreach (IStdDriveDatalinkValue link in sourceList)
      {
        // Each row flattens one datalink: its linked parameter number, its description and its
        // text form, plus the link itself for selection.
        ret.Add(new DatalinkContext()
        {
          LinkedParameterID = link.Data.Value,
          Description = link.Description,
          Data = link,
          DatalinkString = link.ToString()
        });
      }

      return ret;
    }

    private class DatalinkContext
    {
      public string DatalinkString { get; set; }

      public string Description { get; set; }

      public uint LinkedParameterID { get; set; }

      public IStdDriveDatalinkValue Data { get; set; }
    }

    private void Datalinks_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Both grids use this handler, so the grid is taken from the sender.
      DatalinkContext dc = (sender as DataGrid).SelectedItem as DatalinkContext;

      // The link is cleared first, so a deselected row leaves no stale datalink for the popup and
      // writes.
      m_currentDataLink = null;

      if (dc != null)
      {
        this.headerPopupControl.Visibility = System.Windows.Visibility.Visible;
        this.m_currentDataLink = dc.Data;
      }
      else
      {
        this.headerPopupControl.Visibility = System.Windows.Visibility.Collapsed;
      }
    }

    private async void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
    {
      // The popup is closed before validation, so message boxes appear without it.
      this.headerPopupControl.IsDropDownOpen = false;
      string name = (sender as TorvaZa.UI.Views.DataItemBrowser).SelectedItem;
      IStdDriveParameterItem item;
      item = (sender as TorvaZa.UI.Views.DataItemBrowser).SelectedDataItemBase.GetParameterItem();
      uint value;
      // The selected parameter item is mapped to the raw value the datalink stores for it.
      m_currentDataLink.TryGetValue(item, out value);
      // The value is validated before any write; a failed result shows an error and stops, and
      // side effects need the user's OK.
      var response = m_currentDataLink.Validate(value);

      if (!response.Result.IsSuccess())
      {
        var errorInfo = new ErrorMessage(response.Result);
        errorInfo.ShowMessageBox();
        return;
      }

      if (response.SideEffects.Count > 0)
      {
        var dialogResult = MessageBox.Show(response.GetConfirmationMessage(), string.Empty, MessageBoxButton.OKCancel);

        if (dialogResult == MessageBoxResult.Cancel)
        {
          return;
        }
      }

      // The write is awaited, and the grids reload only after it succeeds.
      Result writeResult = await m_currentDataLink.WriteAsync(value);
      if (!writeResult.IsSuccess())
      {
        var errorInfo = new ErrorMessage(writeResult);
        errorInfo.ShowMessageBox();
        return;
      }

      this.ReloadData();
    }


    private void DIB_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if ((bool)e.NewValue)
      {
        // The browser is reinitialized with a fresh context each time it becomes visible.
        DIB.Initialize(m_manager, new TorvaZa.UI.Models.DataItemBrowserContext.CreateBuilder().Build(), string.Empty);
      }
    }

    private void OpenDIB_Clicked(object sender, RoutedEventArgs e)
    {
      if (m_currentDataLink != null)
      {
        // The browser is limited to this datalink's legal values, and the default's text is handed
        // to the manager as DisabledText.
        m_manager.LegalValues = GetLegalValues().Keys;
        m_manager.DisabledText = m_currentDataLink.Default.String;
        m_manager.SelectBit = false;
        this.headerPopupControl.IsDropDownOpen = true;
      }
    }

    private Dictionary<DataItemBase, uint> GetLegalValues()
    {
      // Each parameter item is wrapped in a new DataItemBase, because the browser works with data
      // items rather than parameter items.
      Dictionary<DataItemBase, uint> legalValues = new Dictionary<DataItemBase, uint>();
      Dictionary<IStdDriveParameterItem, uint> links = m_currentDataLink.GetLegalValues();

      foreach (KeyValuePair<IStdDriveParameterItem, uint> pair in links)
      {
        DataItemBase item = new DataItemBase();
        item.SetParameterItem(pair.Key);
        legalValues.Add(item, pair.Value);
      }

      return legalValues;
    }

    private void HideParameters_Click(object sender, RoutedEventArgs e)
    {
      if (m_moduleData.IsNotNull())
      {
        // Both the input and output parameter sets are blocked with a constructed test Result;
        // nothing on this page unblocks them.
        m_moduleData.BlockParameters(IoParameterSetType.Both, new Result("Fake error for test page", "Test fake error", "Test fake error", 295, "C:\\Agent2\\_work\\6\\s\\UDC_Devices_CCW\\Source\\CCW_Mequon\\DeviceManagerPackage\\TestPages\\Dpi\\DpiDataLinkTest\\DpiDataLinkTest.xaml.cs", "HideParameters_Click"));
      }
    }

    private void RefreshData_Click(object sender, RoutedEventArgs e)
    {
      this.ReloadData();
    }

    private void UploadDL_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // The upload read is synchronous, so the token is disposed as soon as it returns.
        using (TaskToken token = new TaskToken())
        {
          m_moduleData.DeviceInfo.UploadPort.Read(token, m_moduleData.DataGuid, RecordTypes.UploadValue);
        }
      }
      catch (Exception ex)
      {
        // Any exception is converted to a Result, so the user sees it in the standard error
        // message box.
        ErrorMessage errorInfo = new ErrorMessage(ex.GetAsResult(315, "C:\\Agent2\\_work\\6\\s\\UDC_Devices_CCW\\Source\\CCW_Mequon\\DeviceManagerPackage\\TestPages\\Dpi\\DpiDataLinkTest\\DpiDataLinkTest.xaml.cs", "UploadDL_Click"));
        errorInfo.ShowMessageBox();
      }
    }

    private void DownloadDL_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        using (TaskToken token = new TaskToken())
        {
          m_moduleData.DeviceInfo.DownloadPort.Write(token, m_moduleData.DataGuid);
        }
      }
      catch (Exception ex)
      {
        ErrorMessage errorInfo = new ErrorMessage(ex.GetAsResult(331, "C:\\Agent2\\_work\\6\\s\\UDC_Devices_CCW\\Source\\CCW_Mequon\\DeviceManagerPackage\\TestPages\\Dpi\\DpiDataLinkTest\\DpiDataLinkTest.xaml.cs", "DownloadDL_Click"));
        errorInfo.ShowMessageBox();
      }
    }

    private void CopyDL_Click(object sender, RoutedEventArgs e)
    {
      CommIoLiveIuxmlAdapter adapter = new CommIoLiveIuxmlAdapter();

      // The write-value record comes from this module's compare cache adapter, keyed by the data
      // guid.
      RecordInfo data = (m_moduleData.Owner as IModuleNode).CompareCacheAdapters[m_moduleData.DataGuid]
                        .GetData(RecordTypes.WriteValue, GetLiveDataOptions.Current);

      MemoryStream stream = new MemoryStream();
      Encoding encoding;
      using (var writer = stream.GetStandardWriter())
      {
        // The encoding is captured while the writer exists, so the bytes are decoded with the same
        // encoding they were written in.
        encoding = writer.Settings.Encoding;
        // The single start root wraps the adapter output, so the clipboard holds one XML document
        // that PasteDL can read.
        writer.WriteStartElement("start");
        adapter.SaveData(data, writer);
        writer.WriteEndElement();
      }

      // GetBuffer returns the whole internal buffer, which can be longer than the written length,
      // so the text is decoded from ToArray, which holds only the written bytes.
      System.Windows.Clipboard.SetText(encoding.GetString(stream.ToArray()));
    }

    private void PasteDL_Click(object sender, RoutedEventArgs e)
    {
      CommIoLiveIuxmlAdapter adapter = new CommIoLiveIuxmlAdapter();

      RecordInfo record;
      // The clipboard text is turned into UTF-8 bytes, so the standard reader can parse it from a
      // stream.
      MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(System.Windows.Clipboard.GetText()));
      using (XmlReader reader = stream.GetStandardReader())
      {
        record = adapter.LoadData(new XmlReaderEx(reader));
      }

      // The updated data set is passed to SetData, which records into it, and it is disposed once
      // the write into the compare cache finishes.
      using (UpdatedDataSet updatedSet = new UpdatedDataSet(m_dpiNode as INode))
      {
        (m_moduleData.Owner as IModuleNode).CompareCacheAdapters[m_moduleData.DataGuid]
            .SetData(record, SetLiveDataOptions.None, DateTime.UtcNow, updatedSet);
      }
    }
  }
}
