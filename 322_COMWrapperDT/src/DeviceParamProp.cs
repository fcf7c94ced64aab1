/*
 * Opens a device parameter's properties window through a COM object and turns a ParameterType into
 * option bits with the help of PortDeviceInfo. The constructor creates the COM object, and
 * ShowParameterProperties uses it with the stored schema instance numbers. Dispose releases the
 * object, after which ShowParameterProperties returns -1 for any type it accepts.
 */
namespace COMWrapperDT
{
  using System;
  using System.Runtime.InteropServices;
  using ZenmeTro;

  public class DeviceParamProp
  {
    #region constructor

    /// <summary>
    /// Uses the data schema instance as the display schema instance as well; the four-argument
    /// constructor lets the two differ.
    /// </summary>
    public DeviceParamProp(int nPortNumber,
                           int nSchemaInstanceNumber,
                           PortDeviceInfo portDevice)
    {
      m_nSchemaInstanceNumber = nSchemaInstanceNumber;
      m_nDisplaySchemaInstanceNumber = nSchemaInstanceNumber;
      m_nPortNumber = nPortNumber;

      try
      {
        m_PortDeviceInfo = portDevice;

        m_IRADrvParamProperties
          = new Interop.RADrvParmPropertiesLib.RADriveParmPropertiesClass() as Interop.RADrvParmPropertiesLib.IRADriveParmProperties;
      }
      catch (Exception ex)
      {
        // A failed creation leaves the COM field null, so ShowParameterProperties later returns
        // -1.
        Console.WriteLine("Unexpected COM exception: " + ex.Message);
        m_IRADrvParamProperties = null;
      }
    }

    public DeviceParamProp(int nPortNumber,
                           int nSchemaInstanceNumber,
                           int nDisplaySchemaInstanceNumber,
                           PortDeviceInfo portDevice)
    {
      m_nSchemaInstanceNumber = nSchemaInstanceNumber;
      m_nDisplaySchemaInstanceNumber = nDisplaySchemaInstanceNumber;
      m_nPortNumber = nPortNumber;

      try
      {
        m_PortDeviceInfo = portDevice;

        m_IRADrvParamProperties
          = new Interop.RADrvParmPropertiesLib.RADriveParmPropertiesClass() as Interop.RADrvParmPropertiesLib.IRADriveParmProperties;
      }
      catch (Exception ex)
      {
        Console.WriteLine("Unexpected COM exception: " + ex.Message);
        m_IRADrvParamProperties = null;
      }
    }
    #endregion

    #region member functions

    /// <summary>
    /// Option bits combine by OR: Logix adds 1, virtual adds 64, diagnostic adds 4 and real adds
    /// nothing, so a Logix virtual parameter passes 65 and a non-Logix real one passes 0. Virtual
    /// is tested before diagnostic and real, and a type matching none returns -1 before the COM
    /// object is touched. The response written by the COM call is discarded, so a return of 0 only
    /// means the call returned.
    /// </summary>
    public int ShowParameterProperties(int nNumber,
                                       ParameterType type,
                                       bool bIsLogix)
    {
      OptionBits enOptions = bIsLogix ? OptionBits.Logix5000 : 0;

      if (m_PortDeviceInfo.UseVirtual(type))
      {
        enOptions |= OptionBits.VirtualParameter;
      }
      else
      {
        if (m_PortDeviceInfo.UseDiagnostic(type))
        {
          enOptions |= OptionBits.DiagnosticList;
        }
        else
        {
          if (m_PortDeviceInfo.UseReal(type))
          {
            enOptions |= OptionBits.RealParameter;
          }
          else
          {
            return -1;
          }
        }
      }

      int nResponse = 0;
      if (m_IRADrvParamProperties != null)
      {
        // Attempt to use the overload support UI localization

        try
        {
          // Any exception from this call, not only a missing method, triggers the older call. The
          // older call receives no display schema instance, and an exception from it propagates to
          // the caller.
          m_IRADrvParamProperties.OpenPropertiesWindowLanguage(
            m_nSchemaInstanceNumber,
            m_nDisplaySchemaInstanceNumber,
            nNumber,
            ref nResponse,
            0,
            (int)enOptions);
        }
        catch
        {
          // Probably not the newer version exposing the overloaded definition

          m_IRADrvParamProperties.OpenPropertiesWindow(
            m_nSchemaInstanceNumber,
            nNumber,
            ref nResponse,
            0,
            (int)enOptions);
        }

        return 0;
      }
      return -1;
    }
    #endregion

    #region entities

    /// <summary>
    /// Members with value 0 name the default of each bit, so OR-ing them changes nothing; the
    /// others are distinct powers of two (1, 2, 4, 16 and 64).
    /// </summary>
    private enum OptionBits : int
    {
      DriveTools = 0,
      Logix5000 = 1,
      Hydra = 2,

      ParameterList = 0,
      DiagnosticList = 4,

      UseDefaultLanguage = 0,
      UseLangSchema = 16,

      RealParameter = 0,
      VirtualParameter = 64
    };
    #endregion

    #region Property functions

    public int PortNumber
    {
      get
      {
        return m_nPortNumber;
      }
    }

    public int SchemaInstanceNumber
    {
      get
      {
        return m_nSchemaInstanceNumber;
      }
    }

    public int DisplaySchemaInstanceNumber
    {
      get
      {
        return m_nDisplaySchemaInstanceNumber;
      }
    }
    #endregion

    #region IDisposable member

    /// <summary>
    /// Releases the COM wrapper once; later calls find the field null and do nothing.
    /// </summary>
    public void Dispose()
    {
      if (m_IRADrvParamProperties != null)
      {
        Marshal.ReleaseComObject(m_IRADrvParamProperties);
        m_IRADrvParamProperties = null;
      }
    }
    #endregion

    # region Attributes

    protected int m_nSchemaInstanceNumber;
    /// <summary>
    /// Passed only to the language-aware properties call.
    /// </summary>
    protected int m_nDisplaySchemaInstanceNumber;

    protected int m_nPortNumber;
    protected Interop.RADrvParmPropertiesLib.IRADriveParmProperties m_IRADrvParamProperties;

    private PortDeviceInfo m_PortDeviceInfo;

    #endregion
  }
}
