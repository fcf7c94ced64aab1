/*
 * Reads an XML file manifest listing the file instances a device supports, turning each Instance
 * element into a FileManifestInstanceInfo with a number, a file type and supported write commands.
 * Parsing runs in the constructor, so SupportedFileInstances is filled as soon as the object
 * exists, and the stream is left at position 0 both before and after.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Utilities;
using System.Globalization;
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
    public class FileManifestParser : FileParser
    {
        //====================================================================
        private const string s_Instance = "Instance";
        private const string s_Number = "Number";
        private const string s_FileType = "FileType";
        private const string s_Command = "Command";

        //====================================================================
        private IList<FileManifestInstanceInfo> m_supportedFileInstances;

        //====================================================================
        public FileManifestParser(Stream stream) : base(stream)
        {
            this.ParseFileStream();
        }

        //====================================================================
        public override void ParseFileStream()
        {
            m_supportedFileInstances = new List<FileManifestInstanceInfo>();

            // Rewinding lets the same stream be parsed again, and the reset after parsing leaves
            // it ready for other readers.
            this.Stream.Position = 0;
            using (XmlReaderEx xmlReader = new XmlReaderEx(XmlReader.Create(this.Stream)))
            {
                //parse the file
                foreach (string nodeName in xmlReader.ChildNodes) 
                {
                    // Only child elements named Instance are used; any other child is passed over.
                    switch (xmlReader.Name)
                    {
                        case s_Instance:
                            this.ParseInstance(xmlReader);
                            break;
                    }
                }
            }

            this.Stream.Position = 0;
        }

        //====================================================================
        private void ParseInstance(XmlReaderEx xmlReader)
        {
            ushort number = 0;
            FileInstance fileType = (FileInstance)0;
            ushort commandType = 0;

            if (xmlReader.MoveToAttribute(s_Number))
            {
                // Number and Command use UInt16.Parse, so non-numeric or out-of-range text throws,
                // whereas a bad FileType only fails quietly.
                number = UInt16.Parse(xmlReader.Value, CultureInfo.InvariantCulture);
            }

            if (xmlReader.MoveToAttribute(s_FileType))
            {
                // On failure Enum.TryParse sets fileType to 0, which drops the entry below.
                Enum.TryParse(xmlReader.Value, out fileType);
            }

            if (xmlReader.MoveToAttribute(s_Command))
            {
                commandType = UInt16.Parse(xmlReader.Value, CultureInfo.InvariantCulture);
            }

            // Entries with a missing or zero Number or FileType are skipped, while a missing
            // Command just leaves the command value at 0.
            if ((number != 0) && (fileType != 0))
            {
                m_supportedFileInstances.Add(new FileManifestInstanceInfo(number, fileType, (FileWriteCommand)commandType));
            }
        }   

        //====================================================================
        public IList<FileManifestInstanceInfo> SupportedFileInstances 
        {
            get { return m_supportedFileInstances; }
        }
    }
}
