/*
 * Holds one string key, CatalogId, whose value is its own name.
 */
namespace ZalveLia.Workbench.Controls.BlockSelector
{
    public static class DeviceCustomInfoConstants
    {
        // Resource ID
        public const string CatalogId = "CatalogId";
    }
}
