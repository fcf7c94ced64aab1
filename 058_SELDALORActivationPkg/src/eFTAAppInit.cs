using System.Windows.Forms;
using static SELDALOR.ActivationPkg.Activation;

namespace SELDALOR.ActivationPkg
{
    /// <summary>
    /// Result of loader initialization; OK is the first member and so has the value zero.
    /// </summary>
    public enum eFTAAppInit
    {
        OK,
        CreateEventFail,
        CreateThreadFail,
        LoadLibraryFail,
        InitFail,
        PathFail, // for managed, this indicate FTA DLL path error
        LoadCommonFail
    }
}
