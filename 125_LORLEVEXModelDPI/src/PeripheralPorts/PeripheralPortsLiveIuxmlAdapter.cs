/*
 * Converts live peripheral-port data, meaning the access level per port instance, to and from
 * IUXML. SaveData writes one PortItem for each dictionary entry. LoadData rebuilds the dictionary
 * through LoadPeriphPorts and ReadInstance, keyed by each item's Instance.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        #region public members

        #region interface IBASEIuxmlAdapter

        public System.Version MaxSupportedVersion
        {
            // Live records are limited to version 1, below the 1.1 used by the definition and
            // language adapters.
            get { return DpiModuleData.Version1; }
        }

        /// <summary>
        /// Nothing is written when there are no ports. Items go out in the dictionary's enumeration
        /// order.
        /// </summary>
        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            PeripheralPortsLiveData data = (PeripheralPortsLiveData)databaseData;

            if (data.PeripheralPorts.Count > 0)
            {
                writer.WriteStartElement(s_XmlPeripheralPortItems);
                foreach (var item in data.PeripheralPorts.Values)
                {
                    writer.WriteStartElement(s_XmlPortItem);

                    writer.WriteElementString(s_XmlInstance, Math2.ToHexString(item.Instance));
                    // A null access level is left out, so on load that item keeps the value a new
                    // item starts with.
                    if (item.AccessLevel != null)
                        writer.WriteElementString(s_XmlAccessLevel, Math2.ToHexString(item.AccessLevel.Value));

                    writer.WriteEndElement();
                }
                
                writer.WriteEndElement();
            }
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            PeripheralPortsLiveData data = new PeripheralPortsLiveData();
            foreach (var _ in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlPeripheralPortItems:
                        LoadPeriphPorts(reader, data.PeripheralPorts);
                        break;
                }
            }
            return data;
        }

        /// <summary>
        /// Uses the dictionary's Add, so each PortItem needs a distinct Instance. The key is the
        /// Instance value read from the item.
        /// </summary>
        void LoadPeriphPorts(XmlReaderEx reader, System.Collections.Generic.IDictionary<ushort, PeripheralPortLiveItemData> portInstances)
        {
            PeripheralPortLiveItemData item;
            foreach (var _ in reader.ChildNodes)
            {
                if (reader.Name == s_XmlPortItem)
                {
                    item = ReadInstance(reader);
                    portInstances.Add(item.Instance, item);
                }
            }
        }

        /// <summary>
        /// Builds one live item from its Instance and AccessLevel children and skips other names.
        /// AccessLevel is parsed as a single byte.
        /// </summary>
        PeripheralPortLiveItemData ReadInstance(XmlReaderEx reader)
        {
            PeripheralPortLiveItemData item = new PeripheralPortLiveItemData();
            foreach (var _ in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlInstance:
                        item.Instance = Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;
                    case s_XmlAccessLevel:
                        item.AccessLevel = Math2.ParseHexByte(reader.ReadElementContentAsString());
                        break;
                }
            }
            return item;
        }

        #endregion

        #endregion

        #region private members
        #region iuxml element names

        /// <summary>
        /// "PeripheralPortItems" here is not the definition file's "PeriphPortItems", so the two
        /// formats stay separate.
        /// </summary>
        private const string s_XmlPeripheralPortItems = "PeripheralPortItems";
        private const string s_XmlAccessLevel = "AccessLevel";

        private const string s_XmlPortItem = "PortItem";
        private const string s_XmlInstance = "Instance";
 
        #endregion

        #endregion
    }
}
