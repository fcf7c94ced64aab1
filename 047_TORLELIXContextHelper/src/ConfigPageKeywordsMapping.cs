/*
 * Maps each configuration page's GUID to the F1 help keyword for that page. The static constructor
 * builds the table once, and callers read it through the shared dictionary.
 */
using TORLELIX.Utility;
using System;
using System.Collections.Generic;

namespace TORLELIX.ContextHelper
{
    public static class ConfigPageKeywordsMapping
    {
        /// <summary>
        /// Pages whose GUID is not listed have no entry, and the indexer throws
        /// KeyNotFoundException for them, so callers must handle a missing key.
        /// </summary>
        public static readonly Dictionary<Guid, string> GuidKeywordsMappingDict;

        static ConfigPageKeywordsMapping()
        {
            // Add throws ArgumentException on a duplicate key, so two pages sharing a GUID would
            // make the type initializer fail.
            GuidKeywordsMappingDict = new Dictionary<Guid, string>();
            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_General, HelpKeywords.SafetyRelay);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_SerialPort, HelpKeywords.SafetyRelaySerialPort);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_Modbus, HelpKeywords.SafetyRelayModbusMapping);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_FaultLog, HelpKeywords.SafetyRelayFaults);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_LED, HelpKeywords.SafetyRelayLEDConfiguration);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_USB, HelpKeywords.SafetyRelayUSBPort);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_Plugin, HelpKeywords.SafetyRelayPlugin);

            GuidKeywordsMappingDict.Add(Guids.CAT_ConfigPage_BackupRestore, HelpKeywords.BackupRestore);
        }
    }
}
