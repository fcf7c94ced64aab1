using System.Collections.Generic;

namespace ZalveLia.Opc.ProductInfo.Api
{
    /// <summary>
    /// Plug-in exported through MEF that supplies the product info and its messages.
    /// </summary>
    public interface IProductInfoProvider
    {
        IProductInfo ProductInfo { get; }
        ICollection<string> ProviderMessages { get; }
    }
}
