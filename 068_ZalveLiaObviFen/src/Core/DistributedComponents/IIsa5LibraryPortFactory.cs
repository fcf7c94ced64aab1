namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.DistributedComponents;

    /// <summary>
    /// The port factory that a library creates as its child to move its contents.
    /// </summary>
    public interface IIsa5LibraryPortFactory : IAcfPortFactory, IAcfNotifyChange
    {
    }
}
