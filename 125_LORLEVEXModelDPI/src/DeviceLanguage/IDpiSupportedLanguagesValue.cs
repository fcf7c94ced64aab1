/*
 * Carries a read-only list of StdDriveLanguage, both as its IChangingData value and through
 * Languages.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
  public interface IDpiSupportedLanguagesValue : IChangingData<ReadOnlyCollection<StdDriveLanguage>>
  {
    IDpiDeviceLanguageClass Manager
    {
      get;
    }

    ReadOnlyCollection<StdDriveLanguage> Languages
    {
      get;
    }
  }
}
