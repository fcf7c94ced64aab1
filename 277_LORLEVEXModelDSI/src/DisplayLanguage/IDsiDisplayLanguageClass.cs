using System.Runtime.InteropServices;
using LORLEVEX.Model.StdDrive.DisplayLanguage;

namespace LORLEVEX.Model.DSI.DisplayLanguage
{
    /// <summary>
    /// The display language of a DSI drive: the languages it offers and the one it shows.
    /// </summary>
    [Guid(DsiDisplayLanguageClass.IDsiDisplayLanguageGuid)]
    public interface IDsiDisplayLanguageClass : IDsiModuleData, IStdDriveDisplayLanguageClass
    {
    }
}
