using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
  /// <summary>
  /// Writable display language of the device.
  /// </summary>
  public interface IDpiLanguageValue : IStdDriveLanguageValue, IWritableData<StdDriveLanguage>
  {
    IDpiDeviceLanguageClass Manager
    {
      get;
    }

    /// <summary>
    /// Indicates whether the front panel will change languages locally based on what
    /// language you write here.
    /// </summary>
    Boolean SupportsLanguageChange
    {
      get;
    }

    /// <summary>
    /// Parameter for diagnostics.
    /// Note: Do not expose this in Service interface, as it hangs the configure services!
    /// </summary>
    IDpiParameterItem Parameter
    {
      get;
    }

    /// <summary>
    /// Turns a legal drive language into the data which the drive sends in its response for language.
    /// </summary>
    /// <param name="paramValue"></param>
    /// <returns></returns>
    StdDriveLanguage GetLanguageValueForParameterValue(UInt32 paramValue);
  }
}
