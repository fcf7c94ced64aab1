/*
 * Writes the live device language record to XML as a single hex byte element and reads it back
 * into a new record.
 */
using System;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class DeviceLanguageLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        #region Fields

        /// <summary>
        /// SaveData and LoadData must agree on this name for a saved language to be restored.
        /// </summary>
        private const String s_XmlLanguage = "Language";

        #endregion

        #region Properties

        public System.Version MaxSupportedVersion => DpiModuleData.Version1;

        #endregion

        #region Methods

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            DeviceLanguageLiveData liveData = (DeviceLanguageLiveData)databaseData;

            // The element is omitted when Language is null, so loading leaves Language null.
            if (liveData.Language.HasValue)
                writer.WriteElementString(s_XmlLanguage, ((Byte)liveData.Language).ToHexString());
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            DeviceLanguageLiveData generated = new DeviceLanguageLiveData();
            foreach (String child in reader.ChildNodes)
            {
                String childName = reader.Name;

                // Any other child is skipped; the hex text is parsed to one byte and cast to the
                // language enum without a range check, so any byte value is kept as it is.
                if (childName == s_XmlLanguage)
                {
                    generated.Language = (StdDriveLanguage)reader.ReadElementContentAsString().ParseHexByte();
                }
            }

            return generated;
        }

        #endregion
    }
}
