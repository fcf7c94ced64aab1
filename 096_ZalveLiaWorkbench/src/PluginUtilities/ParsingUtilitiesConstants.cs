namespace ZalveLia.Workbench.PluginUtilities
{
    /// <summary>
    /// Names of application settings.
    /// </summary>
    public static class ParsingUtilitiesConstants
    {
        /// <summary>
        /// Parameters for less sensitive workbench parts.
        /// </summary>
        public static string APP_SETTING_WB_DICTIONARY_QUICKDECLERATION_F1_KEYWORD = "WbDictionaryQuickDeclerationF1KeyWord";
        /// <summary>
        /// The app setting show resource
        /// </summary>
        public static string APP_SETTING_SHOW_RESOURCE = "ShowResource";
        /// <summary>
        /// The app setting blockselector name
        /// </summary>
        public static string APP_SETTING_BLOCKSELECTOR_NAME = "BlockSelectorName";

    }
}
