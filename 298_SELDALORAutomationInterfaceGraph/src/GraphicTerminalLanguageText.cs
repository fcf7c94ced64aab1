/*
 * Represents one text record in one language. Its property list comes from TextRecord with
 * TextLocType removed. Each read and write first sets the locale service's language filter to this
 * object's Language. A read then fetches the record by ID and pulls the named field by reflection,
 * while a write stores the text with SetTextString.
 */
using System.Collections.Generic;
using PVcBridgePackage.Interfaces;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalLanguageText : GraphicTerminalTypeBase, IGraphicTerminalLanguageText
    {
        public GraphicTerminalLanguageText()
        {
            LoadInternalPropertyList(typeof(TextRecord));
            // TextLocType is dropped from the listed properties.
            InternalPropertyList.RemoveAll(x => x.DesigntimeName == "TextLocType");
        }

        public EnumLanguage Language { get; set; }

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

            // The filter is set before the lookup and the write so both apply to Language; if
            // setting it fails, the call stops.
            if (!service.SetLanguageFilter(Language))
            {
                return null;
            }

            List<TextRecord> records;

            // Only this record's ID is requested. An empty result returns null, and the first
            // record supplies the value.
            service.GetTextRecords(new List<int> { ID }, out records);

            if (records.Count == 0)
            {
                return null;
            }

            // The designtime name is resolved as a TextRecord property; a name TextRecord lacks
            // returns null.
            var info = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<TextRecord>(propertyName);

            if (info == null)
            {
                return null;
            }

            return info.GetValue(records[0]);
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcLocaleManager>();

            if (service == null)
            {
                return false;
            }

            if (!service.SetLanguageFilter(Language))
            {
                return false;
            }

            // Every mapped property name leads to the same text write. value is stored through
            // ToString, so a null value throws.
            return service.SetTextString(ID, value.ToString());
        }
    }
}
