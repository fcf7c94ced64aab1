using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
  /// <summary>
  /// This class encasulates linking the RSLinxEnterprise RSWho functional user control
  /// </summary>
  public class RSWhoWrapperVM : INotifyPropertyChanged, IDisposable
  {
    private Action<string> m_selectionChangedCallback;
    private AggregateCatalog m_catalog;
    private CompositionContainer m_container;

    /// <summary>
    /// RSWho class constructor
    /// </summary>
    /// <param name="selectionChangedCallback"></param>
    public RSWhoWrapperVM(Action<string> selectionChangedCallback)
    {
      // Find the Who Brose path name from the registry, if not found we return leaving RSWho blank.
      string directoryFolder = GetRegistryValue(@"Software\Fenlevio Software\Who Browser", "WhoBrowser Path");
      // When the browser is not installed, construction stops here. PluginView stays null, the
      // callback is not stored, and the container is never created.
      if (String.IsNullOrEmpty(directoryFolder))
      {
        return;
      }

      // Where do we look for the files
      m_catalog = new AggregateCatalog();
      // This assembly and the browser's install folder are both scanned, so the "LinxEWhoBrowser"
      // export may come from either.
      m_catalog.Catalogs.Add(new AssemblyCatalog(typeof(RSWhoWrapperVM).Assembly));
      m_catalog.Catalogs.Add(new DirectoryCatalog(directoryFolder));

      // Compose the parts into the container. This is where the references are populated.
      m_container = new CompositionContainer(m_catalog);
      // Fills PluginView. A missing or duplicate "LinxEWhoBrowser" export makes composition throw
      // here.
      AttributedModelServices.ComposeParts(m_container, this);

      // Save the delegate for selecting a new value
      m_selectionChangedCallback = selectionChangedCallback;
    }

    /// <summary>
    /// Load the Who Browser object.
    /// </summary>
    [Import("LinxEWhoBrowser")]
    public object PluginView { get; set; }

    /// <summary>
    /// We can select, but we only need to enable when the user has selected a node
    /// </summary>
    public void InitDelegates()
    {
      RegisterSelectedNodeCallback();
    }

    /// <summary>
    /// Handel the user click of a new path
    /// </summary>
    private void RegisterSelectedNodeCallback()
    {
      if (PluginView == null) return;   // No objects found.

      // Observed Who Browser Assembly.DLL Binary only has a SelectedNodeChanged Event !!!
      EventInfo selectedNodeChangedEvent = PluginView.GetType().GetEvent("SelectedNodeChanged");
      MethodInfo insertInfo = typeof(RSWhoWrapperVM).GetMethod("HandleSelectionChanged", BindingFlags.NonPublic | BindingFlags.Instance);
      Delegate handler = Delegate.CreateDelegate(selectedNodeChangedEvent.EventHandlerType, this, insertInfo);
      selectedNodeChangedEvent.AddEventHandler(PluginView, handler);
    }

    /// <summary>
    /// Process the user click of a new path
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleSelectionChanged(object sender, EventArgs e)
    {
      // Get the path
      object messageObj = e.GetType().GetProperty("Message").GetValue(e, null);
      string path = messageObj as string;
      if (path == null) return;

      // Invoke the callback
      if (m_selectionChangedCallback != null) m_selectionChangedCallback(path);
    }

    /// <summary>
    /// The path from the workstation to the node
    /// </summary>
    public string SelectedNodePath
    {
      get
      {
        // This throws when no browser plugin was loaded, since PluginView is null. Each getter
        // below has the same precondition.
        Type pluginType = PluginView.GetType();
        MethodInfo methodPath = pluginType.GetMethod("GetBrowseNodePath");

        object[] args = new object[0];
        Object path = methodPath.Invoke(PluginView, args);

        return path as string;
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
        Type pluginType = PluginView.GetType();
        // Documented as GetOnlineNicknameToSelection, but our installed Who DLL is different.  This reflection will insure that we don't throw if the names are different in the future.
        MethodInfo methodNickname = pluginType.GetMethod("GetOnlineNameToSelection");

        object[] args = new object[0];
        Object nickname = methodNickname.Invoke(PluginView, args);

        return nickname as string;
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
        Type pluginType = PluginView.GetType();
        // Documented as GetClassNicknameToSelection, but our installed Who DLL is different.  This reflection will insure that we don't throw if the names are different in the future.
        MethodInfo methodNickname = pluginType.GetMethod("GetClassNameToSelection");

        object[] args = new object[0];
        Object nickname = methodNickname.Invoke(PluginView, args);

        return nickname as string;
      }
    }

    /// <summary>
    /// Vendor code is a unique number assigned by ODVA
    /// </summary>
    public uint DeviceVendorCode
    {
      get
      {
        string vendor;
        if (GetDeviceProperty(this.SelectedNodePath, "VendorId", out vendor))
        {
          uint deviceVendorCode;
          // VendorId is parsed as decimal text. A missing or non-numeric value gives 0, and that 0
          // still goes into the dependency key.
          if (uint.TryParse(vendor, out deviceVendorCode))
          {
            return deviceVendorCode;
          }
        }
        return 0;   // if something went wrong.
      }
    }

    /// <summary>
    /// Device type = AB device type, STD uses = 0, EXT = 65
    /// </summary>
    public uint DeviceProductType
    {
      get
      {
        Type pluginType = PluginView.GetType();

        // Find a method in the Who Browser DLL
        MethodInfo methodDeviceProductType = pluginType.GetMethod("GetDeviceProductType");

        object[] args = new object[0];
        Object deviceProductType = methodDeviceProductType.Invoke(PluginView, args);

        uint deviceProductTypeUint;
        // A non-string or non-numeric result, including null, maps to 0.
        if (uint.TryParse(deviceProductType as string, out deviceProductTypeUint))
        {
          return deviceProductTypeUint;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Device product code uniquely identifies device models
    /// </summary>
    public uint DeviceProductCode
    {
      get
      {
        Type pluginType = PluginView.GetType();

        // Find a method in the Who Browser DLL
        MethodInfo methodDeviceProductCode = pluginType.GetMethod("GetDeviceProductCode");

        object[] args = new object[0];
        Object deviceProductCode = methodDeviceProductCode.Invoke(PluginView, args);

        uint deviceProductTypeCodeUint;
        if (uint.TryParse(deviceProductCode as string, out deviceProductTypeCodeUint))
        {
          return deviceProductTypeCodeUint;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Device functional revision, AVAILABLE until CPL logic detects an exception
    /// </summary>
    public uint DeviceMajorRevision
    {
      get
      {
        Type pluginType = PluginView.GetType();

        // Find a method in the Who Browser DLL
        MethodInfo methodDeviceMajorRevision = pluginType.GetMethod("GetDeviceMajorRevision");

        object[] args = new object[0];
        Object deviceMajorRevision = methodDeviceMajorRevision.Invoke(PluginView, args);

        uint deviceProductMajorRevision;
        if (uint.TryParse(deviceMajorRevision as string, out deviceProductMajorRevision))
        {
          return deviceProductMajorRevision;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Distinguishes major changes, AVAILABLE until CPL logic detects an exception
    /// </summary>
    public uint DeviceMinorRevision
    {
      get
      {
        Type pluginType = PluginView.GetType();

        // Find a method in the Who Browser DLL
        MethodInfo methodDeviceMinorRevision = pluginType.GetMethod("GetDeviceMinorRevision");

        object[] args = new object[0];
        Object deviceMinorRevision = methodDeviceMinorRevision.Invoke(PluginView, args);

        uint deviceProductMinorRevision;
        if (uint.TryParse(deviceMinorRevision as string, out deviceProductMinorRevision))
        {
          return deviceProductMinorRevision;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// The caller must know what property name to request, the RSLE SDK does not have a list of what is valid.
    /// Caller must check value for null.  Throws only when  there is a plugin error.
    /// </summary>
    public bool GetDeviceProperty(string devicePath, string propertyName, out string value)
    {
      Type pluginType = PluginView.GetType();
      MethodInfo methodDeviceProperty = pluginType.GetMethod("GetDeviceProperty");

      // The third slot is the out parameter. Reflection writes the plugin's value back into
      // args[2].
      object[] args = new object[3] { devicePath, propertyName, string.Empty };
      Object result = methodDeviceProperty.Invoke(PluginView, args);     // Always passes the network browser path

      // A plugin method that does not return bool is treated as failure, with an empty value.
      if (result is bool)
      {
        value = (string)args[2];
        return (bool)result;
      }
      else
      {
        value = string.Empty;
        return false;
      }
    }

    /// <summary>
    /// Launch the app with RSLinx context, like Studio5000 or RSLogix5k, etc.
    /// </summary>
    /// <param name="path">Path to the device</param>
    /// <returns>Empty is no error</returns>
    public string LaunchWithContext(string path)
    {
      // Returns empty when there is no path or no plugin, the same as the no-error result.
      if (path == null || this.PluginView == null) return string.Empty;

      Type pluginType = PluginView.GetType();
      MethodInfo methodDoObjectContext = pluginType.GetMethod("LaunchContext");
      object[] args = new object[1] { path };
      Object result = methodDoObjectContext.Invoke(this.PluginView, args);     // Always passes the network browser path

      string retVal = result as string;
      return retVal;
    }

    /// <summary>
    /// Get the installed version of the RSLinx Who Browser control
    /// </summary>
    /// <param name="subkeyName">Registry key loaction</param>
    /// <param name="valueName">Value name to check</param>
    /// <returns></returns>
    public static string GetRegistryValue(string subkeyName, string valueName)
    {
      try
      {
        // The key is read from the local machine hive. A missing key, a missing value or a
        // non-string value all give empty.
        using (RegistryKey subkey = Registry.LocalMachine.OpenSubKey(subkeyName))
        {
          if (subkey != null)
          {
            object valueObj = subkey.GetValue(valueName);
            string value = valueObj as string;
            if (value != null)
            {
              return value;
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Instance.Error("An exception occurred while reading Who Browser folder from the registry", e);
        // Swallow exception here so the caller can continue without the Who Browser
      }

      return string.Empty;
    }


    #region INotifyPropertyChanged Members

    /// <summary>
    /// Notify the GUI that a property on this object changed and the GUI should refresh.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Invoke the PropertyChanged notification
    /// </summary>
    /// <param name="propertyName"></param>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region IDisposable Support

    // This code added to correctly implement the disposable pattern.
    private bool m_disposed = false; // To detect redundant calls

    /// <summary>
    /// Dispose any state of this object, due to CA2213 and Debug builds we need to inherit and call this
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
      if (!m_disposed)
      {
        if (disposing)
        {
          // dispose managed state (managed objects).
          if (m_container != null)
            m_container.Dispose();

          // The container goes first because it was built over the catalog.
          if (m_catalog != null)
            m_catalog.Dispose();
        }

        m_disposed = true;
      }
    }

    /// <summary>
    /// Implement the IDisposable interface
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
