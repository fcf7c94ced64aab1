using LORLEVEX.Model.StdDrive.DisplayLanguage;

namespace LORLEVEX.Model.DPI.DisplayLanguage
{
    /// <summary>
    /// The display language of a DPI device: the languages it offers and the one it shows.
    /// </summary>
    public interface IDpiDisplayLanguageClass : IDpiModuleData, IStdDriveDisplayLanguageClass
    {
    }
}
