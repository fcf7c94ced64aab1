/*
 * Shows the data links of one port of a DSI node in six grids and lets a user select, edit,
 * upload, download, copy and paste them. Selecting a port closes any running updaters, looks up
 * the comm and host IO objects on that port's module, shows each section's grids or its
 * not-supported panel, and starts an updater for each object found. The updaters' change callbacks
 * rebuild the grids through ReloadData. Selecting a grid row stores its link as the current data
 * link, and choosing an item in the popup browser writes that item's legal value to the link.
 */
#region ... Using ...

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.CommIo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.ParameterComponents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.Models;
using TorvaZa.UI.Views;

#endregion

namespace SELDALOR.DeviceManager
{
  /// <summary>
  /// Sample page which max be used to help validte the functionality of the Data Links.
  /// </summary>
  public partial class DsiDataLinkTest : UserControl
  {
    #region ... Variables ...
    /// <summary>
    /// Set only by the parameterized constructor; port listing and port selection read it, so the
    /// page needs that constructor.
    /// </summary>
    private IDsiNode m_dsiNode;

    /// <summary>
    /// Reassigned on every port selection; it is null when the selected port's module has no comm
    /// IO data, and UpdateCommSection checks for that.
    /// </summary>
    private IHsDsiCommIoClass m_hsdsiCommIo;

    /// <summary>
    /// Reassigned on every port selection; it is null when the selected port's module has no host
    /// IO data.
    /// </summary>
    private IHsDsiHostIoClass m_hsdsiHostIo;
    /// <summary>
    /// Closed in PortSelect before a new updater replaces it, so only one host updater runs at a
    /// time.
    /// </summary>
    private MultiUpdater m_hostUpdater;
    private MultiUpdater m_commUpdater;
    private DsiParSelClientManager m_manager;
    /// <summary>
    /// Cleared by every ReloadData and set by DataLink_SelectionChanged, so the popup only acts on
    /// a row picked since the last refresh.
    /// </summary>
    private IStdDriveDatalinkValue m_currentDataLink;
    #endregion

    #region ... Constructor ...
    public DsiDataLinkTest()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Constructs this object
    /// </summary>
    public DsiDataLinkTest(IDsiNode dsiNode)
      : this()
    {
      m_dsiNode = dsiNode;
      // The browser type is set before the manager initializes the DIB control.
      DIB.BrowserType = "tag";
      m_manager = new DsiParSelClientManager(m_dsiNode);
      DataContext = new object();
      m_manager.InitializeDIBControlOnStartup(DIB, new StringBuilder());
      m_manager.InitialLaunchString = "hi__";
      // Drilling in moves keyboard focus back to the DIB.
      m_manager.DrilledIn += DibManager_DrilledIn;
      IsVisibleChanged += DsiDataLinkTest_IsVisibleChanged;

      // All six grids share one column handler, so each grid hides the same Data column.
      InputCommDataLinks.AutoGeneratingColumn += DataLink_AutoGeneratingColumn;
      InputHostDriveDataLinks.AutoGeneratingColumn += DataLink_AutoGeneratingColumn;
      InputHostOptionDataLinks.AutoGeneratingColumn += DataLink_AutoGeneratingColumn;
      OutputCommDataLinks.AutoGeneratingColumn += DataLink_AutoGeneratingColumn;
      OutputHostDriveDataLinks.AutoGeneratingColumn += DataLink_AutoGeneratingColumn;
      OutputHostOptionDataLinks.AutoGeneratingColumn += DataLink_AutoGeneratingColumn;
    }

    private void DibManager_DrilledIn(object sender, EventArgs e)
    {
      DibContainer.Focus();
      // The container takes focus first. The DIB's own focus is queued at DataBind priority, so it
      // runs after pending work of higher priority has finished.
      Dispatcher.BeginInvoke(new Action(() => DIB.Focus()), System.Windows.Threading.DispatcherPriority.DataBind);
    }
    #endregion

    private void DataLink_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
      // Data holds the live link object. Cancelling its column leaves only the string and ID
      // columns.
      if (e.PropertyName == "Data")
        e.Cancel = true;
    }

    /// <summary>
    /// Runs once for the type, before the first instance is created, so the license is set before
    /// any Xceed control is built.
    /// </summary>
    static DsiDataLinkTest()
    {
      TorvaZa.UI.XceedDeploymentLicense.SetLicense();
    }

    /// <summary>
    /// Refreshes the port list when the page becomes visible.
    /// </summary>
    public void DsiDataLinkTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (IsVisible)
      {
        // The port keys are read again each time the page is shown. Refresh makes the list pick up
        // keys added since the last visit.
        Ports.ItemsSource = m_dsiNode.Ports.Keys;
        Ports.Items.Refresh();
      }
    }
    
    private void DIB_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if ((bool)e.NewValue)
      {
        // The DIB is initialized again with the manager every time it becomes visible.
        DIB.Initialize(m_manager, new DataItemBrowserContext.CreateBuilder().Build(), String.Empty);
      }
    }

    #region >> User Interface Events <<
    /// <summary>
    /// Parses the selected port key with the current culture; for example, the text "3" becomes
    /// byte 3, which is used to index the node's ports.
    /// </summary>
    private void PortSelect(object sender, SelectionChangedEventArgs e)
    {
      // Closing the old updaters first stops callbacks for the previous port from reloading the
      // grids.
      if (m_hostUpdater != null)
        m_hostUpdater.Close();
      if (m_commUpdater != null)
        m_commUpdater.Close();

      ((IModuleNode)m_dsiNode.Ports[byte.Parse(Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)]).Data.TryGetValue<IHsDsiCommIoClass>(out m_hsdsiCommIo);
      if (m_hsdsiCommIo.IsNull())
      {
        NotSupportedCommIO.Visibility = Visibility.Visible;
        DataDisplayCommIO.Visibility = Visibility.Hidden;
      }
      else
      {
        NotSupportedCommIO.Visibility = Visibility.Hidden;
        DataDisplayCommIO.Visibility = Visibility.Visible;

        SetupCommUpdater();
      }

      ((IModuleNode)m_dsiNode.Ports[byte.Parse(Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)]).Data.TryGetValue<IHsDsiHostIoClass>(out m_hsdsiHostIo);
      if (m_hsdsiHostIo.IsNull())
      {
        NotSupportedHostIO.Visibility = Visibility.Visible;
        DataDisplayHostIO.Visibility = Visibility.Hidden;
      }
      else
      {
        NotSupportedHostIO.Visibility = Visibility.Hidden;
        DataDisplayHostIO.Visibility = Visibility.Visible;

        SetupHostUpdater();
      }

      // Fills the grids at once instead of waiting for the first change callback.
      ReloadData();
    }

    private void SetupHostUpdater()
    {
      m_hostUpdater = new MultiUpdater(m_dsiNode);
      m_hostUpdater.Update += CommUpdated;
      // With OnlyChanged, callbacks fire for changed items. Each callback rebuilds all six grids.
      m_hostUpdater.CallbackData = CallbackData.OnlyChanged;
      // All four host link lists are watched, so a change in any of them refreshes the page.
      m_hostUpdater.Items.AddRange(m_hsdsiHostIo.ToDriveDrvDatalinks);
      m_hostUpdater.Items.AddRange(m_hsdsiHostIo.ToDriveOptDatalinks);
      m_hostUpdater.Items.AddRange(m_hsdsiHostIo.ToNetworkDrvDatalinks);
      m_hostUpdater.Items.AddRange(m_hsdsiHostIo.ToNetworkOptDatalinks);
    }

    private void SetupCommUpdater()
    {
      m_commUpdater = new MultiUpdater(m_dsiNode);
      m_commUpdater.Update += CommUpdated;
      m_commUpdater.CallbackData = CallbackData.OnlyChanged;
      m_commUpdater.Items.AddRange(m_hsdsiCommIo.ToDeviceDatalinks);
      m_commUpdater.Items.AddRange(m_hsdsiCommIo.ToNetworkDatalinks);
    }

    private void CommUpdated(object sender, UpdaterEventArgs e)
    {
      ReloadData();
    }

    private void ReloadData()
    {
      // The grids get new row objects below, so the old selection and the popup no longer apply.
      m_currentDataLink = null;
      headerPopupControl.Visibility = Visibility.Hidden;
      UpdateHostSection();
      UpdateCommSection();
    }
    #endregion
    
    #region >> Private Methods <<
    
    /// <summary>
    /// Builds one row per link, in source order. LinkedParameterID comes from the link's data value
    /// and DataLinkString from its ToString.
    /// </summary>
    private List<DataLinkContext> CreateDataContext(IList<IStdDriveDatalinkValue> sourceList)
    {
      var newList = new List<DataLinkContext>();
      foreach (var item in sourceList)
      {
        newList.Add(new DataLinkContext { 
          LinkedParameterID = item.Data.Value, 
          Description = item.Description, 
          Data = item, 
          DataLinkString = item.ToString() });
      }
      return newList;
    }

    /// <summary>
    /// Copies the read-only list so the IList overload can build the rows.
    /// </summary>
    private List<DataLinkContext> CreateDataContext(IReadOnlyList<IStdDriveDatalinkValue> readOnlyList)
    {
      return CreateDataContext((IList<IStdDriveDatalinkValue>)readOnlyList.ToList());
    }


    private void UpdateCommSection()
    {
      if (m_hsdsiCommIo.IsNull())
        return;
      // Links to the device fill the input grid; links to the network fill the output grid.
      var inputDatalinks = CreateDataContext(m_hsdsiCommIo.ToDeviceDatalinks);
      InputCommDataLinks.ItemsSource = inputDatalinks;
      var outputDatalinks = CreateDataContext(m_hsdsiCommIo.ToNetworkDatalinks);
      OutputCommDataLinks.ItemsSource = outputDatalinks;
    }

    private void UpdateHostSection()
    {
      if (m_hsdsiHostIo.IsNull())
        return;
      // The host lists split in the same way, and also into drive links and option links.
      var inputDatalinks = CreateDataContext(m_hsdsiHostIo.ToDriveDrvDatalinks);
      InputHostDriveDataLinks.ItemsSource = inputDatalinks;
      var outputDatalinks = CreateDataContext(m_hsdsiHostIo.ToNetworkDrvDatalinks);
      OutputHostDriveDataLinks.ItemsSource = outputDatalinks;
      var inputOptDatalinks = CreateDataContext(m_hsdsiHostIo.ToDriveOptDatalinks);
      InputHostOptionDataLinks.ItemsSource = inputOptDatalinks;
      var outputOptDatalinks = CreateDataContext(m_hsdsiHostIo.ToNetworkOptDatalinks);
      OutputHostOptionDataLinks.ItemsSource = outputOptDatalinks;
    }
    #endregion

    private async void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
    {
      headerPopupControl.IsDropDownOpen = false;
      // Turns the browser's selected item into a parameter item, then looks up the uint that the
      // current link maps it to.
      var dataItem = (sender as DataItemBrowser).SelectedDataItemBase.GetParameterItem();
      uint value = 0;
      m_currentDataLink.TryGetValue(dataItem, out value);
      // The write is awaited before ReloadData, so the grids are rebuilt after the new value has
      // been written.
      await m_currentDataLink.WriteAsync(value);

      ReloadData();
    }

    private void OpenDIB_Clicked(object sender, RoutedEventArgs e)
    {
      // Does nothing without a selected row. Otherwise the keys of the link's legal values become
      // the browser's allowed items, and the link's default string is shown as the disabled text.
      if (m_currentDataLink != null)
      {
        m_manager.LegalValues = GetLegalValues().Keys;
        m_manager.DisabledText = m_currentDataLink.Default.String;
        headerPopupControl.IsDropDownOpen = true;
      }
    }

    /// <summary>
    /// Wraps each legal parameter key in a DataItemBase for the browser, keeping its uint value.
    /// </summary>
    private Dictionary<DataItemBase, uint> GetLegalValues()
    {
      var newDict = new Dictionary<DataItemBase, uint>();

      var pars = m_currentDataLink.GetLegalValues();
      foreach (var par in pars)
      {
        var newDib = new DataItemBase();
        newDib.SetParameterItem(par.Key);
        newDict.Add(newDib, par.Value);
      }

      return newDict;
    }

    private void DataLink_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Shared by all six grids; the sender tells which grid's selection changed.
      var host = sender as DataGrid;
      var selectedItem = host.SelectedItem as DataLinkContext;
      m_currentDataLink = null;
      if (selectedItem != null)
      {
        headerPopupControl.Visibility = Visibility.Visible;
        m_currentDataLink = selectedItem.Data;
      }
      else
      {
        headerPopupControl.Visibility = Visibility.Hidden;
      }
    }

    private void HideDL_Click(object sender, RoutedEventArgs e)
    {
      // Blocks the controller parameter set, using a Result built with fixed test text.
      m_hsdsiCommIo.BlockParameters(IoParameterSetType.Controller, new Result("Fake error for test page", "Test fake error", "Test fake error"));
    }

    private void UploadDL_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // The token is disposed once the read returns. Any exception becomes a Result shown in a
        // message box.
        using (var task = new TaskToken())
        {
          // Reads all configuration records for this IO object's data GUID.
          m_hsdsiCommIo.DeviceInfo.UploadPort.Read(task, m_hsdsiCommIo.DataGuid, RecordTypes.AllConfig);
        }
      }
      catch(Exception ex)
      {
        var errResult = new ErrorMessage(ex.GetAsResult());
        BasicMessageHelper.ShowMessageBox(errResult);
      }
    }

    private void DownloadDL_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        using (var task = new TaskToken())
        {
          // Writes this IO object's data GUID through the download port, with the same error
          // handling as the upload.
          m_hsdsiCommIo.DeviceInfo.DownloadPort.Write(task, m_hsdsiCommIo.DataGuid);
        }
      }
      catch (Exception ex)
      {
        var errResult = new ErrorMessage(ex.GetAsResult());
        BasicMessageHelper.ShowMessageBox(errResult);
      }
    }

    private void CopyDL_Click(object sender, RoutedEventArgs e)
    {
      var adapter = new HsDsiCommIoLiveIuxmlAdapter();
      // Takes the cached configuration NVS record for this IO object's data GUID.
      var data = m_hsdsiCommIo.Owner.RecordCacheAdapters[m_hsdsiCommIo.DataGuid].GetData(RecordTypes.ConfigNvsData, GetLiveDataOptions.None);

      var ms = new MemoryStream();
      Encoding encoding;
      using (var writer = XmlHelper.GetStandardWriter(ms))
      {
        // The encoding is captured while the writer is open, so the bytes are decoded with the
        // same encoding they were written in.
        encoding = writer.Settings.Encoding;
        // The wrapping "start" element gives the adapter's output a single root element.
        writer.WriteStartElement("start");
        adapter.SaveData(data, writer);
        writer.WriteEndElement();
      }
      // ToArray holds only the bytes written, so no unused capacity of the backing array is
      // decoded into the clipboard text.
      System.Windows.Clipboard.SetText(encoding.GetString(ms.ToArray()));
    }

    private void PasteDL_Click(object sender, RoutedEventArgs e)
    {
      var adapter = new HsDsiCommIoLiveIuxmlAdapter();
      var data = System.Windows.Clipboard.GetText();
      RecordInfo info;

      // The clipboard text is turned into UTF-8 bytes before being parsed back into a RecordInfo
      // by the same adapter type that Copy uses.
      var ms = new MemoryStream(Encoding.UTF8.GetBytes(data));
      using (var reader = XmlHelper.GetStandardReader(ms))
      {
        info = adapter.LoadData(new XmlReaderEx(reader));
      }

      using (var dataSet = new UpdatedDataSet(m_dsiNode))
      {
        // Stores the pasted record in the same record cache entry that Copy reads from, stamped
        // with the current UTC time. The data set is disposed once SetData returns.
        m_hsdsiCommIo.Owner.RecordCacheAdapters[m_hsdsiCommIo.DataGuid].SetData(info, SetLiveDataOptions.None, System.DateTime.UtcNow, dataSet);
      }
    }

    class DataLinkContext
    {
      public string DataLinkString
      {
        get;
        set;
      }
      public string Description
      {
        get;
        set;
      }
      public uint LinkedParameterID
      {
        get;
        set;
      }

      public IStdDriveDatalinkValue Data
      {
        get;
        set;
      }
    }
  }
}
