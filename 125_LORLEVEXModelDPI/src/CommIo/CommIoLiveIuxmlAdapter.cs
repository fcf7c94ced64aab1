/*
 * Saves and loads comm-I/O live data as IUXML. On save, only records flagged ConfigNvsData are
 * written, as one IoParameterValues element with an Item per entry. Each Item carries the port,
 * the parameter number and three key flags as attributes, and the value as element text. On load,
 * every IoParameterValues child is scanned for Item elements, and each one is rebuilt into an
 * IoParameterKey and added to the same dictionary; other elements are skipped. Flags are written
 * with bool.ToString, for example IsVirtual="True", and read back with bool.Parse.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    public class CommIoLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        #region private fields
        private const string s_XmlIoValues = "IoParameterValues";

        private const string s_XmlItem = "Item";
        private const string s_XmlPort = "Port";
        private const string s_XmlParameter = "Parameter";
        private const string s_XmlIsVirtual = "IsVirtual";
        private const string s_XmlIsDiagnostic = "IsDiagnostic";
        private const string s_XmlIsLink = "IsLink";
        #endregion

        #region IBaseIuxmlAdapter
        /// <summary>
        /// The highest IUXML version this adapter declares it can handle.
        /// </summary>
        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            CommIoLiveData data = (CommIoLiveData)databaseData;

            // Without the ConfigNvsData flag nothing is written at all, so loading that output
            // yields an empty dictionary.
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                WriteParameters(data.ParameterValues, writer);
            }
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            CommIoLiveData data = new CommIoLiveData();

            // Several IoParameterValues elements would all fill the same dictionary.
            foreach (var i in reader.ChildNodes)
            {
                string name = reader.Name;

                if (name == s_XmlIoValues)
                {
                    ReadParameters(data.ParameterValues, reader);
                }
            }

            return data;
        }
        #endregion

        #region private members
        private void WriteParameters(IDictionary<IoParameterKey, uint> parameters, XmlWriter writer)
        {
            writer.WriteStartElement(s_XmlIoValues);

            // Items are written in the dictionary's enumeration order.
            foreach (var parameter in parameters)
            {
                writer.WriteStartElement(s_XmlItem);

                writer.WriteAttributeString(s_XmlPort, Math2.ToDecString(parameter.Key.Port));
                writer.WriteAttributeString(s_XmlParameter, Math2.ToDecString(parameter.Key.Parameter));
                writer.WriteAttributeString(s_XmlIsVirtual, parameter.Key.IsVirtual.ToString());
                writer.WriteAttributeString(s_XmlIsDiagnostic, parameter.Key.IsDiagnostic.ToString());
                writer.WriteAttributeString(s_XmlIsLink, parameter.Key.IsLink.ToString());

                // The value goes in as text after the attributes, because XmlWriter accepts
                // attributes only before element content.
                writer.WriteString(Math2.ToDecString(parameter.Value));

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        private static void ReadParameters(IDictionary<IoParameterKey, uint> parameters, XmlReaderEx reader)
        {
            foreach (var i in reader.ChildNodes)
            {
                // Only Item children are read; any other child is passed over.
                if (i == s_XmlItem)
                {
                    ReadParameterItem(parameters, reader);
                }
            }
        }

        private static void ReadParameterItem(IDictionary<IoParameterKey, uint> parameters, XmlReaderEx reader)
        {
            // bool.Parse throws when a flag attribute is missing or not True/False in any case,
            // which aborts the whole load.
            byte port = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlPort));
            ushort param = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlParameter));
            bool isVirtual = bool.Parse(reader.GetAttribute(s_XmlIsVirtual));
            bool isDiagnostic = bool.Parse(reader.GetAttribute(s_XmlIsDiagnostic));
            bool isLink = bool.Parse(reader.GetAttribute(s_XmlIsLink));

            // Reads the text value and moves the reader past the Item element.
            uint value = Math2.ParseIntegerUInt(reader.ReadElementContentAsString());

            IoParameterKey key = new IoParameterKey(port, param, isVirtual, isDiagnostic, isLink);
            // Add throws if two Items decode to the same key.
            parameters.Add(key, value);
        }
        #endregion
    }
}
