using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This IAcfFactory represents a factory able to build AcfDeviceNode out of given AcfConnectionInfo.
    /// </summary>
    public interface IAcfDeviceNodeFactory : IAcfFactory
    {
        /// <summary>
        /// Creates the specified connect info.
        /// </summary>
        /// <param name="connectInfo">The connect info.</param>
        /// <returns>The newly created AcfDeviceNode.</returns>
        IAcfDeviceNode Create(IAcfConnectionInfo connectInfo);
    }
}
