/*
 * Saves router definition data as six XML elements and loads it back, with numbers written as hex
 * strings and addresses as hex byte lists. SaveData and LoadData share the element-name constants,
 * so the names written are exactly the names matched on load. LoadData starts from a fresh
 * RouterDefinitionData, so an absent element leaves that field at the object's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Utilities;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.Router
{
    class RouterDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region XML Naming Constants
        /// <summary>
        /// These strings are the stored element names. Renaming one makes LoadData skip that field
        /// in data saved under the old name.
        /// </summary>
        private const String s_XmlNumberOfInstances         = "NumberOfInstances";
        private const String s_XmlNetworkText               = "NetworkText";
        private const String s_XmlSizeOfNetworkNodeAddress  = "SizeOfNetworkNodeAddress";
        private const String s_XmlMinAddress                = "MinAddress";
        private const String s_XmlMaxAddress                = "MaxAddress";
        private const String s_XmlNetworkDescriptor         = "NetworkDescriptor";
        #endregion

        public RecordInfo CreateEmptyData()
        {
            return new RouterDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiRouterClass)target).DefinitionData = (RouterDefinitionData)databaseData;
        }

        /// <summary>
        /// Data written here is declared as Version1, the same version UpgradeDefinitionData raises
        /// definition data to.
        /// </summary>
        public Version MaxSupportedVersion { get { return DpiModuleData.Version1; } }

        /// <summary>
        /// Writes the elements in a fixed order. NetworkDescriptor is cast to UInt64 so it
        /// round-trips through ParseHexULong and the cast back in LoadData.
        /// </summary>
        public void SaveData(RecordInfo databaseData, System.Xml.XmlWriter writer)
        {
            RouterDefinitionData data = (RouterDefinitionData)databaseData;

            writer.WriteElementString(s_XmlNumberOfInstances, data.NumberOfInstances.ToHexString());
            writer.WriteElementString(s_XmlNetworkText, data.NetworkText);
            writer.WriteElementString(s_XmlSizeOfNetworkNodeAddress, data.SizeOfNetworkNodeAddress.ToHexString());
            // All Min/Max addresses should be exactly 4 bytes
            writer.WriteElementString(s_XmlMinAddress, data.MinAddress.TakeAllAndPad(4).ToHexList());
            writer.WriteElementString(s_XmlMaxAddress, data.MaxAddress.TakeAllAndPad(4).ToHexList());
            writer.WriteElementString(s_XmlNetworkDescriptor, ((UInt64)data.NetworkDescriptor).ToHexString());
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            RouterDefinitionData definitionData = new RouterDefinitionData();

            foreach (var child in reader.ChildNodes)
            {
                // Dispatches on the reader's current element name. A name that matches no constant
                // falls into no case and is ignored.
                switch (reader.Name)
                {
                    case s_XmlNumberOfInstances:
                        definitionData.NumberOfInstances = reader.ReadElementContentAsString().ParseHexUShort();
                        break;
                    case s_XmlNetworkText:
                        definitionData.NetworkText = reader.ReadElementContentAsString();
                        break;
                    case s_XmlSizeOfNetworkNodeAddress:
                        definitionData.SizeOfNetworkNodeAddress = reader.ReadElementContentAsString().ParseHexByte();
                        break;
                    case s_XmlMinAddress:
                        // AddRange appends to the new object's list, the same way the DPI upgrade
                        // fills it.
                        definitionData.MinAddress.AddRange(LoadAddress(reader));
                        break;
                    case s_XmlMaxAddress:
                        definitionData.MaxAddress.AddRange(LoadAddress(reader));
                        break;
                    case s_XmlNetworkDescriptor:
                        definitionData.NetworkDescriptor = (DpiNetworkDescriptorOptions)reader.ReadElementContentAsString().ParseHexULong();
                        break;
                }
            }
            return definitionData;
        }

        /// <summary>
        /// Parses a hex byte list and requires at least four entries, matching the padded form
        /// SaveData writes. A list of three entries throws; four or more are returned as parsed.
        /// </summary>
        private List<Byte> LoadAddress(XmlReaderEx reader)
        {
            var list = reader.ReadElementContentAsString().ParseHexListByte();
            if (list.Count < 4)
                throw new Exception("Min Address doesn't have 4 elements in DB");

            return list;
        }
    }
}
