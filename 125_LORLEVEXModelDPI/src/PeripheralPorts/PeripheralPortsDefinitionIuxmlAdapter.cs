/*
 * Converts peripheral-port definition records to and from IUXML elements. SaveData writes each
 * field of a PeripheralPortsDefinitionData as a hex-text element, and the static LoadData reads
 * the same elements back into a record. Saving runs from SaveData into SaveSelection,
 * SaveParamList and SavePortItem. Loading runs from LoadData into LoadSelections, LoadParamList,
 * LoadPeripheralPortItems, LoadPortItem and LoadDriverInfo. Both directions share the private
 * element-name constants, which fix the XML layout.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Serves as the definition, cache and base IUXML adapter for peripheral-port definition data.
    /// It keeps no state of its own, so one instance can be used for any number of records.
    /// </summary>
    class PeripheralPortsDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter, IDefinitionCacheAdapter, IBaseIuxmlAdapter
    {
        #region public members

        #region interface IDefinitionIuxmlAdapter

        /// <summary>
        /// Gives the loader a blank record of the type that SetData and SaveData later cast to.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new PeripheralPortsDefinitionData();
        }

        /// <summary>
        /// Stores the record on the data manager, which must implement IDpiPeripheralPortsClass.
        /// The record must be a PeripheralPortsDefinitionData, or the casts throw.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiPeripheralPortsClass) target).DefinitionData = (PeripheralPortsDefinitionData) databaseData;
        }

        #endregion

        #region interface IBASEIuxmlAdapter

        /// <summary>
        /// Records written by this adapter are at most version 1.1, the same level the language
        /// upgrade raises language data to.
        /// </summary>
        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1_1; }
        }

        /// <summary>
        /// Writes fields as child elements of the element the caller has already opened. Most of
        /// them are skipped when empty or zero, so a reader must treat a missing element as the
        /// record's default.
        /// </summary>
        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            PeripheralPortsDefinitionData data = (PeripheralPortsDefinitionData) databaseData;

            //AccessLevelSelectionInstance
            if (data.AccessLevelSelectionInstance > 0)
                writer.WriteElementString(s_XmlAccessLevelSelInstance, Math2.ToHexString(data.AccessLevelSelectionInstance));

            //AccessLevelSelections
            if (data.AccessLevelSelections.Count > 0)
            {
                // Each ushort becomes its own Selection wrapper holding one ChoiceValue, the shape
                // LoadSelections expects.
                writer.WriteStartElement(s_XmlAccessLevelSelections);
                foreach (var item in data.AccessLevelSelections)
                    SaveSelection(writer, item);
                writer.WriteEndElement();
            }

            //AvailablePeripheralPorts
            writer.WriteElementString(s_XmlAvailablePeripheralPorts, Math2.ToHexString((ushort) data.AvailablePeripheralPorts));

            //AvailablePorts
            writer.WriteElementString(s_XmlAvailablePorts, Math2.ToHexString((ushort) data.AvailablePorts));

            //ControlSourceSelectParameterList
            if (data.ControlSourceSelectParameterList.Count > 0)
            {
                // The list elements are written only when they hold values. Each value is a Par
                // child, the shape LoadParamList reads back.
                writer.WriteStartElement(s_XmlControlSourceSelectParameterList);
                SaveParamList(writer, data.ControlSourceSelectParameterList);
                writer.WriteEndElement();
            }

            //RequiredVirtualDevs
            if ((ushort) data.RequiredVirtualDevs != 0)
            {
                // Written only when at least one flag is set. On load a missing element leaves the
                // record's default.
                writer.WriteElementString(s_XmlRequiredVirtualDevs, Math2.ToHexString((ushort) data.RequiredVirtualDevs));
            }

            //SmartParameterList
            if (data.SmartParameterList.Count > 0)
            {
                writer.WriteStartElement(s_XmlSmartParameterList);
                SaveParamList(writer, data.SmartParameterList);
                writer.WriteEndElement();
            }

            //StatusParameterList
            if (data.StatusParameterList.Count > 0)
            {
                writer.WriteStartElement(s_XmlStatusParameterList);
                SaveParamList(writer, data.StatusParameterList);
                writer.WriteEndElement();
            }

            //UserSetSelectionInstance
            if (data.UserSetSelectionInstance > 0)
                writer.WriteElementString(s_XmlUserSetSelInstance, Math2.ToHexString(data.UserSetSelectionInstance));

            //UserSetSelections
            if (data.UserSetSelections.Count > 0)
            {
                writer.WriteStartElement(s_XmlUserSetSelections);
                foreach (var item in data.UserSetSelections)
                    SaveSelection(writer, item);
                writer.WriteEndElement();
            }

            //PeripheralPortItems
            if (data.PeripheralPortItems.Count > 0)
            {
                // One PortItem is written per item, in list order, and that order is kept on load.
                writer.WriteStartElement(s_XmlPeripheralPortItems);
                foreach (var item in data.PeripheralPortItems)
                {
                    SavePortItem(writer, item);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Loads into a fresh record, so the list fields start out empty before the static overload
        /// appends to them.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            PeripheralPortsDefinitionData data = new PeripheralPortsDefinitionData();
            LoadData(reader, data);
            return data;
        }

        /// <summary>
        /// Reads one child element per step and switches on the reader's current name. Unknown
        /// names are ignored, and the elements may come in any order. The list fields use AddRange
        /// or Add, so loading into a record that already has entries appends to them and does not
        /// replace them. A repeated element adds its values again.
        /// </summary>
        public static void LoadData(XmlReaderEx reader, PeripheralPortsDefinitionData record)
        {
            foreach (var _ in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlAccessLevelSelInstance:
                        // Hex text such as "1A" becomes 26. The same Math2 helpers that SaveData
                        // uses produce and parse the text.
                        record.AccessLevelSelectionInstance = Math2.ParseHexUInt(reader.ReadElementContentAsString());
                        break;
                    case s_XmlAccessLevelSelections:
                        LoadSelections(reader, record.AccessLevelSelections);
                        break;
                    case s_XmlAvailablePeripheralPorts:
                        // The value is parsed as a 16-bit number and then cast back to the flags
                        // type, matching the ushort cast used when saving.
                        record.AvailablePeripheralPorts = (PortBitFlags) Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;
                    case s_XmlAvailablePorts:
                        record.AvailablePorts = (PortBitFlags) Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;
                    case s_XmlControlSourceSelectParameterList:
                        record.ControlSourceSelectParameterList.AddRange(LoadParamList(reader));
                        break;
                    case s_XmlRequiredVirtualDevs:
                        record.RequiredVirtualDevs = (RequiredVirtualDevices) Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;
                    case s_XmlSmartParameterList:
                        record.SmartParameterList.AddRange(LoadParamList(reader));
                        break;
                    case s_XmlStatusParameterList:
                        record.StatusParameterList.AddRange(LoadParamList(reader));
                        break;
                    case s_XmlUserSetSelInstance:
                        record.UserSetSelectionInstance = Math2.ParseHexUInt(reader.ReadElementContentAsString());
                        break;
                    case s_XmlUserSetSelections:
                        LoadSelections(reader, record.UserSetSelections);
                        break;
                    case s_XmlPeripheralPortItems:
                        LoadPeripheralPortItems(reader, record);
                        break;
                } 
            }
        }

        /// <summary>
        /// Adds one item for each PortItem child and skips any other child names.
        /// </summary>
        private static void LoadPeripheralPortItems(XmlReaderEx reader, PeripheralPortsDefinitionData data)
        {
            foreach (var node in reader.ChildNodes)
            {
                if (reader.Name == s_XmlPortItem)
                {
                    data.PeripheralPortItems.Add(LoadPortItem(reader));
                }
            }
        }

        /// <summary>
        /// Builds one port item from Instance and CompatibleDrivers. A missing Instance leaves the
        /// item's initial value.
        /// </summary>
        private static PeripheralPortsDefinitionItemData LoadPortItem(XmlReaderEx reader)
        {
            PeripheralPortsDefinitionItemData item = new PeripheralPortsDefinitionItemData();
            foreach (var node in reader.ChildNodes)
            {
                string name = reader.Name;
                switch (name)
                {
                    case s_XmlInstance:
                        item.Instance = Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;
                    case s_XmlCompatibleDrivers:
                        // Walks the CompatibleDrivers children one level deeper. Each DriverInfo
                        // adds one entry, and other names are skipped.
                        foreach (var subNode in reader.ChildNodes)
                        {
                            if (reader.Name == s_XmlDriverInfo)
                            {
                                item.CompatibleDrivers.Add(LoadDriverInfo(reader));
                            }
                        }
                        break;
                }
            }

            return item;
        }

        /// <summary>
        /// Reads the driver from attributes, not child elements. A missing attribute stays 0, so a
        /// DriverInfo with only DriverCode="5" yields code 5, 0 extra slots and a limit of 0.
        /// </summary>
        private static DriverInfo LoadDriverInfo(XmlReaderEx reader)
        {
            ushort driverCode = 0;
            sbyte extraSlots = 0;
            byte maxQuantity = 0; ;

            foreach (var attribute in reader.Attributes)
            {
                switch (reader.Name)
                {
                    case s_XmlDriverCode:
                        driverCode = Math2.ParseHexUShort(reader.Value);
                        break;
                    case s_XmlAdditionalSlots:
                        // Additional slots is a signed byte, so the hex helper for sbyte is used
                        // and the range is -128 to 127.
                        extraSlots = Math2.ParseHexSByte(reader.Value);
                        break;
                    case s_XmlQuantityLimit:
                        maxQuantity = Math2.ParseHexByte(reader.Value);
                        break;
                }
            }

            // The constructor takes extra slots first and driver code second, which is not the
            // attribute order, so keep the arguments in this order.
            return new DriverInfo(extraSlots, driverCode, maxQuantity);
        }

        /// <summary>
        /// Returns a new list of every Par value found in document order and ignores other child
        /// names. An element with no Par children gives an empty list. Its access is internal, so
        /// other classes in the assembly can call it.
        /// </summary>
        internal static List<ushort> LoadParamList(XmlReaderEx reader)
        {
            List<ushort> list = new List<ushort>();
            foreach (var _ in reader.ChildNodes)
            {
                if (reader.Name == s_XmlPar)
                    list.Add(Math2.ParseHexUShort(reader.ReadElementContentAsString()));
            }
            return list;
        }

        /// <summary>
        /// Expects Selection wrappers that each hold ChoiceValue children. Every ChoiceValue adds
        /// one entry, so a Selection with two values adds two, and an empty Selection adds none.
        /// </summary>
        private static void LoadSelections(XmlReaderEx reader, IList<ushort> selections)
        {
            foreach (var _ in reader.ChildNodes)
            {
                if (reader.Name == s_XmlSelection)
                    foreach (var __ in reader.ChildNodes)
                    {
                        switch (reader.Name)
                        {
                            case s_XmlChoiceValue:
                                selections.Add(Math2.ParseHexUShort(reader.ReadElementContentAsString()));
                                break;
                        }
                    }
            }
        }

        #endregion

        #endregion

        #region private members

        #region iuxml element names

        /// <summary>
        /// These strings are the on-disk element and attribute names. Renaming one stops existing
        /// files from loading that field, because unmatched names are skipped silently.
        /// </summary>
        private const string s_XmlAccessLevelSelInstance = "AccessLevelSelInstance";
        private const string s_XmlAccessLevelSelections = "AccessLevelSelections";
        private const string s_XmlSelection = "Selection";
        private const string s_XmlAvailablePeripheralPorts = "AvailablePeriphPorts";
        private const string s_XmlAvailablePorts = "AvailablePorts";
        private const string s_XmlControlSourceSelectParameterList = "ControlSourceSelectParList";
        private const string s_XmlRequiredVirtualDevs = "RequiredVirtDevs";
        private const string s_XmlSmartParameterList = "SmartParamList";
        private const string s_XmlStatusParameterList = "StatusParamList";
        private const string s_XmlUserSetSelInstance = "UserSetSelInstance";
        private const string s_XmlUserSetSelections = "UserSetSelections";

        /// <summary>
        /// Definition files use "PeriphPortItems" while the live adapter uses
        /// "PeripheralPortItems", so the two constants cannot be shared.
        /// </summary>
        private const string s_XmlPeripheralPortItems = "PeriphPortItems";
        private const string s_XmlInstance = "Instance";
        private const string s_XmlPar = "Par";

        private const string s_XmlCompatibleDrivers = "CompatibleDrivers";
        private const string s_XmlDriverCode = "DriverCode";
        private const string s_XmlAdditionalSlots = "AdditionalSlots";
        private const string s_XmlQuantityLimit = "QuantityLimit";
        private const string s_XmlChoiceValue = "ChoiceValue";
        private const string s_XmlDriverInfo = "DriverInfo";
        private const string s_XmlPortItem = "PortItem";

        #endregion

        /// <summary>
        /// Writes one Par element per value, in list order. The caller opens and closes the
        /// wrapping element.
        /// </summary>
        private void SaveParamList(XmlWriter writer, IList<ushort> list)
        {
            foreach (var item in list)
                writer.WriteElementString(s_XmlPar, Math2.ToHexString(item));
        }

        /// <summary>
        /// CompatibleDrivers is always written, even for an item with no drivers. The driver fields
        /// go out as attributes of DriverInfo, which LoadDriverInfo reads with its attribute loop.
        /// </summary>
        private void SavePortItem(XmlWriter writer, PeripheralPortsDefinitionItemData item)
        {
            writer.WriteStartElement(s_XmlPortItem);

            writer.WriteElementString(s_XmlInstance, Math2.ToHexString(item.Instance));

            writer.WriteStartElement(s_XmlCompatibleDrivers);
            foreach (var info in item.CompatibleDrivers)
            {
                writer.WriteStartElement(s_XmlDriverInfo);

                writer.WriteAttributeString(s_XmlDriverCode, Math2.ToHexString(info.DriverCode));
                writer.WriteAttributeString(s_XmlAdditionalSlots, Math2.ToHexString(info.AdditionalSlots));
                writer.WriteAttributeString(s_XmlQuantityLimit, Math2.ToHexString(info.QuantityLimit));

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // Closes the PortItem. The three closing calls must pair with the three start calls
            // above so later elements nest correctly.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Wraps a single value in Selection and ChoiceValue elements, mirroring the nested loops
        /// in LoadSelections.
        /// </summary>
        private void SaveSelection(XmlWriter writer, ushort item)
        {
            writer.WriteStartElement(s_XmlSelection);
            writer.WriteElementString(s_XmlChoiceValue, Math2.ToHexString(item));
            writer.WriteEndElement();
        }

        #endregion
    }
}
