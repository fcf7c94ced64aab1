/*
 * Builds product information from a registry subkey path; the provider holds one as a swappable
 * property.
 */
namespace ZalveLia.Opc.ProductInfo.RegistryProvider
{
    public interface IRegistryReader
    {
        Api.IProductInfo GetProductInfo(string registrySubkey);
    }
}
