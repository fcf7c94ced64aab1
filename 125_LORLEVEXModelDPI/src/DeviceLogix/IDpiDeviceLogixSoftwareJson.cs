using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  /// <summary>
  /// Software-side tag data, writable, compared against the firmware copy.
  /// </summary>
  public interface IDpiDeviceLogixSoftwareJson : IWritableData<SoftwareDlxJson>
  {
    IDpiDeviceLogixClass Manager
    {
      get;
    }

    /// <summary>
    /// The maximum number of tags that are allowed to be attached 
    /// to configuration sections for this software.
    /// 
    /// NOTE: For Security in particular, this is the only way that we will know whether the firmware is capable
    /// of executing the programming, as it does not implement protocol to determine whether you may download individual
    /// safety pages (per the spec). This will allow us to protect users from attempting that.
    /// </summary>
    int MaxTags
    {
      get;
    }

    /// <summary>
    /// Trims softwareJson to the tags that firmwareJson accepts; MaxTags caps the count.
    /// </summary>
    SoftwareDlxJson GetValidTags(SoftwareDlxJson softwareJson,
                                 SoftwareDlxJson firmwareJson);
  }
}
