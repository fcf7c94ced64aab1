/*
 * Saves file-group language text (file names and group names) to XML and reads it back. The layout
 * is Files, then File elements that carry a Name attribute, then Group elements that also carry a
 * Name attribute. Files and groups have no number in the XML, so their order in the document is
 * their identity, and it must match the 1-based group numbering that DsiFileItem uses when it
 * applies language data. SetData hands loaded data to the file-groups manager, which passes it on
 * to its files.
 */
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.FileGroups
{
    class FileGroupsLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
    {
    #region Фиелды Xml

        const string s_XmlFiles = "Files";
        const string s_XmlFile = "File";
        const string s_XmlGroup = "Group";
        const string s_XmlName = "Name";

    #endregion





    #region IDefinitionIuxmlAdapter Members

        /// <summary>
        /// Produces the empty record type that LoadData fills.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new FileGroupsLanguageData();
        }

        /// <summary>
        /// The target must be a file-groups manager and the record must be language data, or the
        /// casts fail.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDsiFileGroupsClass)target).SetLanguageData((FileGroupsLanguageData)databaseData);
        }

    #endregion




    #region IBaseIuxmlAdapter Members

        /// <summary>
        /// Data from versions above this one is beyond what this adapter declares it supports.
        /// </summary>
        public System.Version MaxSupportedVersion
        {
            get { return DsiModuleData.Version2_PF520; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            var dbData = (FileGroupsLanguageData)databaseData;

            // With no files, nothing is written, not even an empty Files element. LoadData then
            // returns empty data.
            if (dbData.Files.Count > 0)
            {
                writer.WriteStartElement(s_XmlFiles);

                foreach (var fileDatum in dbData.Files)
                {
                    writer.WriteStartElement(s_XmlFile);
                    writer.WriteAttributeString(s_XmlName, fileDatum.Name);
                    // Groups are written in list order with no index, so reading them back
                    // rebuilds the same order.
                    WriteGroups(fileDatum, writer);
                    writer.WriteEndElement();  /*s_XmlFile*/
                }

                writer.WriteEndElement();  /*s_XmlFiles*/
            }
        }

        /// <summary>
        /// Child elements other than Files are skipped, which leaves the result empty.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var retval = new FileGroupsLanguageData();
            foreach (var node in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlFiles:
                        ReadFiles(retval, reader);
                        break;
                }
            }
            return retval;
        }

        void ReadFiles(FileGroupsLanguageData data, XmlReaderEx reader)
        {
            ushort instance = 1;
            foreach (var fileNode in reader.ChildNodes)
            {
                if (reader.Name == s_XmlFile)
                {
                    var datum = new FileGroupsLanguageFileData();
                    // The entry is added before its name is read, so the list position matches the
                    // File's position in the XML.
                    data.Files.Add(datum);

                    // A File without a Name attribute aborts the whole load with an exception.
                    if (!reader.MoveToAttribute(s_XmlName))
                    {
                        throw new System.Exception("No File name in Lang DB");
                    }
                    datum.Name = reader.Value;

                    ReadGroups(datum, reader);

                    instance++;
                }
            }
        }
        /// <summary>
        /// Reads the Group children of the current File in order. A Group missing its Name
        /// attribute throws just as a File does.
        /// </summary>
        void ReadGroups(FileGroupsLanguageFileData data, XmlReaderEx reader)
        {
            ushort instance = 1;
            foreach (var node in reader.ChildNodes)
            {
                if (reader.Name == s_XmlGroup)
                {
                    var datum = new FileGroupsLanguageGroupData();
                    data.Groups.Add(datum);

                    if (!reader.MoveToAttribute(s_XmlName))
                    {
                        throw new System.Exception("No Group name in Lang DB");
                    }
                    datum.Name = reader.Value;

                    instance++;
                }
            }
        }

        void WriteGroups(FileGroupsLanguageFileData data, XmlWriter writer)
        {
            foreach (var groupDatum in data.Groups)
            {
                writer.WriteStartElement(s_XmlGroup);
                writer.WriteAttributeString(s_XmlName, groupDatum.Name);
                writer.WriteEndElement();
            }
        }

    #endregion
    }
}
