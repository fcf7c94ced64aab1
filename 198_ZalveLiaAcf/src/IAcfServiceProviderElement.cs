using System;

namespace ZalveLia.Acf
{
    /// <summary>
    /// An element that answers service requests, itself first and then up its parent chain.
    /// </summary>
    public interface IAcfServiceProviderElement : IAcfElement, IServiceProvider
    {
    }
}
