/*
 * Saves live file-group data, meaning the group names and element lists of each file, to XML and
 * reads it back. The layout is Files, then File elements with a hex Number, then Group elements
 * with a hex Number and a Name, each with an Element child that holds the element list as hex.
 * Unlike the language format, files and groups are keyed by their explicit numbers, not by their
 * position. The save and load paths mirror each other.
 */
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.FileGroups
{
    public class FileGroupsLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
    #region Фиелды Xml

        const string s_XmlFiles = "Files";
        const string s_XmlFile = "File";
        const string s_XmlGroup = "Group";
        const string s_XmlElement = "Element";
        const string s_XmlNumber = "Number";
        const string s_XmlName = "Name";

    #endregion

    #region IBaseIuxmlAdapter Members

        public System.Version MaxSupportedVersion
        {
            get { return DsiModuleData.Version2_PF520; }
        }


        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            var dbData = (FileGroupsLiveData)databaseData;

            // With no files, no Files element is written.
            if (dbData.FileData.Count > 0)
            {
                writer.WriteStartElement(s_XmlFiles);

                foreach (var fileData in dbData.FileData)
                {
                    writer.WriteStartElement(s_XmlFile);
                    // File keys are written as hex strings and turned back into ushort by
                    // ParseHexUShort on load.
                    writer.WriteAttributeString(s_XmlNumber, fileData.Key.ToHexString());
                    WriteGroups(writer, fileData.Value);
                    writer.WriteEndElement();  /*s_XmlFile*/
                }

                writer.WriteEndElement();  /*s_XmlFiles*/
            }
        }

        void WriteGroups(XmlWriter writer, FileGroupsLiveFileData fileDatum)
        {
            foreach (var groupCfgData in fileDatum.GroupData)
            {
                writer.WriteStartElement(s_XmlGroup);
                writer.WriteAttributeString(s_XmlNumber, groupCfgData.Key.ToHexString());
                writer.WriteAttributeString(s_XmlName, groupCfgData.Value.Name);
                // A null element list still writes an Element child, but with no content, so every
                // Group has exactly one Element.
                if (groupCfgData.Value.Elements.IsNull())
                {
                    writer.WriteElementString(s_XmlElement, null);
                }
                else
                {
                    writer.WriteElementString(s_XmlElement, groupCfgData.Value.Elements.ToHexList());
                }
                writer.WriteEndElement();
            }
        }


        /// <summary>
        /// Only Files children are processed. Any other child element is ignored.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new FileGroupsLiveData();
            foreach (var fileContainerNode in reader.ChildNodes)
            {
                if (reader.Name == s_XmlFiles)
                {
                    ReadFiles(reader, data);
                }
            }
            return data;
        }

        void ReadFiles(XmlReaderEx reader, FileGroupsLiveData data )
        {
            foreach (var fileNode in reader.ChildNodes)
            {
                if (reader.Name == s_XmlFile)
                {
                    var instanceNumber = reader.GetAttribute(s_XmlNumber).ParseHexUShort();
                    var fileDatum = new FileGroupsLiveFileData();
                    // Files are keyed by their Number attribute, so two File elements with the
                    // same number are rejected by the dictionary's Add.
                    data.FileData.Add(instanceNumber, fileDatum);
                    
                    ReadGroups(reader, fileDatum);
                }
            }
        }

        void ReadGroups(XmlReaderEx reader, FileGroupsLiveFileData fileCfgData)
        {
            foreach (var node in reader.ChildNodes)
            {
                if (reader.Name == s_XmlGroup)
                {
                    // The name is read from the attribute before ReadElements moves the reader
                    // into the group's children.
                    var groupCfgData = new FileGroupsLiveGroupData
                    {
                        Name = reader.GetAttribute(s_XmlName),
                    };
                    fileCfgData.GroupData.Add(reader.GetAttribute(s_XmlNumber).ParseHexUShort(), groupCfgData);
                    ReadElements(reader, groupCfgData);
                }
            }
        }

        /// <summary>
        /// If a group holds several Element children, each one replaces the list set before, so the
        /// last one wins.
        /// </summary>
        void ReadElements(XmlReaderEx reader, FileGroupsLiveGroupData groupCfgData)
        {
            foreach (var node in reader.ChildNodes)
            {
                if (reader.Name == s_XmlElement)
                {
                    groupCfgData.Elements = reader.ReadElementContentAsString().ParseHexListUShort();
                }
            }
        }


    #endregion

    }
}
