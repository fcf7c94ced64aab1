/*
 * Writes DpiExtensionsLiveData as XML elements and reads them back. SaveData writes user text only
 * when it is non-empty, and writes the CRC and the signature only when their valid flags are set.
 * LoadData sets each valid flag when it reads the matching element, so a value that was never
 * written comes back marked invalid. The element-name constants are shared by both directions and
 * must stay identical.
 */
using System;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    public class DpiExtensionsLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        #region Constants
        private const string XmlUserText = "UserText";
        private const string XmlAdcConfigSignature = "AdcConfigSignature";
        private const string XmlNvsCRC = "NvsCRC";
        #endregion

        #region Init

        /// <summary>
        /// Records written by this adapter are capped at DsiModuleData.Version1.
        /// </summary>
        public System.Version MaxSupportedVersion
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DsiModuleData.Version1; }
        }
        #endregion

        #region Save/Load

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            DpiExtensionsLiveData data = (DpiExtensionsLiveData)databaseData;

            if (!string.IsNullOrEmpty(data.UserText))
            {
                // The text goes through BlankOutInvalidXmlChars and TrimNullWhite before it is
                // written, so text loaded back can differ from the value held in memory.
                writer.WriteElementString(XmlUserText, data.UserText.BlankOutInvalidXmlChars().TrimNullWhite());
            }

            if (data.NvsCrcIsValid)
            {
                // The CRC is written with ToHexString and read back with ParseHexUInt, so the two
                // formats must match.
                writer.WriteElementString(XmlNvsCRC, data.NvsCrc.ToHexString());
            }

            if (data.AdcConfigSignatureIsValid)
            {
                writer.WriteElementString(XmlAdcConfigSignature, data.AdcConfigSignature.ToString());
            }
        }

        public RecordInfo LoadData(Utilities.XmlReaderEx reader)
        {
            DpiExtensionsLiveData returnVal = new DpiExtensionsLiveData();

            // The switch reads reader.Name, not childNode, so it depends on ChildNodes leaving the
            // reader on each child in turn. Unknown elements are ignored.
            foreach (string childNode in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlUserText:
                        returnVal.UserText = reader.ReadElementContentAsString().TrimNullWhite();
                        break;
                    case XmlNvsCRC:
                        returnVal.NvsCrc = reader.ReadElementContentAsString().ParseHexUInt();
                        returnVal.NvsCrcIsValid = true;
                        break;
                    case XmlAdcConfigSignature:
                        // Guid.Parse throws FormatException on malformed text, so a bad signature
                        // element aborts the whole load.
                        returnVal.AdcConfigSignature = Guid.Parse(reader.ReadElementContentAsString());
                        returnVal.AdcConfigSignatureIsValid = true;
                        break;
                } // SWITCH
            } // foreach
            return returnVal;
        }
        #endregion
    }
}
