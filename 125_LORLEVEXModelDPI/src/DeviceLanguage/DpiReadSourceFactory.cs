/*
 * Creates a new DPI adapter on each call, either to read and write the current language or to read
 * the supported languages, bound to the owner and its manager's connection.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class DpiReadSourceFactory : IReadSourceFactory
    {
        #region Methods

        public IWritable<StdDriveLanguage> GetLanguageReaderWriter(IDpiLanguageValue owner)
        {
            return new DeviceLanguageLanguageDpiAdapter(owner, owner.Manager.Connection);
        }


        public IReadable GetSupportedLanguagesReader(IDpiSupportedLanguagesValue owner)
        {
            return new DeviceLanguageSupportedLanguagesDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion
    }
}
