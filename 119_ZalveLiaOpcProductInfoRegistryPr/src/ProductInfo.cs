/*
 * Product information record filled in by RegistryReader; setters are internal, so callers outside
 * the assembly can only read it.
 */
namespace ZalveLia.Opc.ProductInfo.RegistryProvider
{
    internal class ProductInfo : Api.IProductInfo
    {
        public string Company { get; internal set; }
        public string Product { get; internal set; }
        public string LogPath { get; internal set; }
        public string ApplicationDataPath { get; internal set; }
        /// <summary>
        /// True when the ManagementVariable registry value is nonzero.
        /// </summary>
        public bool ManagementVariable { get; internal set; }
        public string OpcXmlPath { get; internal set; }
    }
}
