using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative
{
    /// <summary>
    /// A ZalveLia 5 call to a program unit that runs on the resource of another device.
    /// </summary>
    public interface IIsa5DistributedPouCall : IAcfDistributedPouCall
    {
    }
}
