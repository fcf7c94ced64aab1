using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Globalization;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.DSI;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Parses a .pf5 XML file into a UsbAppFileData. Any malformed value or missing attribute
    /// raises an exception, which Open turns into a failed Result.
    /// </summary>
    public class Pf5Reader
    {
        private UsbAppFileData m_fileData;

        public Pf5Reader()
        {
            m_fileData = new UsbAppFileData();
        }

        public UsbAppFileData FileData
        {
            get
            {
                return m_fileData;
            }
        }

        /// <summary>
        /// Opens a .pf5 file
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns>Success or failure response</returns>
        public Result Open(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return new Result("file doesn't exist",
                        Properties.Resources.FileDoesNotExist,
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.FileDoesNotExistPath, path));
                }
                // The file is opened for reading only and lets other programs keep it open, so a
                // read-only file or one held open elsewhere can still be read.
                using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (fileStream == null)
                    {
                        return new Result("unable to open file for reading",
                            Properties.Resources.CannotOpenFile,
                            string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotOpenFilePath, path));
                    }
                    return LoadFile(fileStream);
                }
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }
        }

        /// <summary>
        /// Loads the file from the file stream
        /// </summary>
        /// <param name="fileStream">The file stream</param>
        /// <returns>Returns the result of trying to open the file</returns>
        private Result LoadFile(FileStream fileStream)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities in the file are never fetched.
            doc.XmlResolver = null;
            try
            {
                // If this first load fails, the stream is read again as text, with the encoding
                // detected from the byte order mark, and parsed from the string.
                doc.Load(fileStream);
            }
            catch
            {//Allows for potential corrupt characters in beginning of file
                // The stream is rewound because the failed load may have consumed part of it.
                fileStream.Position = 0;
                StreamReader reader = new StreamReader(fileStream, true);
                string t = reader.ReadToEnd();
                doc.Load(new StringReader(t));
            }
            // A file without a Node root leaves nodeNode null, and the next line throws a
            // NullReferenceException, which Open reports as a failed Result.
            XmlNode nodeNode = doc["Node"];
            XmlNode driveNode = nodeNode["Drive"];
            XmlNode peripheralNode = nodeNode["Peripheral"];
            FileData.Drive = LoadDrive(driveNode);
            // A file without a Peripheral element leaves Peripheral null. The import checks for
            // this before using it.
            FileData.Peripheral = LoadPeripheral(peripheralNode);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Loads the peripheral node data if the peripheral exists
        /// </summary>
        /// <param name="peripheral">The Peripheral XML node</param>
        /// <returns>The returned data from the Peripheral</returns>
        private UsbAppFileModule LoadPeripheral(XmlNode peripheral)
        {
            if (peripheral.IsNotNull())
            {
                return LoadPort(peripheral);
            }
            // Null here means there is no peripheral, and the import handles that case.
            return null;
        }

        /// <summary>
        /// Loads the drive node data of the Drive XML node
        /// </summary>
        /// <param name="drive">The Drive XML node</param>
        /// <returns>The data for the drive</returns>
        private UsbAppFileModule LoadDrive(XmlNode drive)
        {
            if (drive.IsNotNull())
            {
                return LoadPort(drive);
            }
            // A missing drive returns null. The import later dereferences Drive without checking.
            return null;
        }

        /// <summary>
        /// Loads a file port based on the XML node
        /// </summary>
        /// <param name="port">The child XML node</param>
        /// <returns>The loaded data of the child</returns>
        private UsbAppFileModule LoadPort(XmlNode port)
        {
            UsbAppFileModule module = new UsbAppFileModule();
            module.ID = LoadId(port);
            // Only Parameters and CustomGroups children are read. Other elements are ignored, so
            // newer files still load.
            foreach (XmlNode child in port.ChildNodes)
            {
                switch (child.Name)
                {
                    case "Parameters":
                        LoadParameters(child, module.ParameterData);
                        break;
                    case "CustomGroups":
                        LoadCustomGroups(child, module.CustomGroups);
                        break;
                    default:
                        //Future iterations of the file may store something else in these nodes
                        //Simply skip those for now
                        break;
                }
            }
            return module;
        }

        /// <summary>
        /// Loads the custom groups from the associated xml node
        /// </summary>
        /// <param name="child">The child node</param>
        /// <param name="customGroups">The custom groups sorted list</param>
        private void LoadCustomGroups(XmlNode child, SortedList<Byte, UsbAppFileCustomGroup> customGroups)
        {
            byte instance;
            // Children other than CustomGroup are skipped. A missing Instance attribute throws a
            // NullReferenceException.
            foreach (XmlNode customGroup in child)
            {
                if (customGroup.Name != "CustomGroup")
                {
                    continue;
                }
                if (!Math2.TryParseInteger(customGroup.Attributes["Instance"].Value, out instance))
                {
                    throw new Exception("Unable to parse group instance");
                }
                UsbAppFileCustomGroup group = new UsbAppFileCustomGroup();
                foreach (XmlNode element in customGroup)
                {
                    if (element.Name == "Name")
                    {
                        group.Name = element.InnerText.TrimNullWhite();
                    }
                    else if (element.Name == "Element")
                    {
                        ushort paramData;
                        // Each element must parse as a ushort. A negative value or one above 65535
                        // fails and aborts the whole load.
                        if (!Math2.TryParseInteger(element.InnerText, out paramData))
                        {
                            throw new Exception("Unable to parse parameter value");
                        }
                        group.Elements.Add(paramData);
                    }
                }
                // A repeated instance replaces the earlier group.
                customGroups[instance] = group;
            }
        }

        /// <summary>
        /// Loads the parameters node of the XML file
        /// </summary>
        /// <param name="paramNode">The parameter node</param>
        /// <param name="parameterData">The parameter values</param>
        /// <returns>The result of processing the parameters</returns>
        private Result LoadParameters(XmlNode paramNode, SortedList<ushort, ushort> parameterData)
        {
            // This always returns null, and the caller ignores it. Errors show up as exceptions.
            Result ret = null;
            ushort instance;
            ushort paramValue;
            foreach (XmlNode parameter in paramNode.ChildNodes)
            {
                if (parameter.Name != "Parameter")
                {
                    continue;
                }
                if (!Math2.TryParseInteger(parameter.Attributes["Instance"].Value, out instance))
                {
                    throw new Exception("Unable to parse parameter instance");
                }
                if (!Math2.TryParseInteger(parameter.InnerText, out paramValue))
                {
                    throw new Exception("Unable to parse parameter value");
                }
                // Duplicate instances keep the last value in the file.
                parameterData[instance] = paramValue;
            }
            return ret;
        }

        /// <summary>
        /// Loads the drive ID based on the XML node
        /// </summary>
        /// <param name="driveNode">The drive XML node</param>
        /// <returns>The parsed drive node ID</returns>
        private DsiId LoadId(XmlNode driveNode)
        {
            // Brand, family and config must fit in a byte (0-255), and the revisions in a ushort.
            // A missing attribute throws before parsing.
            byte brand;
            if (!Math2.TryParseInteger(driveNode.Attributes["Brand"].Value, out brand))
            {
                throw new Exception("Unable to parse brand");
            }
            byte family;
            if (!Math2.TryParseInteger(driveNode.Attributes["Family"].Value, out family))
            {
                throw new Exception("Unable to parse family");
            }
            byte config;
            if (!Math2.TryParseInteger(driveNode.Attributes["Config"].Value, out config))
            {
                throw new Exception("Unable to parse config");
            }
            ushort major;
            if (!Math2.TryParseInteger(driveNode.Attributes["MajorRev"].Value, out major))
            {
                throw new Exception("Unable to parse major rev");
            }
            ushort minor;
            if (!Math2.TryParseInteger(driveNode.Attributes["MinorRev"].Value, out minor))
            {
                throw new Exception("Unable to parse minor rev");
            }
            // Example: MajorRev="3" and MinorRev="1" give version 3.1.
            return new DsiId(new Version(major, minor), (DraroVioBrandCode)brand, family, config);
        }
    }
}
