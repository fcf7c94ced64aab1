/*
 * Converts FileDefinitionData to and from XML. The option support bits are written as a hex
 * element and the manifest as a byte string element. Each instance gets one FileInfo element with
 * a hex Instance attribute, optional support bits and its compressed data. LoadData rebuilds the
 * same structure, dispatching on element names, and MaxSupportedVersion limits it to Version1
 * data.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.Properties;
using System.Xml;
using System;

namespace LORLEVEX.Model.DPI.File
{
    internal class FileDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        private const string s_XmlInstance = "Instance";

        private const string s_XmlFileInfo = "FileInfo";

        private const string s_XmlSupportBits = "SupportBits";
        private const string s_XmlData = "Data";
        private const string s_XmlFileManifest = "FileManifest";

        public RecordInfo CreateEmptyData()
        {
            return new FileDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiFileClass)target).DefinitionData = (FileDefinitionData)databaseData;
        }

        /// <summary>
        /// Definition data up to Version1 can be stored and loaded through this adapter.
        /// </summary>
        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        /// <summary>
        /// Walks each child element and dispatches on its name. Unknown elements are ignored, and a
        /// missing SupportBits element leaves the default flags.
        /// </summary>
        public RecordInfo LoadData(LORLEVEX.Utilities.XmlReaderEx reader)
        {
            FileDefinitionData data = new FileDefinitionData();

            foreach (string top in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlSupportBits:
                        data.SupportBits = (FileSupportBits)Math2.ParseHexULong(reader.ReadElementContentAsString());
                        break;
                    case s_XmlFileManifest:
                        this.ReadFileManifest(reader, data);
                        break;
                    case s_XmlFileInfo:
                        this.ReadFileInfo(reader, data);
                        break;
                    default:
                        break;
                }
            }

            return data;
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            FileDefinitionData definitionData = (FileDefinitionData)databaseData;

            // We need to write out all of the definition data here.

            ulong supportBits = (ulong)definitionData.SupportBits;
            // Zero support bits are omitted, so LoadData sees no SupportBits element for them.
            if (supportBits != 0)
            {
                writer.WriteElementString(s_XmlSupportBits, Math2.ToHexString(supportBits));
            }

            // Write Definition.FileManifest
            definitionData.FileManifest.Position = 0;
            var manifestData = definitionData.FileManifest.ToByteArray();
            // The manifest element is written even when the manifest is empty. ReadFileManifest
            // reads it back.
            writer.WriteElementString(s_XmlFileManifest, manifestData.ToByteString());

            // Write Definition.FileInfo (1-N)
            if (definitionData.Items.Count() > 0)
            {
                foreach (var pair in definitionData.Items)
                {
                    writer.WriteStartElement(s_XmlFileInfo);
                    // Instance is written as a hex attribute, matching ParseHexUShort in
                    // ReadFileInfo.
                    writer.WriteAttributeString(s_XmlInstance, Math2.ToHexString(pair.Key));

                    supportBits = (ulong)pair.Value.SupportBits;
                    if (supportBits != 0)
                    {
                        writer.WriteElementString(s_XmlSupportBits, Math2.ToHexString(supportBits));
                    }

                    pair.Value.Data.Position = 0;
                    var data = pair.Value.Data.ToByteArray();
                    writer.WriteElementString(s_XmlData, data.ToByteString());
                    writer.WriteEndElement();
                }
            }
        }

        private void ReadFileManifest(XmlReaderEx reader, FileDefinitionData definitionData)
        {
            // Splits the element text into tokens, drops empty tokens and parses each token as a
            // hex byte.
            var manifestData = reader.ReadElementContentAsString().Split2(StringSplitOptions.RemoveEmptyEntries).Select(x => Math2.ParseHexByte(x)).ToArray();

            // Write to definition File Manifest
            definitionData.FileManifest.Write(manifestData);

            // Rewinds after writing, so later readers of the manifest start at its first byte.
            definitionData.FileManifest.Position = 0;
        }

        private IList<FileManifestInstanceInfo> GetFileInstanceTypes(FileDefinitionData definitionData)
        {
            var parser = new FileManifestParser(definitionData.FileManifest);

            return parser.SupportedFileInstances;
        }

        private void ReadFileInfo(XmlReaderEx reader, FileDefinitionData definitionData)
        {
            ushort instance = 0;

            // A FileInfo element without an Instance attribute aborts loading with an exception.
            if (reader.MoveToAttribute(s_XmlInstance))
            {
                instance = Math2.ParseHexUShort(reader.Value);
            }
            else
            {
                throw new Exception("No instance was defined in file ");
            }

            // SupportBits and Data are both optional, and an item missing either keeps the
            // FileDefinitionItemData default for it.
            FileDefinitionItemData data = new FileDefinitionItemData();

            // Parse Support bits and compressed data.
            foreach (string child in reader.ChildNodes)
            {
                if (reader.Name == s_XmlSupportBits)
                {
                    data.SupportBits = (FileItemSupportBits)Math2.ParseHexULong(reader.ReadElementContentAsString());
                }
                if (reader.Name == s_XmlData)
                {
                    var compressedData = reader.ReadElementContentAsString().Split2(StringSplitOptions.RemoveEmptyEntries).Select(x => Math2.ParseHexByte(x)).ToArray();

                    // Write raw binary data to FileCompressedData class stream
                    data.Data.Write(compressedData);
                    data.Data.Position = 0;
                }
            }

            definitionData.Items.Add(instance, data);
        }
    }
}
