/*
 * Creates the sources for language data: a reader-writer for the writable current language and a
 * plain reader for the supported list.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
  /// <summary>
  /// Consumer interface
  /// </summary>
  public interface IReadSourceFactory
  {
    IWritable<StdDriveLanguage> GetLanguageReaderWriter(IDpiLanguageValue owner);

    IReadable GetSupportedLanguagesReader(IDpiSupportedLanguagesValue owner);
  }
}
