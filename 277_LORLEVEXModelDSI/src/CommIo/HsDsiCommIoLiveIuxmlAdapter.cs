/*
 * Saves and loads comm I/O live data to and from XML as one element holding drive-to-network
 * parameter pairs. SaveData writes that element only when the record carries the ConfigNvsData
 * flag. LoadData fills a new record from that element and ignores any other child element. Both
 * directions share the text format "key:value,key:value" with decimal numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class HsDsiCommIoLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        #region IBaseIuxmlAdapter Members

        const string s_XmlToParameterSet = "ToParameterSet";

        /// <summary>
        /// Should be the same as the max supported version for acquiring the live data.
        /// </summary>
        public System.Version MaxSupportedVersion
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return DsiModuleData.Version2_PF520; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            var data = (HsDsiCommIoLiveData)databaseData; 
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                WriteDatalinks(s_XmlToParameterSet, data.ParameterValues, writer);
            }
        }

        /// <summary>
        /// Loads the parameter values from the element.
        /// </summary>
        /// <param name="reader">should be at the start of the element being read.</param>
        public RecordInfo LoadData(Utilities.XmlReaderEx reader)
        {
            var returnValue = new HsDsiCommIoLiveData();

            // The switch tests reader.Name instead of the loop variable, so it depends on
            // enumerating ChildNodes moving the reader onto each child.
            foreach (var name in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlToParameterSet:
                        ReadDatalinks(returnValue.ParameterValues, reader);
                        break;
                    default:
                        continue;
                }
            }
            return returnValue;
        }

        #region protected members
        void WriteDatalinks(string xmlName, IDictionary<ushort, ushort> datalinks, XmlWriter writer)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each pair is written as "key:value,"; for {10:20, 11:21} the builder holds
            // "10:20,11:21," before the trim below.
            foreach (var driveLink in datalinks)
            {
                sb.Append(driveLink.Key.ToDecString());
                sb.Append(":");
                sb.Append(driveLink.Value.ToDecString());
                sb.Append(",");
            }
            // Drops the trailing comma; an empty dictionary leaves the builder empty and writes an
            // empty element.
            if (sb.Length > 0) {--sb.Length;};
            writer.WriteElementString(xmlName, sb.ToString());
        }
        void ReadDatalinks(IDictionary<ushort, ushort> datalinks, XmlReader reader)
        {
            // Splitting on both separators gives a flat list of alternating keys and values, so
            // "10:20,11:21" becomes ["10","20","11","21"].
            String[] values = reader.ReadElementContentAsString().Split(':', ',');
            // Empty content splits to a single empty string, so nothing is added.
            if(values.Length < 2)
            {
                return;
            }
            for (int i = 0; i < values.Length; i+=2)
            {
                var driveParam = values[i].ParseIntegerUShort();
                var networkParam = values[i+1].ParseIntegerUShort();   
                // The indexer assignment means a repeated key keeps its last value.
                datalinks[driveParam] = networkParam;
            }
        }

        #endregion

        #endregion
    }
}
