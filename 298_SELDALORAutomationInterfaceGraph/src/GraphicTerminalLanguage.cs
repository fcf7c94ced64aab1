/*
 * Represents one configured language whose ID holds an EnumLanguage value. Its properties come
 * from LocalePreference, where NumSample and LCID are read-only, and they are read and written
 * through the IPVcLocaleManager bridge service keyed by that language. LoadChildren fetches the
 * text records and builds one GraphicTerminalLanguageText child per record, each carrying this
 * language and this bridge provider.
 */
using System.Collections.Generic;
using PVcBridgePackage.Interfaces;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalLanguage : GraphicTerminalTypeBase, IGraphicTerminalLanguage
    {
        public GraphicTerminalLanguage()
        {
            LoadInternalPropertyList(typeof(LocalePreference));
            // Find returns null if LocalePreference lacks either property, so these lines would
            // throw. SetProperty rejects the same two names, so both places must change together
            // to make either one writable.
            InternalPropertyList.Find(x => x.Name == "NumSample").CanWrite = false;
            InternalPropertyList.Find(x => x.Name == "LCID").CanWrite = false;
        }

        public override object GetProperty(string propertyName)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return null;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return null;
            }

            object value;

            // ID stores the language as an int, which is cast back to EnumLanguage for the
            // service. The result flag isn't checked.
            service.GetLocalePreferenceProperty((EnumLanguage) ID, propertyName, out value);

            return value;
        }

        public override bool LoadChildren()
        {
            // Clearing first means a reload replaces the children instead of appending duplicates.
            // If the service is missing or the record fetch fails, Children stays empty and false
            // is returned.
            Children.Clear();

            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return false;
            }

            List<TextRecord> records;
            if (!service.GetTextRecords(null, out records))
            {
                return false;
            }

            foreach (var record in records)
            {
                // Each child needs its record ID, this language and this provider before its own
                // LoadChildren and property calls can reach the service.
                var child = new GraphicTerminalLanguageText
                {
                    ID = record.Id,
                    Language = (EnumLanguage)ID,
                    BridgeServicesProvider = this.BridgeServicesProvider
                };

                child.LoadChildren();
                Children.Add(child);
            }

            return true;
        }

        public void UpdateTextString()
        {
            // Rebuilds every text child so the tree reflects the service's current records.
            LoadChildren();
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            if (propertyName == "NumSample" || propertyName == "LCID")
            {
                // read only
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();
            if (service == null)
            {
                return false;
            }
            
            // The language is again taken from ID, so ID must be set before any property write.
            return service.SetLocalePreferenceProperty((EnumLanguage) ID, propertyName, value);
        }
    }
}
