namespace SdCardUtilityToolBase
{
    /// <summary>
    /// sd card utility contants
    /// </summary>
    public static class SdCardUtilityContants
    {
        /// <summary>
        /// Xml attribute CatalogID
        /// </summary>
        public static readonly string CatalogId = "CatalogID";

        /// <summary>
        /// Xml attribute VendorId
        /// </summary>
        public static readonly string VendorId = "VendorId";

        /// <summary>
        /// Xml attribute ProductType
        /// </summary>
        public static readonly string ProductType = "ProductType";

        /// <summary>
        /// Xml attribute ProductCode
        /// </summary>
        public static readonly string ProductCode = "ProductCode";

        /// <summary>
        /// Xml attribute MinMajorVersionToSupportSdCard
        /// </summary>
        public static readonly string MinCcwVersionSupportSdCard = "MinCcwVersionSupportSdCard";
        
        /// <summary>
        /// NvsFilePath format
        /// </summary>
        public static readonly string ChildNvsFilePathFormat = "{0}\\{1}\\{2}";
                
        /// <summary>
        /// Controller type Xpath.
        /// </summary>
        public static readonly string ControllerTypePath = "Controllers/ControllerType";
    }
}
