using System;
using System.Windows.Controls;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
  /// <summary>
  /// Interaction logic for RSWhoWrapper.xaml
  /// </summary>
  public sealed partial class RSWhoWrapper : UserControl, IDisposable
  {
    private RSWhoWrapperVM m_rswhoWrapperVM;
    private bool m_disposed = false; // To detect redundant calls

    /// <summary>
    /// Constructor
    /// </summary>
    public RSWhoWrapper()
    {
      InitializeComponent();

      if (WpfDesign.IsDesignMode)
      {
        // Designer support code here
      }
      else
      {
        // Skipped in the designer because the view model reads the registry and loads plugin
        // assemblies. In design mode the view model stays null, and every property below would
        // throw.
        m_rswhoWrapperVM = new RSWhoWrapperVM(OnSelectionChanged);
        this.DataContext = m_rswhoWrapperVM;
        // Called after DataContext is set. It does nothing when no browser plugin was imported.
        m_rswhoWrapperVM.InitDelegates();
      }

    }

    private void OnSelectionChanged(string path)
    {
      // The wrapper is passed as sender, so handlers never see the plugin object itself.
      if (SelectionChanged != null) SelectionChanged(this, new EventArgs<string>(path));
    }

    /// <summary>
    /// RSWho has raised an event that the user has chosen a new path
    /// </summary>
    public event EventHandler<EventArgs<string>> SelectionChanged;

    /// <summary>
    /// The path from the workstation to the node
    /// </summary>
    public string SelectedNodePath
    {
      get
      {
        // These properties all forward to the view model, which reads them by reflection on every
        // call. Values are not cached and reflect the browser's current selection.
        return m_rswhoWrapperVM.SelectedNodePath;
      }
    }

    /// <summary>
    /// Complete device name as found on the network, may be altered by the user
    /// May be different from ClassNameToSelection
    /// </summary>
    public string OnlineNameToSelection
    {
      get
      {
        return m_rswhoWrapperVM.OnlineNameToSelection;
      }
    }

    /// <summary>
    /// Device type name, read-only, usually not prefaced by user defined device name or description
    /// May be different from OnlineNameToSelection
    /// </summary>
    public string ClassNameToSelection
    {
      get
      {
        return m_rswhoWrapperVM.ClassNameToSelection;
      }
    }

    /// <summary>
    /// Unique number get the ODVA vendor
    /// </summary>
    public uint DeviceVendorCode
    {
      get
      {
        return m_rswhoWrapperVM.DeviceVendorCode;
      }
    }

    /// <summary>
    /// Device type = AB device type, STD uses = 0, EXT = 65
    /// </summary>
    public uint DeviceProductType
    {
      get
      {
        return m_rswhoWrapperVM.DeviceProductType;
      }
    }

    /// <summary>
    /// Device product code uniquely identifies device models
    /// </summary>
    public uint DeviceProductCode
    {
      get
      {
        return m_rswhoWrapperVM.DeviceProductCode;
      }
    }

    /// <summary>
    /// Device functional revision, AVAILABLE until CPL logic detects an exception
    /// </summary>
    public uint DeviceMajorRevision
    {
      get
      {
        return m_rswhoWrapperVM.DeviceMajorRevision;
      }
    }

    /// <summary>
    /// Distinguishes major changes, AVAILABLE until CPL logic detects an exception
    /// </summary>
    public uint DeviceMinorRevision
    {
      get
      {
        return m_rswhoWrapperVM.DeviceMinorRevision;
      }
    }

    /// <summary>
    /// Get a device property from RSWho Brownser
    /// </summary>
    /// <param name="devicePath"></param>
    /// <param name="propertyName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public bool GetDeviceProperty(string devicePath, string propertyName, out string value)
    {
      return m_rswhoWrapperVM.GetDeviceProperty(devicePath, propertyName, out value);
    }

    #region IDisposable Support

    // This code added to correctly implement the disposable pattern.
    private void Dispose(bool disposing)
    {
      if (!m_disposed)
      {
        if (disposing)
        {
          // dispose managed state (managed objects).
          if (m_rswhoWrapperVM != null) m_rswhoWrapperVM.Dispose();
        }

        // There is no finalizer, so only the disposing path releases anything.
        m_disposed = true;
      }
    }

    /// <summary>
    /// Dispose the objects in this object
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
    }

    #endregion
  }
}
