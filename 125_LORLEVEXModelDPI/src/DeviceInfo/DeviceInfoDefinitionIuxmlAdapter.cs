/*
 * Writes the device-information definition record as XML child elements and reads it back.
 * SaveData always writes FamilyText, ConfigText and SupportBits, but writes every other field only
 * when it differs from a default (ProductSeriesNumber of 1, zero numbers, empty text or lists).
 * LoadData starts from a fresh DeviceInfoDefinitionData and overwrites only the fields whose
 * elements it meets. An omitted field therefore round-trips only if the constructor starts it at
 * the same default that SaveData skipped. Numeric fields are written as hex through Math2 and
 * parsed back with the matching hex parsers. SetData and GetData move the record into and out of
 * the owning IDpiDeviceInfoClass.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LORLEVEX.Model.Core;
    using System.Xml;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.Core.Iuxml;

    /// <summary>
    /// Performs BulkIO save/load operations for the Definition data of the Device Information Class.
    /// </summary>
    class DeviceInfoDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        private const string XmlFamilyText = "FamilyText";
        private const string XmlProductSeriesNumber = "ProdSeriesNum";
        private const string XmlConfigText = "ConfigText";
        private const string XmlCustomText = "CustomText";
        private const string XmlSupportBits = "SupportBits";
        private const string XmlCompatibleFamilyCodes = "CompatibleFamilyCodes";
        private const string XmlExtendedSupportBits = "ExtSupportBits";
        private const string XmlSupportedVirtualPorts = "SupportedVirtPorts";
        private const string XmlLogicCommandParameter = "LogicCmdPar";
        private const string XmlLogicStatusParameter = "LogicStsPar";
        private const string XmlSiDriverCode = "SiDriverCode";

        public RecordInfo CreateEmptyData()
        {
            return new DeviceInfoDefinitionData();
        }
        /// <summary>
        /// The casts throw InvalidCastException if the record is not a DeviceInfoDefinitionData or
        /// the target does not implement IDpiDeviceInfoClass.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiDeviceInfoClass)target).DefinitionData = (DeviceInfoDefinitionData)databaseData;
        }

        public RecordInfo GetData(IDataManager target)
        {
            return ((IDpiDeviceInfoClass)target).DefinitionData;
        }

        /// <summary>
        /// Gets the maximum support version.
        /// </summary>
        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        /// <summary>
        /// Saves the relevant data with iXML.
        /// </summary>
        public void SaveData(RecordInfo databaseData, System.Xml.XmlWriter writer)
        {
            var op = (DeviceInfoDefinitionData)databaseData;

            writer.WriteElementString(XmlFamilyText, op.FamilyText);
            // A series number of 1 is not written at all. A saved 1 comes back as 1 only because
            // LoadData keeps the new record's initial value when the element is absent.
            if (op.ProductSeriesNumber != (byte)1)
            {
                writer.WriteElementString(XmlProductSeriesNumber, Math2.ToHexString(op.ProductSeriesNumber));
            }
            writer.WriteElementString(XmlConfigText, op.ConfigText);
            if (op.CustomizationText.HasContent())
                writer.WriteElementString(XmlCustomText, op.CustomizationText);
            // The flag enum is widened to ulong, so the whole set is stored as one hex number.
            // LoadData reverses this with ParseHexULong followed by a cast back to
            // DpiProductSupportOptions.
            writer.WriteElementString(XmlSupportBits, Math2.ToHexString((ulong)op.SupportBits));
            if (op.CompatibleFamilyCodes.Count > 0)
            {
                writer.WriteElementString(XmlCompatibleFamilyCodes, Math2.ToHexList(op.CompatibleFamilyCodes));
            }
            ulong extendedSupportBits = (ulong)op.ExtendedSupportBits;
            // A zero flag set writes no element, which keeps files free of empty defaults. The
            // same skip-when-zero rule covers the logic parameters and SiDriverCode below.
            if (extendedSupportBits != 0)
            {
                writer.WriteElementString(XmlExtendedSupportBits, Math2.ToHexString(extendedSupportBits));
            }
            if (op.SupportedVirtualPorts.Count > 0)
            {
                writer.WriteElementString(XmlSupportedVirtualPorts, Math2.ToHexList(op.SupportedVirtualPorts));
            }
            if (op.LogicCommandParameter != (ushort)0)
            {
                writer.WriteElementString(XmlLogicCommandParameter, Math2.ToHexString(op.LogicCommandParameter));
            }
            if (op.LogicStatusParameter != (ushort)0)
            {
                writer.WriteElementString(XmlLogicStatusParameter, Math2.ToHexString(op.LogicStatusParameter));
            }

            if (op.SiDriverCode != (ushort)0)
            {
                writer.WriteElementString(XmlSiDriverCode, Math2.ToHexString(op.SiDriverCode));
            }
        }
        /// <summary>
        /// Loads the relevant data from iXML.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            // Setup
            var data = new DeviceInfoDefinitionData();
            // On each pass the switch looks at reader.Name, the current child element. Each
            // handled case consumes that element's content with ReadElementContentAsString.
            foreach (string name in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlFamilyText:
                        data.FamilyText = reader.ReadElementContentAsString();
                        break;

                    case XmlProductSeriesNumber:
                        // Variable text is declared in this case section but is reused by the
                        // later cases, because all sections of a switch share one scope.
                        var text = reader.ReadElementContentAsString();
                        data.ProductSeriesNumber = Math2.ParseHexByte(text);
                        break;

                    case XmlConfigText:
                        data.ConfigText = reader.ReadElementContentAsString();
                        break;

                    case XmlCustomText:
                        data.CustomizationText = reader.ReadElementContentAsString();
                        break;

                    case XmlSupportBits:
                        text = reader.ReadElementContentAsString();
                        data.SupportBits = (DpiProductSupportOptions)Math2.ParseHexULong(text);
                        break;

                    case XmlCompatibleFamilyCodes:
                        text = reader.ReadElementContentAsString();
                        // Codes are appended, so several CompatibleFamilyCodes elements in one
                        // record accumulate into a single list. SupportedVirtualPorts behaves the
                        // same way.
                        data.CompatibleFamilyCodes.AddRange<byte>(Math2.ParseHexListByte(text));
                        break;

                    case XmlExtendedSupportBits:
                        text = reader.ReadElementContentAsString();
                        data.ExtendedSupportBits = (DpiProductExtendedSupportOptions)Math2.ParseHexULong(text);
                        break;

                    case XmlSupportedVirtualPorts:
                        text = reader.ReadElementContentAsString();
                        data.SupportedVirtualPorts.AddRange(Math2.ParseHexListByte(text));
                        break;

                    case XmlLogicCommandParameter:
                        text = reader.ReadElementContentAsString();
                        data.LogicCommandParameter = Math2.ParseHexUShort(text);
                        break;

                    case XmlLogicStatusParameter:
                        text = reader.ReadElementContentAsString();
                        data.LogicStatusParameter = Math2.ParseHexUShort(text);
                        break;

                    case XmlSiDriverCode:
                        text = reader.ReadElementContentAsString();
                        data.SiDriverCode = Math2.ParseHexUShort(text);
                        break;
                }
            }

            return data;
        }
    }
}
