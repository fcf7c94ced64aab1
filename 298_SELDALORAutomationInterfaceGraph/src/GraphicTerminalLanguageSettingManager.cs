/*
 * Manages the set of configured languages and the startup language through the IPVcLocaleManager
 * bridge service. Its only property, StartupLCID, is added by hand and compared by its raw name,
 * with no display-name mapping. LoadChildren builds a GraphicTerminalLanguage child for each
 * configured language, and each child loads its own texts. AddLanguage and RemoveLanguage send a
 * one-element list to the service and read back a single result flag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PVcBridgePackage.Interfaces;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalLanguageSettingManager : GraphicTerminalTypeBase, IGraphicTerminalLanguageSettingManager
    {
        public GraphicTerminalLanguageSettingManager()
        {
            // Display name and designtime name are equal, so callers pass StartupLCID directly.
            InternalPropertyList.Add(new GraphicTerminalPropertyInfo { Name = "StartupLCID", PropertyType = typeof(EnumLanguage), Description = "", DesigntimeName = "StartupLCID" });
        }

        public override object GetProperty(string propertyName)
        {
            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return null;
            }

            if (propertyName == "StartupLCID")
            {
                // The service's return value isn't checked; whatever it places in language is
                // returned boxed.
                var language = default(EnumLanguage);
                service.GetStartupLanguage(out language);
                return language;
            }

            // Any name other than StartupLCID returns null.
            return null;
        }

        public override bool LoadChildren()
        {
            // Clearing first means a reload replaces the children instead of appending. On a
            // missing service the list stays empty.
            Children.Clear();

            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return false;
            }

            List<EnumLanguage> languages;
            service.GetLocalePreferences(out languages);

            // Each language value is cast to int for the child's ID and shares this provider. Each
            // child loads its text records before being added.
            foreach (var child in languages.Select(lan => new GraphicTerminalLanguage { ID = (int) lan, BridgeServicesProvider = this.BridgeServicesProvider }))
            {
                child.LoadChildren();
                Children.Add(child);
            }
       
            return true;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return false;
            }

            // The && means SetStartupLanguage runs only for StartupLCID; any other name returns
            // false. value must unbox to EnumLanguage or its underlying type, or the cast throws.
            return propertyName == "StartupLCID" && service.SetStartupLanguage((EnumLanguage) value);
        }

        [Description("CreateChild")]
        public IGraphicTerminalLanguage AddLanguage(int languageId)
        {
            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return null;
            }

            // The service takes lists, so the single language is wrapped. Exactly one result flag
            // must come back and it must be true; otherwise null is returned and no child is
            // added.
            List<EnumLanguage> languages = new List<EnumLanguage> { (EnumLanguage) languageId };
            List<bool> result;
            service.AddLocalePreferences(languages, out result);

            if (result.Count != 1)
            {
                return null;
            }

            if (!result[0])
            {
                return null;
            }

            // The new wrapper loads its texts before being added, the same as in LoadChildren.
            var child = new GraphicTerminalLanguage
            {
                BridgeServicesProvider = this.BridgeServicesProvider,
                ID = languageId
            };

            child.LoadChildren();
            Children.Add(child);
            return child;
        }

        /// <summary>
        /// Only the service is changed here; Children keeps the old entry until LoadChildren
        /// rebuilds it.
        /// </summary>
        public bool RemoveLanguage(int languageId)
        {
            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return false;
            }

            List<EnumLanguage> languages = new List<EnumLanguage> { (EnumLanguage)languageId };
            List<bool> result;
            service.RemoveLocalePreferences(languages, out result);

            // Any result count other than one is treated as failure.
            if (result.Count != 1)
            {
                return false;
            }

            return result[0];
        }
    }
}
