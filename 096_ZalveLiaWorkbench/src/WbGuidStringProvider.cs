using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Workbench.PluginUtilities;

namespace ZalveLia.Workbench
{
    /// <summary>
    /// WbGuidStringProvider class.
    /// Provides common Guid strings used within the Workbench code.
    /// </summary>
    public static class WbGuidStringProvider
    {
        #region Plug-In ID constants
        /// <summary>
        /// The Workbench Dictionary F1 QuickDeclaration GUID
        /// </summary>
        public const string WbDictionaryQuickDecleration = "120DCBA6-1B46-4B7F-92D1-C8B50B20D0C8";
        /// <summary>
        /// Keys must be upper-case GUID strings, because the help link provider upper-cases the
        /// type GUID before lookup.
        /// </summary>
        internal static Dictionary<string, String> WbF1KeyWordDictionary = new Dictionary<string, string>
        {
            { WbDictionaryQuickDecleration, ParsingUtilitiesConstants.APP_SETTING_WB_DICTIONARY_QUICKDECLERATION_F1_KEYWORD }
        };
        #endregion
    }
}
