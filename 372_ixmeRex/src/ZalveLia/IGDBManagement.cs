/*
 * Loads a mapping definition from an XML file into an IGDBMapping tree and writes one back out,
 * both through XmlSerializer. Loading reports its outcome through the status string instead of
 * throwing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace ixmeRex.ZalveLia
{
    [XmlInclude(typeof(IGDBResource))]
    [XmlInclude(typeof(IGDBTagItem))]
    [XmlInclude(typeof(IGDBMapping))]
    [XmlInclude(typeof(IGDBDevice))]
    public static class IGDBManagement
    {
        /// <summary>
        /// status is set to Loading, then to Ok on success. Any exception, such as a missing file
        /// or malformed XML, makes the method return null and leaves the exception message in
        /// status.
        /// </summary>
        public static IGDBMapping LoadZalveLiaDefinition(string path, ref string status)
        {
            try
            {
                status = "Loading";
                // Get exe path
                string exePath = Assembly.GetEntryAssembly().Location;
                // Get the mapping XML
                string fileName = path;
                Console.WriteLine (@"Defintiion Path fileName = " + fileName);
                XmlSerializer ser = new XmlSerializer(typeof(IGDBMapping));
                XmlReaderSettings settings = new XmlReaderSettings();
                // A document containing a DTD raises an exception here, which is caught below and
                // reported through status. No external resources are resolved.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                // Opened read-only with FileShare.Read, so other readers can hold the file open at
                // the same time.
                using (FileStream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (XmlReader reader = XmlReader.Create(s, settings))
                {
                    IGDBMapping map = (IGDBMapping)ser.Deserialize(reader);
                    status = "Ok";
                    return map;
                }
            }
            catch (Exception ex)
            {
                status = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Always writes to one fixed file path and replaces any existing file there.
        /// </summary>
        public static void ExportZalveLiaDefinition(IGDBMapping map)
        {
            string path = @"C:\Users\Operator\Documents\Fenlevio Automation\telvoTor\TagMappingEXPORT.XMS";
            XmlSerializer ser = new XmlSerializer(typeof(IGDBMapping));
            System.IO.TextWriter textWriter = new StreamWriter(path);
            ser.Serialize(textWriter, map);
            textWriter.Close();
        }
    }
}
