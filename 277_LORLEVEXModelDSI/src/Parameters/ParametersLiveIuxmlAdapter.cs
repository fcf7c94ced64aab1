/*
 * Serializes live DSI parameter values to and from IUXML. SaveData writes a Parameters element
 * holding one ParamX child per parameter that has a value, with its number and value as hex
 * attributes. LoadData scans the record's children, and ReadParameters and ReadParameter rebuild a
 * ParametersLiveData keyed by parameter number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using System.Xml;
using LORLEVEX.Model.StdDrive;
using System.Globalization;

namespace LORLEVEX.Model.DSI.Parameters
{
    public class ParametersLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        private const string XmlParameters = "Parameters";
        private const string XmlParamX = "ParamX";
        private const string XmlNum = "Num";
        private const string XmlParType = "ParType";
        public const string XmlValue = "Value";

        public Version MaxSupportedVersion { [DebuggerStepThrough] get { return DsiModuleData.Version1; } }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            ParametersLiveData data = (ParametersLiveData)databaseData;
            // Nothing is written unless the record has the ConfigNvsData flag and at least one
            // entry. Entries without a value are skipped, so the Parameters element can still end
            // up empty.
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                if (data.Parameters.Count > 0)
                {
                    writer.WriteStartElement(XmlParameters);
                    foreach (KeyValuePair<ushort, ParametersLiveItemData> param in data.Parameters)
                    {
                        if (param.Value.Value.HasValue)
                        {
                            writer.WriteStartElement(XmlParamX);
                            writer.WriteAttributeString(XmlNum, param.Key.ToHexString());
                            writer.WriteAttributeString(XmlValue, param.Value.Value.Value.ToHexString());
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            ParametersLiveData result = new ParametersLiveData();
            foreach (string childNode in reader.ChildNodes)
            {
                // Only children named Parameters are read; other children add nothing to the
                // result.
                if (reader.Name == XmlParameters)
                {
                    ReadParameters(reader, result);
                }
            }
            return result;
        }

        private void ReadParameters(XmlReaderEx reader, ParametersLiveData data)
        {
            foreach (string childNode in reader.ChildNodes)
            {
                if (reader.Name == XmlParamX)
                {
                    ReadParameter(reader, data);
                }
            }
        }

        private void ReadParameter(XmlReaderEx reader, ParametersLiveData data)
        {
            ushort number = 0;
            string dataType = StandardParameterTypes.Normal;

            // The Num attribute is required: a missing or non-hex number throws and stops the
            // whole load.
            if (!reader.MoveToAttribute(XmlNum))
            {
                throw new Exception(Properties.Resources.LiveData_SerializationNoNumber);
            }
            if (!reader.Value.TryParseHex(out number))
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Properties.Resources.LiveData_SerializationBadNumberValue, reader.Value));
            }
            if (reader.MoveToAttribute(XmlParType))
            {
                dataType = reader.Value;
            }

            // Returns from the attribute to the element, so ReadSubtree starts at the ParamX
            // element itself.
            reader.MoveToElement();
            XmlReaderEx subReader = new XmlReaderEx(reader.ReadSubtree());
            ParametersLiveItemData paramData = new ParametersLiveItemData();
            foreach (string attribute in subReader.Attributes)
            {
                switch (reader.Name)
                {
                    case XmlValue: paramData.Value = reader.Value.ParseHexUShort(); break;
                }
            }
            // Indexer assignment means a repeated number replaces the earlier entry instead of
            // throwing.
            data.Parameters[number] = paramData;
        }
    }
}
