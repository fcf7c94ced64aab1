/*
 * Writes a DSI module to a .pf5 XML file in the layout Pf5Reader parses, adding its peripheral if
 * the node has one on port 2. The Node root holds a Drive element and an optional Peripheral
 * element, each with ID attributes and a Parameters element holding only non-default values; the
 * drive also gets CustomGroups. The constructor creates the file through XmlWriter at once, and
 * WriteDocument disposes that writer, so each instance writes one document with a single
 * WriteDocument call.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.DSI.Parameters;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Class that supports the writing of the .pf5 file
    /// </summary>
    public class Pf5Writer
    {
        private XmlWriter m_writer;
        private IDsiModule m_module;
        private XmlDocument m_doc;
        private string m_path;
        /// <summary>
        /// Every written custom group gets this Instance. Pf5Reader keys the group by it, and
        /// UsbAppLiveAdapter applies only the lowest-keyed group.
        /// </summary>
        private const String m_CustomGroupAttributeNumber = "1";
        /// <summary>
        /// The peripheral's port key, matching UsbAppFileData.PeripheralPort on the import side.
        /// </summary>
        private const Int32 m_PortNumber = 2;

        public Pf5Writer(string filePath, IDsiModule primaryModule)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = false;
            settings.Indent = true;
            m_writer = XmlWriter.Create(filePath, settings);
            m_module = primaryModule;
            m_path = filePath;
        }

        /// <summary>
        /// Writes the document to a .pf5 file
        /// </summary>
        /// <returns>Whether or not the file was written successfully</returns>
        public Result WriteDocument()
        {
            m_doc = new XmlDocument();
            using (m_writer)
            {
                m_writer.WriteStartDocument();
                m_writer.WriteStartElement("Node");//Write out the start node
                m_writer.WriteStartElement("Drive");//Write out the drive node
                // WriteID must follow WriteStartElement directly, because XmlWriter accepts
                // attributes only before the element has any child content.
                WriteID(m_module);
                // The Results of these calls are not checked. A drive with no non-zero custom
                // group element still yields a document, and WriteDocument reports success.
                WriteParameters(false);
                WriteCustomGroups();
                m_writer.WriteEndElement();
                // Called after the Drive element is closed, so Peripheral becomes its sibling
                // under Node.
                WritePeripherals();

                m_writer.WriteEndElement();//End bracket for node
                m_writer.WriteEndDocument();
                m_writer.Close();
                return Result.GetSuccessResult();
            }
        }

        /// <summary>
        /// All non-zero values from every group whose CustomElements can be written go into one
        /// CustomGroup, named after the group holding the first such value. Example: group A with
        /// [5, 0, 7] and group B with [3] give one CustomGroup named A with elements 5, 7 and 3.
        /// </summary>
        private Result WriteCustomGroups()
        {
            bool firstOpenTag = true;
            bool customGroupsWritten = false;
            foreach(KeyValuePair<ushort, IDsiFileItem> entry in m_module.FileGroup.Files)
            {
                IDsiFileItem fileItem = entry.Value;
                foreach (KeyValuePair<ushort, IDsiGroupItem> item in fileItem.Groups)
                {
                    IDsiGroupItem groupItem = item.Value;
                    if (groupItem.CustomElements.CanWrite == Result.GetSuccessResult())
                    {
                        foreach (DsiGroupElements element in groupItem.CustomElements.ToEnumerable())
                        {
                            foreach (ushort value in element.Data.Value)
                            {
                                if (value != 0)
                                {
                                    if (firstOpenTag)
                                    {
                                        m_writer.WriteStartElement("CustomGroups");
                                        m_writer.WriteStartElement("CustomGroup");
                                        m_writer.WriteAttributeString("Instance", m_CustomGroupAttributeNumber);
                                        m_writer.WriteElementString("Name", groupItem.Name);                                        
                                        firstOpenTag = false;
                                        customGroupsWritten = true;
                                        
                                    }
                                    m_writer.WriteElementString("Element", value.ToString(CultureInfo.InvariantCulture));                                    
                                }
                            }
                        }
                    }
                }
            }
            // Both elements are closed only if the first value opened them. With no values the
            // method writes nothing and returns a failure Result.
            if(customGroupsWritten)
            {
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();//CustomGroups
                return Result.GetSuccessResult();
            }
            return new Exception("Could not find the custom parameters list").GetAsResult();
        }

        private Result WriteParameters(bool isPeripheral)
        {
            bool firstIteration = true;
            IDsiParametersClass parameters;
            if(isPeripheral)
            {
                // For the peripheral, the parameters come from the module on port 2 of the primary
                // module's node.
                parameters = m_module.Node.Ports[m_PortNumber].Parameters;
            }
            else
            {
                parameters = m_module.Parameters;
            }
            foreach (KeyValuePair<UInt16, IDsiParameterItem> item in parameters.Items)
            {
                // Only values that differ from the default are written, so parameters left out
                // here are absent from the live data built on import.
                if (item.Value.InternalValue.Data.Value.Value != item.Value.DefaultInternalData.Data.Value.Value)
                {
                    if (firstIteration)
                    {
                        m_writer.WriteStartElement("Parameters");
                        firstIteration = false;
                    }
                    m_writer.WriteStartElement("Parameter");
                    m_writer.WriteAttributeString("Instance", item.Value.Instance.ToString(CultureInfo.InvariantCulture));
                    m_writer.WriteValue(item.Value.InternalValue.Data.Value.Value);
                    m_writer.WriteEndElement();
                }
            }
            // The Parameters element is opened on the first non-default value and closed only
            // then, so a module left at defaults has none.
            if (!firstIteration)
            {
                m_writer.WriteEndElement();
            }
            return Result.GetSuccessResult();
        }

        private Result WriteID(IDsiModule mod)
        {
            DsiId modID = mod.ModuleId;
            // Brand is written as its integer code. Pf5Reader parses Brand, Family and Config back
            // as bytes and both revisions as ushorts.
            m_writer.WriteAttributeString("Brand", ((int)modID.BrandCode).ToString(CultureInfo.InvariantCulture));
            m_writer.WriteAttributeString("Family", modID.FamilyCode.ToString(CultureInfo.InvariantCulture));
            m_writer.WriteAttributeString("Config", modID.ConfigCode.ToString(CultureInfo.InvariantCulture));
            m_writer.WriteAttributeString("MajorRev", modID.Version.Major.ToString(CultureInfo.InvariantCulture));
            m_writer.WriteAttributeString("MinorRev", modID.Version.Minor.ToString(CultureInfo.InvariantCulture));
            return Result.GetSuccessResult();
        }

        private Result WritePeripherals()
        {
            bool firstPeripheralIteration = false;
            // No Peripheral element is written when the node has no port 2.
            if (m_module.Node.Ports.ContainsKey(m_PortNumber))
            {
                m_writer.WriteStartElement("Peripheral");
                WriteID(m_module.Node.Ports[m_PortNumber]);
                firstPeripheralIteration = true;
                WriteParameters(true);
            }
            if (firstPeripheralIteration)
            {
                m_writer.WriteEndElement();
            }
            return Result.GetSuccessResult();
        }
    }
}
