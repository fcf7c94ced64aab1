/*
 * Defines the DPI device-info module by joining IDpiModuleData with IStdDriveDeviceInfoClass. It
 * gathers the per-datum value objects, each of which points back here through Manager. Catalog and
 * definition data are settable, while live data moves in and out in bulk through SetLiveData and
 * GetLiveData. Upload and download ports carry device transfers. The file also declares the flag
 * enums for XML load options, status bits and protection levels.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  /// <summary>
  /// The Guid attribute gives the interface a fixed COM identity, so changing it breaks any lookup
  /// made by this GUID.
  /// </summary>
  [Guid("e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b")]
  public interface IDpiDeviceInfoClass : IDpiModuleData,
                                         IStdDriveDeviceInfoClass
  {
    DeviceInfoCatalogData CatalogData
    {
      get;
      set;
    }

    DeviceInfoDefinitionData DefinitionData
    {
      get;
      set;
    }

    IDpiUserTextValue UserText
    {
      get;
    }

    IDpiStatusTextValue StatusText
    {
      get;
    }

    IDpiStatusBitsValue StatusBits
    {
      get;
    }

    IDpiNvsCrcValue NvsCrc
    {
      get;
    }

    IDpiSupportBitsValue SupportBits
    {
      get;
    }

    IDpiDateOfManufactureValue DateOfManufacture
    {
      get;
    }

    IDpiSerialNumberValue SerialNumber
    {
      get;
    }

    IDpiProtectionModeValue ProtectionMode
    {
      get;
    }

    IDpiLgcStsRedefinitionValue LogicStatusRedefinition
    {
      get;
    }

    IDpiTechSupportTextValue TechSupportText1
    {
      get;
    }

    IDpiTechSupportTextValue TechSupportText2
    {
      get;
    }

    ReadOnlyCollection<Byte> CompatibleFamilyCodes
    {
      get;
    }

    IDpiExtendedSupportBitsValue ExtendedSupportBits
    {
      get;
    }

    ReadOnlyCollection<Byte> SupportedVirtualPorts
    {
      get;
    }

    UInt16 LogicCommandParameter
    {
      get;
    }

    UInt16 LogicStatusParameter
    {
      get;
    }

    UInt16 SiDriverCode
    {
      get;
    }

    String CustomizationText
    {
      get;
    }

    IDpiUploadPort UploadPort
    {
      get;
    }

    IDpiDownloadPort DownloadPort
    {
      get;
    }

    Boolean IsSafetyCard
    {
      get;
    }

    /// <summary>
    /// Additional user interface types that are permissible
    /// under certain circumstances.
    /// </summary>
    IReadOnlyList<DpiId> CompatibleTypes
    {
      get;
    }

    void SetLiveData(DeviceInfoLiveData data,
                     SetLiveDataOptions options,
                     DateTime utcTimeStamp,
                     UpdatedDataSet updater);

    /// <summary>
    /// Unlike SetLiveData, this takes no timestamp or updater; the RecordTypes argument selects
    /// which records go into the returned data.
    /// </summary>
    DeviceInfoLiveData GetLiveData(RecordTypes loadTypes,
                                GetLiveDataOptions options);
  }

  /// <summary>
  /// Options combine by bitwise OR, so ForcePiecemeal | VirtualSideFirst is 0x0041. None (0) means
  /// that no option is set.
  /// </summary>
  [Flags]
  public enum DpiXmlLoadOptions : UInt32
  {
    None = 0x0000,
    ForcePiecemeal = 0x0001,
    ExcludeResetToDefault = 0x0002,
    ResetInIndividualMessage = 0x0004,          // Effects messaging method (single vs. multiple)
    DlxInIndividualMessages_DlxModule = 0x0008, // Effects messaging method (single vs. multiple)
    NoRSLinxMessagingConnection = 0x0010,       // Effects how messaging is performed
    NoSignatureProxy = 0x0020,
    VirtualSideFirst = 0x0040
  };

  /// <summary>
  /// Declared over ulong, with only bit 0 defined.
  /// </summary>
  [Flags]
  public enum StatusBits : ulong
  {
    HasDeviceLogixProgram = 0x0001,
  }

  [Flags]
  public enum ProtectionLevels : UInt16
  {
    NotProtected = 0x0000,
    ProtectionLevel_bit1 = 0x0001,
    ProtectionLevel_bit2 = 0x0002,
    ProtectionLevel_bit3 = 0x0004,
    /// <summary>
    /// The mask is 0x0007, the OR of the three level bits. AND a value with it to isolate the
    /// level: 0x0005 &amp; 0x0007 keeps 0x0005, and NotProtected gives 0.
    /// </summary>
    ProtectionLevelMask = (ProtectionLevel_bit1 | ProtectionLevel_bit2 | ProtectionLevel_bit3)
  }
}
