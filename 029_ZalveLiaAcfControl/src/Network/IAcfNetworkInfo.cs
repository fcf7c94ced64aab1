using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// The description of a network kind that devices connect to.
    /// </summary>
    public interface IAcfNetworkInfo : IAcfSymbolicElement
    {

    }
}
