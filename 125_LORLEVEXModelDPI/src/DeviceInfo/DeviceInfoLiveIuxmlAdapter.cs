/*
 * Saves and loads the live device-information record as XML child elements. For NvsCrc and
 * AdcConfigSignature, the presence of the element stands in for the separate validity flags.
 * SaveData writes each of them only when its IsValid flag is set, and LoadData sets the matching
 * flag to true whenever it reads that element. Absent elements leave the flags at their initial
 * values.
 */
namespace LORLEVEX.Model.DPI.DeviceInfo
{
    using System;
    using System.Xml;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Utilities;

    public class DeviceInfoLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        private const string XmlUserText = "UserText";
        private const string XmlNvsCrc = "NvsCrc";
        private const string XmlAdcConfigSignature = "AdcConfigSignature";

        public Version MaxSupportedVersion => DpiModuleData.Version1;

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            var op = (DeviceInfoLiveData)databaseData;

            // Null and empty user text both produce no element, so either one loads back as the
            // new record's initial UserText.
            if (!string.IsNullOrEmpty(op.UserText))
                writer.WriteElementString(XmlUserText, op.UserText.BlankOutInvalidXmlChars());
            if (op.NvsCrcIsValid)
                writer.WriteElementString(XmlNvsCrc, Math2.ToHexString(op.NvsCrc));
            if (op.AdcConfigSignatureIsValid)
                writer.WriteElementString(XmlAdcConfigSignature, op.AdcConfigSignature.ToString());
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new DeviceInfoLiveData();
            foreach (string name in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlUserText:
                        data.UserText = reader.ReadElementContentAsString().TrimNullWhite();
                        break;

                    case XmlNvsCrc:
                        data.NvsCrc = Math2.ParseHexUInt(reader.ReadElementContentAsString());
                        data.NvsCrcIsValid = true;
                        break;

                    case XmlAdcConfigSignature:
                        // Guid.Parse throws FormatException on malformed text, so a damaged
                        // signature stops the load before the validity flag is set.
                        data.AdcConfigSignature = Guid.Parse(reader.ReadElementContentAsString());
                        data.AdcConfigSignatureIsValid = true;
                        break;
                }
            }

            return data;
        }
    }
}
