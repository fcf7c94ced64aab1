/*
 * Provides the base for drive access through the drive data model. The static CreateInstance
 * factories look for marker GUIDs in the module data to choose a DSI or DPI subclass and version,
 * and they return null when the module is null, the client is not IDF or no handled version
 * matches. An instance keeps the module and its node. Its sealed overrides turn the
 * port-and-number calls of the inherited API into ParameterID calls typed RealParameter, or into
 * port-0 calls, which the subclasses implement.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;

using ZenmeTro;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using RA.IDF.GUI.IBaseUserControl;
using LORLEVEX.DrivePresentationModels.PresentationModels;

namespace TalroMex
{
	/// <summary>
	/// Summary description for DeviceAccess.
	/// </summary>
	[Serializable]
  public abstract class DeviceAccessIDF : ZenmeTro.DeviceAccess
	{
    /// <summary>
    /// Success return code, the same 0 that IsDeviceOnline returns and that the forwarding
    /// overloads pass through.
    /// </summary>
    public const int RADSDK_SUCCESS = 0;

    /// <summary>
    /// Set only by the module constructor; the parameterless constructor leaves both fields null.
    /// </summary>
    protected INode m_BaseNode;
    protected IModule m_BaseModule;

    // This is called externally to create a DeviceAccessIDF. This implements a factory method pattern.
    public static new DeviceAccessIDF CreateInstance(IModule idfModule, eClientApp New_eClientApp)
    {
      // Only the IDF client (the drive data model's host) is served; any other client, or a null module, gets null.
      if (null == idfModule || eClientApp.IDF != New_eClientApp )
      {
        return null;
      }

      int version; // Used to filter later versions from earlier ones

      // Dsi sub-class
      try
      {
        // DSI is tried first; a DSI module whose version is not handled yields null here without
        // falling through to the DPI check.
        if (IsModuleTypeDSI(idfModule, out version) == true)
        {
          if (version == 2)
          {
            return new DeviceAccessIDFDsi_v2(idfModule, New_eClientApp);
          }
          else if(version == 1)
          {
            return new DeviceAccessIDFDsi(idfModule, New_eClientApp);
          }
          return null;
        }
      }
      catch (Exception e)
      {
        // An exception during DSI detection or construction is traced, and the DPI check is still
        // tried.
        System.Diagnostics.Trace.WriteLine(e.ToString());
      }
      
      // Dpi sub-class
      try
      {
        if (IsModuleTypeDPI(idfModule, out version) == true) 
        {
          // In this overload only a DPI version above 1 gives an object; version 1 gives null,
          // unlike the overload that takes a host.
          if (version > 1) // Filter out baseclass dpi for <= UDC302 versions
          {
            return new DeviceAccessIDFDpi(idfModule, New_eClientApp);
          }
          return null;
        }
      }
      catch (Exception e)
      {
        System.Diagnostics.Trace.WriteLine(e.ToString());
      }
      return null;
    }

    /// <summary>
    /// Adds the host-dependent variants, DSI version 3 and DPI version 2, which receive udcHost;
    /// the other versions build the same objects as the two-argument overload.
    /// </summary>
    public static new DeviceAccessIDF CreateInstance(IModule idfModule, eClientApp New_eClientApp, IUDCHost udcHost)
    {
      if (null == idfModule || eClientApp.IDF != New_eClientApp)
      {
        return null;
      }

      int version; // Used to filter later versions from earlier ones

      // Dsi sub-class
      try
      {
        if(IsModuleTypeDSI(idfModule, out version) == true)
        {
          // For example, a module carrying the version-3 marker yields DeviceAccessIDFDsi_v3 here
          // but null from the two-argument overload, which handles only versions 1 and 2.
          if (version == 3)
          {
            return new DeviceAccessIDFDsi_v3(idfModule, New_eClientApp, udcHost);
          }
          else if(version == 2)
          {
            return new DeviceAccessIDFDsi_v2(idfModule, New_eClientApp);
          }
          else if(version == 1)
          {
            return new DeviceAccessIDFDsi(idfModule, New_eClientApp);
          }
          return null;
        }
      }
      catch (Exception e)
      {
        System.Diagnostics.Trace.WriteLine(e.ToString());
      }

      // Dpi sub-class
      try
      {
        if (IsModuleTypeDPI(idfModule, out version) == true)
        {
          if (version == 2)
          {
            return new DeviceAccessIDFDpi_v2(idfModule, New_eClientApp, udcHost);
          }
          else if(version == 1)
          {
            return new DeviceAccessIDFDpi(idfModule, New_eClientApp);
          }
          return null;
        }
      }
      catch (Exception e)
      {
        System.Diagnostics.Trace.WriteLine(e.ToString());
      }
      return null;
    }

    /// <summary>
    /// The wizard browser's form: the host application's type stands for the client, number for
    /// number (UdcHostAppType and eClientApp share their numbering).
    /// </summary>
    public static DeviceAccessIDF CreateInstance(IModule idfModule, UdcHostAppType hostApp)
    {
      // The cast relies on the shared numbering, so a host type whose number is not IDF's gets
      // null from the target overload.
      return CreateInstance(idfModule, (eClientApp)hostApp);
    }

    public static DeviceAccessIDF CreateInstance(IModule idfModule, UdcHostAppType hostApp, IUDCHost udcHost)
    {
      return CreateInstance(idfModule, (eClientApp)hostApp, udcHost);
    }

    private static bool IsModuleTypeDSI(IModule idfModule, out int version)
    {
      IModuleData moduleData3;
      IModuleData moduleData;
      IModuleData moduleData2;
      // The markers are checked newest first, so a module carrying several of them reports the
      // highest version. The out data is discarded and only the presence of a marker matters.
      if (true == idfModule.Data.TryGetValue(new Guid("EBB762EF-35D4-41B2-B11F-92401AF34D83"), out moduleData3))
      {
        version = 3;
        return true;
      }
      else if (true == idfModule.Data.TryGetValue(new Guid("46bcb807-5b00-4f0d-9a8c-aec8bebe0bc7"), out moduleData))
      {
        version = 2;
        return true;
      }
      else if (true == idfModule.Data.TryGetValue(new Guid("28b56e22-1679-4f27-807c-65a59dde6a33"), out moduleData2))
      {
        version = 1;
        return true;
      }
      version = 0;
      return false;
    }

    private static bool IsModuleTypeDPI(IModule idfModule, out int version)
    {
      try
      {
        if (IsUDC302PlusThrowIfNot() == true)
        {
          version = 2;
          return true;
        }
      }
      catch
      {
      }

      IModuleData moduleData;
      if (true == idfModule.Data.TryGetValue(new Guid("e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b"), out moduleData))
      {
        version = 1;
        return true;
      }
      version = 0;
      return false;
    }

    private static bool IsUDC302PlusThrowIfNot()
    {
        IUDCHost2 udcHost = null ;
        try
        {
            var dlm = udcHost.DatalinkConfigLocation;
        }
        catch
        {
        }
        return true;

    }

		protected DeviceAccessIDF() : base()
		{
			// Both constructors ask the base class for the highest access level.
			base.AccessLevelSetToHighest = true;
		}

		/// <summary>
		/// Constructor of the base DeviceAccessIDF class.
		/// </summary>
		/// <param name="idfModule"></param>
		/// <param name="New_eClientApp"></param>
		protected DeviceAccessIDF(IModule idfModule, eClientApp New_eClientApp) : base(New_eClientApp) 
		{
      m_BaseModule = idfModule;
      // The node is cached for IsDeviceOnline and for use by subclasses.
      m_BaseNode = idfModule.Node;
			base.AccessLevelSetToHighest = true;
		}

    #region IDeviceAccess Implementation

    /// <summary> 
    /// This method is used to determine if the device is
    /// ReadOnly (Block1 type) or Read/Write.
    /// Returns true or false.
    /// </summary>
    public virtual bool IsDeviceReadOnly()
    {
      // Every device is read/write at this level; subclasses override this to report a read-only
      // device.
      return false;
    }
    #endregion IDeviceAccess Implementation

		#region Sealed Overriden Methods

		// Internally DeviceAccessAlt uses a ParameterID struct as the  main way to
		// ID a parameter. But at this level adaptors might be calling the method with numbers instead; conver to ParamID.

    public sealed override int ConvertParameterInternalValueToEngineer(
      int      nPortValue,
      int      nParameterNumber,
      int      nParameterValue,
      out string strParameterEngineerValue
    )
    {
      // Port and parameter number are wrapped in a ParameterID typed RealParameter and forwarded
      // to the ParameterID overload of the same name; the parameter overloads below follow the
      // same pattern.
      return ConvertParameterInternalValueToEngineer(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
		  nParameterValue,
		  out strParameterEngineerValue);
    }

    public sealed override int ConvertParameterEngineerValueStringToInternal(
       int    nPortValue,
       int    nParameterNumber,
       string   strParameterEngineerValue,
       out int nParameterValue
     )
    {
      return ConvertParameterEngineerValueStringToInternal(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
				strParameterEngineerValue,
				out nParameterValue);
    }


    public sealed override int GetParameterValue(
      int      nPortValue,
      int      nParameterNumber,
      out int nParameterValue
    )
    {
      return GetParameterValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
				out nParameterValue);
    }


    public sealed override int SetParameterValue(
      int      nPortValue,
      int      nParameterNumber,
      int      nParameterValue
    )
    {
      return SetParameterValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nParameterValue);
    }

    public sealed override int GetParameterEngineerValueString(
      int      nPortValue,
      int      nParameterNumber,
      out string strParameterEngineerValue
    )
    {
      return GetParameterEngineerValueString(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
				out strParameterEngineerValue);
    }
 

    public sealed override int SetParameterEngineerValueString(
      int      nPortValue,
      int      nParameterNumber,
      string   strParameterEngineerValue
    )
    {
      return SetParameterEngineerValueString(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
					strParameterEngineerValue);
    }

    public sealed override int SendGeneric(
      int          nPortValue,
      int          nService,
      int          nClass,
      int          nInstance,
      int          nAttribute,
      ref byte[]   DataArray,
      ref int      nDataSize
    )
    {
      return SendGeneric(nPortValue, false, nService, nClass, nInstance,
				nAttribute, ref DataArray, ref nDataSize);
    }
    
    public sealed override int GetEnumText(
      int      nPortValue,
      int      nParameterNumber,
      int      nEnumValue,
      out string strEnumText
    )
    {
      return GetEnumText(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nEnumValue, out strEnumText);
    }

    public sealed override int GetFileCount(
      int      nPortValue,
      out int nFileCount
    )
    {
      // File and group counts and names take the port and RealParameter directly instead of a
      // ParameterID.
      return GetFileCount(nPortValue, ParameterType.RealParameter, out nFileCount);
    }

    public sealed override int GetFileName(
      int      nPortValue,
      int      nFileNumber,
      out string strFileName
    )
    {
      return GetFileName(nPortValue, ParameterType.RealParameter, nFileNumber, out strFileName);
    }

    public sealed override int GetFullParameterDescription(
      int      nPortValue,
      int      nParameterNumber,
      out structFullParameterInfo structFullParameter
    )
    {
      return GetFullParameterDescription(new ParameterID(nPortValue, nParameterNumber,
				ParameterType.RealParameter), out structFullParameter);
    }

    public sealed override int GetGroupCount(
      int       nPortValue,
      int       nFileNumber,
      out int nGroupCount
    )
    {
      return GetGroupCount(nPortValue, ParameterType.RealParameter, nFileNumber, out nGroupCount);
    }

    public sealed override int GetGroupName(
      int       nPortValue,
      int       nFileNumber,
      int       nGroupNumber,
      out string strGroupName
    )
    {
      return GetGroupName(nPortValue, ParameterType.RealParameter, nFileNumber, nGroupNumber, out strGroupName);
    }

    public sealed override int GetLastParameterNumber(
      int      nPortValue,
      out int nParameterNumber
    )
    {
      ParameterID paramID;
      // The call's result code is returned, and only the Number part of the last ParameterID is
      // passed out.
      int nLastParameterNumber = GetLastParameterNumber(nPortValue, ParameterType.RealParameter, out paramID);
      nParameterNumber = paramID.Number;
      return nLastParameterNumber;
    }

    public sealed override int GetLogicStatusAndFeedBack(
      out  int nLogicStatusValue,
      out float fFeedBackValue
    )
    {
      // These forms take no port, so they are fixed to port 0, as is GetReferenceOrFeedBackInfo
      // below.
      return GetLogicStatusAndFeedBack(0, out nLogicStatusValue, out fFeedBackValue);
    }

    public sealed override int GetLogicStatusAndFeedBack(
      out  int   nLogicStatusValue,
      out  int   nFeedBackValue
    )
    {
      return GetLogicStatusAndFeedBack(0, out nLogicStatusValue, out nFeedBackValue);
    }

    public sealed override int GetParameterFormulaLinks(
       int    nPortValue,
       int    nParameterNumber,
       out int nMultiplierLink,
       out int nDivisorLink,
       out int nBaseLink,
       out int nOffsetLink
     )
    {
      return GetParameterFormulaLinks(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
				out nMultiplierLink,
				out nDivisorLink,
				out nBaseLink,
				out nOffsetLink);
    }

    public sealed override int GetParameterLinkValue(
      int  nPortValue,
      int  nParameterNumber,
      out int nLinkValue
    )
    {
      return GetParameterLinkValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter),
				out nLinkValue);
    }

    public sealed override int GetPortDeviceExtendedSupportBits(
      int      nPortValue,
      out ExtendedProductOptionSupportBits extendedSupportBits
    )
    {
      // false is passed as the extra flag, as in GetPortDeviceSupportBits and SendGeneric, and the
      // flag overload decides what it means.
      return GetPortDeviceExtendedSupportBits(nPortValue, false, out extendedSupportBits);
     }

    public sealed override int GetPortDeviceSupportBits(
      int      nPortValue,
      out ProductOptionSupportBits supportBits
    )
    {
      return GetPortDeviceSupportBits(nPortValue, false, out supportBits);
    }

    public sealed override int GetReferenceOrFeedBackInfo(
      out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo
    )
    {
      return GetReferenceOrFeedBackInfo(0, out structRefenceFeedBackInfo);
     }
 
    public sealed override int IsDeviceOnline(
      out bool  bDeviceIsOnline
    )
    {
      // Online is the inverse of the connection's offline state, and the return code is always 0.
      bDeviceIsOnline = !m_BaseNode.Connection.IsOffline();
      return 0;
    }

    public sealed override int SetParameterLinkValue(
      int      nPortValue,
      int      nParameterNumber,
      int      nSinkValue
    )
    {
      return SetParameterLinkValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nSinkValue);
     }

    public override bool FastOfflineLaunch
    {
      get
      {
        return true;
      }
    }
		#endregion 
	}
}
