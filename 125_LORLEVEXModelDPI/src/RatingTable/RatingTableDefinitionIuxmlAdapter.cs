/*
 * Saves rating-table definition data to IUXML and loads it back. The format has an optional hex
 * element for the rating option bit mask and an optional element wrapping the unzipped
 * rating-table XML. SaveData copies the table stream into the writer as nodes, and LoadData copies
 * the subtree back into a fresh definition's stream. MaxSupportedVersion reports
 * DpiModuleData.Version1.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System;
using System.Xml;

namespace LORLEVEX.Model.DPI.RatingTable
{
    internal class RatingTableDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region XML tags/constants
        private const string s_XmlRatingOptionBitMask = "RatingOptionBitMask";
        private const string s_XmlRatingTableXmlString = "RatingTableXmlString";
        #endregion



        #region IBaseIuxmlAdapter and IDefinitionCacheAdapter

        #region Public/External/Definition Methods

        #region IDefinitionCacheAdapter Members
        public RecordInfo CreateEmptyData()
        {
            return new RatingTableDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiRatingTableClass)target).DefinitionData = (RatingTableDefinitionData)databaseData;
        }
        #endregion
        #endregion


        #region IBaseIuxmlAdapter Members

        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            RatingTableDefinitionData definitionData = (RatingTableDefinitionData)databaseData;
            // A zero mask is not written, and LoadData starts from RatingOptionBitMask.None when
            // the element is absent.
            if ((byte)definitionData.RatingOptionBitMask != 0)
            {
                writer.WriteElementString(s_XmlRatingOptionBitMask, Math2.ToHexString((byte)definitionData.RatingOptionBitMask));
            }
            // An absent or empty stream writes no element. The stream is rewound before parsing,
            // and CloseInput false keeps it open after the reader closes. MoveToContent skips any
            // declaration, so the root element is copied inside the wrapper.
            if (definitionData.RatingTableXmlString.IsNotNull() && definitionData.RatingTableXmlString.Length > 0)
            {
                writer.WriteStartElement(s_XmlRatingTableXmlString);
                definitionData.RatingTableXmlString.Position = 0;
                XmlReader reader = XmlReader.Create(definitionData.RatingTableXmlString, new XmlReaderSettings() { CloseInput = false, IgnoreWhitespace = true });
                reader.MoveToContent();
                writer.WriteNode(reader, false);
                reader.Close();
            }
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            RatingTableDefinitionData databaseData = new RatingTableDefinitionData();
            databaseData.RatingOptionBitMask = RatingOptionBitMask.None;

            // The switch uses reader.Name for the current child; elements with other names get no
            // handling in it.
            foreach (string tag in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlRatingOptionBitMask:
                        databaseData.RatingOptionBitMask = (RatingOptionBitMask)Math2.ParseHexByte(reader.ReadElementContentAsString());
                        break;
                    case s_XmlRatingTableXmlString:
                        XmlWriter subPartWriter = XmlHelper.GetSubPartWriter(databaseData.RatingTableXmlString);
                        // ReadStartElement steps inside the wrapper, so only the enclosed table
                        // XML goes into the definition's stream. Closing the sub-part writer
                        // finishes that copy.
                        reader.ReadStartElement();
                        subPartWriter.WriteNode(reader.ReadSubtree(), false);
                        subPartWriter.Close();
                        break;
                }
            }
            return databaseData;
        }

        #endregion

        #endregion
    }
}
