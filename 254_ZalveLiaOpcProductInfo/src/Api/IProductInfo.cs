namespace ZalveLia.Opc.ProductInfo.Api
{
    /// <summary>
    /// OPC product properties, as filled by a product info provider.
    /// </summary>
    public interface IProductInfo
    {
        string Company { get; }
        string Product { get; }
        string LogPath { get; }
        string ApplicationDataPath { get; }
        bool ManagementVariable { get; }
        string OpcXmlPath { get; }
    }
}
