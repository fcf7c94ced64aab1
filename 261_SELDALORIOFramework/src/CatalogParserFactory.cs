namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Represents a factory which can get different catalog parsers
    /// </summary>
    public static class CatalogParserFactory
    {
        /// <summary>
        /// Get DLL style module catalog parser
        /// </summary>
        /// <returns>The instance of DLL style module catalog parser</returns>
        public static IModuleCatalogParser GetDllModuleCatalogParser()
        {
            // Each call returns a new parser instance; none are shared.
            return new DLLModuleCatalogParser();
        }

        /// <summary>
        /// Get XAML style module catalog parser
        /// </summary>
        /// <returns>The instance of XAML style  module catalog parser</returns>
        public static IModuleCatalogParser GetXAMLModuleCatalogParser()
        {
            return new XAMLModuleCatalogParser();
        }

        /// <summary>
        /// Get TDB style module catalog parser
        /// </summary>
        /// <returns>The instance of TDB style  module catalog parser</returns>
        public static IModuleCatalogParser GetTDBModuleCatalogParser()
        {
            return new TDBModuleCatalogParser();
        }

        /// <summary>
        /// Get XML style module catalog parser
        /// </summary>
        /// <returns>The instance of XML style  module catalog parser</returns>
        public static IModuleCatalogParser GetGenericModuleCatalogParser()
        {
            // The XML style is served by the generic profile parser.
            return new CatalogParser.GenericProfileCatalogParser();
        }
    }
}
