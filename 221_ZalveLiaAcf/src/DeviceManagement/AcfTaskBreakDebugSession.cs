using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Provides Task breaking capability (Stop, Break) on a Debug Session
    /// </summary>
    public partial class AcfTaskBreakDebugSession : AcfDebugSession, IAcfTaskBreakDebugSession
    {
    }
}
