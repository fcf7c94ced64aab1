using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This IAcfFactory represents a factory able to build an IAcfNetwork out of given IAcfNetworkInfo.
    /// </summary>
    public interface IAcfNetworkFactory : IAcfFactory
    {
        /// <summary>
        /// Creates the specified network info.
        /// </summary>
        /// <param name="networkInfo">The network info.</param>
        /// <returns>The newly created network,</returns>
        IAcfNetwork Create(IAcfNetworkInfo networkInfo);
    }
}
