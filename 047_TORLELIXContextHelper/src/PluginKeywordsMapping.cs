/*
 * Maps plug-in module IDs to their help keywords; the static constructor builds the table once.
 */
using TORLELIX.ModelInterface.Common;
using System.Collections.Generic;

namespace TORLELIX.ContextHelper
{
    public static class PluginKeywordsMapping
    {
        public static readonly Dictionary<ushort, string> PluginKeywordsMappingDict;

        static PluginKeywordsMapping()
        {
            // The table is filled in a local and assigned last, so the public field is set only
            // after every entry has been added. A duplicate module ID would make Add throw and
            // fail type initialization.
            Dictionary<ushort, string> dictionary = new Dictionary<ushort, string>();
            dictionary.Add(ModuleConstants.DigitalIQ4ModuleID, HelpKeywords.PluginIQ4);
            dictionary.Add(ModuleConstants.DigitalOB4ModuleID, HelpKeywords.PluginOB4);
            dictionary.Add(ModuleConstants.DigitalIQ4OB4ModuleID, HelpKeywords.PluginIQ4OB4);
            dictionary.Add(ModuleConstants.DigitalOW4IModuleID, HelpKeywords.PluginOW4I);
            dictionary.Add(ModuleConstants.EthernetModuleID, HelpKeywords.Plugin440C_ENET);
            PluginKeywordsMappingDict = dictionary;
        }
    }
}
