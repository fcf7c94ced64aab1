/*
 * Exposes the OemParameters collection and a factory for new definitions. IIsa5IODevice implements
 * this interface.
 */
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5OemParameterCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IIsa5OemParameter> OemParameters { get; }

        IIsa5OemParameter CreateOemParameter();
    }
}
