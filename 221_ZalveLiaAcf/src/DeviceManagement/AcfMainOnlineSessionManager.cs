using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfMainOnlineSessionManager"/>.
    /// </summary>
    /// <threadsafety
    ///     level="None"
    ///     meaning="See individual members for their thread safety."
    /// />
    public class AcfMainOnlineSessionManager : AcfOnlineSessionManager,
        IAcfMainOnlineSessionManager

    {
    }
}
