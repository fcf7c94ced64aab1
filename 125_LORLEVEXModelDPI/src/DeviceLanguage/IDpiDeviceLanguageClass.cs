/*
 * Ties the DPI language module to the standard drive language class. It exposes the current
 * language and the supported-language list, each linking back here through Manager. Live data
 * moves in bulk through SetLiveData and GetLiveData.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
  [Guid("DCAFE153-943C-4BA9-91C8-52073041F1AA")]
  public interface IDpiDeviceLanguageClass : IDpiModuleData,
                                             IStdDriveDeviceLanguageClass
  {
    IDpiLanguageValue Language
    {
      get;
    }

    IDpiSupportedLanguagesValue SupportedLanguages
    {
      get;
    }

    DeviceLanguageDefinitionData DefinitionData
    {
      get;
      set;
    }

    void SetLiveData(DeviceLanguageLiveData data,
                     SetLiveDataOptions options,
                     System.DateTime utcTimeStamp,
                     UpdatedDataSet updater);

    DeviceLanguageLiveData GetLiveData(RecordTypes loadTypes,
                                       GetLiveDataOptions options);
  }
}
