/*
 * Persists the device language definition record, its list of supported languages, to and from the
 * XML project format. SaveData packs every language into one byte inside a single hex-list
 * element, and LoadData reads that element back into a new record, keeping the stored order.
 */
using System;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class DeviceLanguageDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region Fields

        /// <summary>
        /// SaveData and LoadData must agree on this name, or LoadData passes over what SaveData
        /// wrote and returns a record with no languages.
        /// </summary>
        private const String s_XmlSupportedLanguages = "SupportedLanguages";

        #endregion

        #region Properties

        /// <summary>
        /// Highest definition version this adapter handles, the same Version1_1 that
        /// UpgradeDefinitionData stamps on upgraded records.
        /// </summary>
        public System.Version MaxSupportedVersion => DpiModuleData.Version1_1;

        #endregion

        #region Methods

        public RecordInfo CreateEmptyData()
        {
            return new DeviceLanguageDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiDeviceLanguageClass)target).DefinitionData = (DeviceLanguageDefinitionData)databaseData;
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            DeviceLanguageDefinitionData definitionData = (DeviceLanguageDefinitionData)databaseData;

            writer.WriteStartElement(s_XmlSupportedLanguages);
            int count = definitionData.Languages.Count;
            // The element is written even for an empty list, but gets content only when at least
            // one language exists; for example two languages with values 0x01 and 0x03 are written
            // as a hex list of those two bytes, in that order.
            if (count > 0)
            {
                Byte[] bytes = new Byte[count];
                for (int i = 0; i < count; i++)
                {
                    // Each language is narrowed to one byte, the same width the device uses for
                    // each entry of its supported-languages reply.
                    bytes[i] = (Byte)definitionData.Languages[i].Language;
                }
                writer.WriteValue(bytes.ToHexList());
            }
            writer.WriteEndElement();
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            DeviceLanguageDefinitionData generated = new DeviceLanguageDefinitionData();

            foreach (String child in reader.ChildNodes)
            {
                String childName = reader.Name;

                // Only the SupportedLanguages child is read and any other child is passed over; if
                // it is absent, nothing is added to the list.
                if (childName == s_XmlSupportedLanguages)
                {
                    Byte[] values = reader.ReadElementContentAsString().ParseHexListByte().ToArray();
                    // Bytes are appended in stored order, with no check for duplicates or for
                    // whether each value is a defined language.
                    foreach (Byte value in values)
                    {
                        DeviceLanguageDefinitionSupportedLanguageData languageData = new DeviceLanguageDefinitionSupportedLanguageData();
                        languageData.Language = (StdDriveLanguage)value;
                        generated.Languages.Add(languageData);
                    }
                }
            }

            return generated;
        }

        #endregion
    }
}
