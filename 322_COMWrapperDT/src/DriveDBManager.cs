/*
 * Creates three COM objects from the drive database library (a database manager, a schema manager
 * and a communication setup object) and wraps their calls in methods that return integer status
 * codes with out values. Offline schemas are built from brand, family, configuration and revision
 * codes. Online schemas are built from a device path that BrowseForDevice obtains and
 * CreateOnlineSchema consumes. The schema instance numbers produced here are the handles that
 * AddPort and Destroy take, and Dispose releases all three objects.
 */
namespace COMWrapperDT
{
  using System;
  using System.Collections.Generic;
  using Interop.RADrvDBMgr;

  /// <summary>
  /// Wrapper for Drive tools database manager.
  /// </summary>
  public class DriveDBManager
  {
    #region Constructor

    public DriveDBManager()
    {
      Initialize();
    }

    #endregion

    #region Member functions

    /// <summary>
    /// If any creation throws, all three fields are nulled together, so the methods that check
    /// their field return -1 or -5 instead of working with a partial set.
    /// </summary>
    private void Initialize()
    {
      try
      {
        this.m_IRADriveDBManager = new RADriveDBManagerClass() as IRADriveDBManager;
        this.m_IRADrvSchemaManObj = new RADriveSchemaManagerClass() as IRADriveSchemaManager;
        this.m_IRADriveCommSetup = new RADriveCommSetupClass() as IRADriveCommSetup;
      }
      catch (Exception ex)
      {
        Console.WriteLine("Unexpected COM exception: " + ex.Message);
        m_IRADriveDBManager = null;
        m_IRADrvSchemaManObj = null;
        m_IRADriveCommSetup = null;
      }
    }

    /// <summary>
    /// The COM result is a semicolon-separated list of code and text pairs. For example, "12;Name
    /// A;15;Name B;" splits into five tokens; the loop visits indices 0 and 2 and yields codes 12
    /// and 15 with their names. A trailing unpaired token is ignored, and a pair whose code is not
    /// an integer is dropped whole. Both out lists are created first, so they are empty, not null,
    /// on the -1 path.
    /// </summary>
    public int GetConfigCodeList(int BrandCode, int LanguageCode, int DeviceFamilyCode,
      int CustomCode, int MajorRev, int MinorRev,
      out List<int> ConfigCodes, out List<string> ConfigStrings)
    {
      ConfigCodes = new List<int>();
      ConfigStrings = new List<string>();

      if (this.m_IRADriveDBManager == null)
        return -1;

      string list;

      this.m_IRADriveDBManager.GetConfigCodeList(BrandCode, LanguageCode, DeviceFamilyCode,
        CustomCode, MajorRev, MinorRev, out list);

      string[] tokens = list.Split(new string[] { ";" }, StringSplitOptions.None);

      for (int i = 0; i < tokens.Length - 1; i += 2)
      {
        int value;

        if (Int32.TryParse(tokens[i], out value))
        {
          ConfigCodes.Add(value);
          ConfigStrings.Add(tokens[i + 1]);
        }
      }

      return 0;
    }

    /// <summary>
    /// SchemaInstance stays -1 when the schema manager is missing; otherwise it holds whatever the
    /// COM call produced, and 0 is returned without inspecting that value.
    /// </summary>
    public int CreateSchemaInstance(int BrandCode, int LanguageCode, int DeviceFamilyCode,
      int ConfigCode, int CustomCode, int MajorRev, int MinorRev,
      out int SchemaInstance)
    {
      SchemaInstance = -1;

      if (this.m_IRADrvSchemaManObj == null)
        return -1;

      int schemaInstance = -1;

      this.m_IRADrvSchemaManObj.ExternalCreateSchemaInstance(BrandCode, LanguageCode, DeviceFamilyCode,
        ConfigCode, CustomCode, MajorRev, MinorRev, out schemaInstance);

      SchemaInstance = schemaInstance;

      return 0;
    }

    /// <summary>
    /// The COM flag is an int, and any nonzero value means the port already existed.
    /// </summary>
    public int AddPort(int SchemaInstance, int PortNumber, int PortSchemaInstance, out bool AlreadyExists)
    {
      AlreadyExists = false;

      if (this.m_IRADrvSchemaManObj == null)
        return -1;

      int alreadyExists;

      this.m_IRADrvSchemaManObj.AddAdapterPort(SchemaInstance, PortNumber, PortSchemaInstance, out alreadyExists);

      AlreadyExists = (alreadyExists != 0);

      return 0;
    }

    /// <summary>
    /// Returns -5 without a communication setup object. It returns -1 with an empty path when the
    /// dialog reports one of the two cancellation codes below or throws, and 0 for any other
    /// response.
    /// </summary>
    public int BrowseForDevice(int parentWindow, bool hideConfig, bool hideSerial, out string path, out string auxCommData)
    {
      path = string.Empty;
      auxCommData = string.Empty;

      if (this.m_IRADriveCommSetup == null)
        return -5; // return dispid not supported

      try
      {
        int response;

        this.m_IRADriveCommSetup.GetCompletePathToTargetHWND(parentWindow, out path, out auxCommData,
          out response);

        if ((response == unchecked((int)0x80070057)) ||
          (response == unchecked((int)0x80004005)))
        {
          // User Cancel or Close
          path = String.Empty; // Force empty path for GUI to show kill
          return -1;
        }

        return 0;
      }
      catch (Exception)
      {
        path = String.Empty; // Force empty path for GUI to show kill
        return -1;
      }
    }

    /// <summary>
    /// Creates an online schema instance from the browse results, then reads its device-accessible
    /// attribute flag; a nonzero flag zeroes the instance number and returns -2. Any exception,
    /// including a NullReferenceException when the schema manager was not created, returns -1, and
    /// schemaInstance keeps any value the creation call already wrote.
    /// </summary>
    public int CreateOnlineSchema(int parentWindow, string path, string auxCommData,
      out int schemaInstance)
    {
      schemaInstance = 0;

      try
      {
        int response;
        this.m_IRADrvSchemaManObj.CreateSchemaInstanceHWND(
          (int)Constants.DeviceTypeType.DeviceTypeType_online,
          path, // browse result here
          auxCommData, // auxiliary communication info here
          (int)Constants.COMlookupType.COMlookupType_serdrive,
          out schemaInstance, out response, parentWindow);

        int attributes;
        this.m_IRADrvSchemaManObj.GetDeviceAttributeFlag(schemaInstance,
          (int)Constants.DeviceAttributeFlagMask.DeviceAttributeFlagMask_deviceAccessible,
          out attributes);

        if (attributes != 0)
        {
          schemaInstance = 0;
          return -2;
        }

        return 0;
      }
      catch (Exception)
      {
        return -1;
      }
    }

    /// <summary>
    /// Destroys a schema instance through SetGenericData with the destroy argument type. There is
    /// no try block, so COM errors reach the caller, and 0 is returned whenever the call completes.
    /// </summary>
    public int Destroy(int SchemaInstance)
    {
      int reserved;

      this.m_IRADrvSchemaManObj.SetGenericData(SchemaInstance,
        (int)Constants.GenericDataArgType.GenericDataArgType_destroyCOMSchemaInstance,
        "", // not needed
        0, // not needed
        out reserved); // not needed

      return 0;
    }

    #endregion

    #region IDisposable members

    /// <summary>
    /// Releases each created wrapper once and nulls it. Afterwards GetConfigCodeList,
    /// CreateSchemaInstance and AddPort return -1, and BrowseForDevice returns -5.
    /// </summary>
    public void Dispose()
    {
      if (m_IRADriveDBManager != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADriveDBManager);
        m_IRADriveDBManager = null;
      }

      if (m_IRADrvSchemaManObj != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvSchemaManObj);
        m_IRADrvSchemaManObj = null;
      }

      if (m_IRADriveCommSetup != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADriveCommSetup);
        m_IRADriveCommSetup = null;
      }
    }

    #endregion

    #region Attributes

    /// <summary>
    /// Drive Database Manager.  Used to open database and get brand, family, config codes.
    /// </summary>
    private IRADriveDBManager m_IRADriveDBManager;

    /// <summary>
    /// Shared by CreateSchemaInstance, AddPort, CreateOnlineSchema and Destroy.
    /// </summary>
    protected IRADriveSchemaManager m_IRADrvSchemaManObj;

    /// <summary>
    /// Read only by BrowseForDevice.
    /// </summary>
    private IRADriveCommSetup m_IRADriveCommSetup;

    #endregion
  }
}
