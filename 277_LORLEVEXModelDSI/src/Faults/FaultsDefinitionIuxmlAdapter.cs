/*
 * Saves and loads the fault definition data as XML, where the only element is the fault buffer
 * size written in hex. LoadData walks the child elements, takes the matching one and ignores the
 * rest. A file without that element yields a fresh FaultsDefinitionData with the field left
 * untouched. Data up to Version1 is supported.
 */
using System;
using System.Diagnostics;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Faults
{
    internal class FaultsDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        private const String s_XmlSizeOfFaultBuffer = "SizeOfFaultBuffer";

        #region IBaseIuxmlAdapter Members

        public RecordInfo CreateEmptyData()
        {
            return new FaultsDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDsiFaultsClass)target).DefinitionData = (FaultsDefinitionData)databaseData;
        }

        public RecordInfo GetData(IDataManager target)
        {
            return ((IDsiFaultsClass)target).DefinitionData;
        }

        #endregion
        #region IDefinitionIuxmlAdapter Members

        public Version MaxSupportedVersion
        {
            [DebuggerStepThrough]
            get { return DsiModuleData.Version1; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            FaultsDefinitionData databaseOutput = (FaultsDefinitionData)databaseData;

            // Writing hex keeps the saved form matching what ParseHexUShort reads back in
            // LoadData.
            writer.WriteElementString(s_XmlSizeOfFaultBuffer, Math2.ToHexString(databaseOutput.SizeOfFaultBuffer));
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var loader = new FaultsDefinitionData();
            foreach (String name in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlSizeOfFaultBuffer:
                        loader.SizeOfFaultBuffer = Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;
                }
            }
            return loader;
        }

        #endregion
    }
}
