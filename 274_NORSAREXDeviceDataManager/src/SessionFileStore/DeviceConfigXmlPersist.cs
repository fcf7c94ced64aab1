/*
 * Stores a device's firmware revision and its configuration objects in one XML file, and reads
 * them back into existing objects. The document is loaded lazily on first use. When the file is
 * absent it is built in memory as Sessions, Device and ConfigurationObjects, and it reaches disk
 * only through SaveDocument. On writing, file objects become CIPFile elements holding their whole
 * packet as hex. Other objects become CIPObject elements whose class and instance attribute
 * entries each carry an ID and a hex DataBuffer. Reading finds an element by class code and
 * instance id and feeds those hex buffers back into the object, so the readable value trees
 * written alongside are never parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Logger;

namespace NORSAREX.Device.DataManager.SessionFileStore
{
    /// <summary>
    /// One instance owns one file and caches its parsed tree, so reads and writes through the same
    /// instance see each other's changes even before anything is saved.
    /// </summary>
    public class DeviceConfigXmlPersist : IDeviceConfigurationPersist
    {
        #region Constants

        private const string SessionsElement = "Sessions";

        private const string DeviceElement = "Device";
        private const string FirmwareVersionAttribute = "FirmwareVersion";
        private const string ConfigurationObjectsElement = "ConfigurationObjects";

        private const string ClassCodeAttribute = "ClassCode";
        private const string InstanceIdAttribute = "InstanceId";
        private const string MajorRevisionAttribute = "MajorRev";
        private const string MinorRevisionAttribute = "MinorRev";

        private const string ObjectElement = "CIPObject";
        private const string FileElement = "CIPFile";
        private const string DataBufferElement = "DataBuffer";

        private const string ClassAttributesElement = "ClassAttributes";
        private const string InstanceAttributesElement = "InstanceAttributes";
        private const string FieldsElement = "Fields";

        private const string IDAttribute = "ID";

        private const string DefaultChildElementName = "Item";
        private const string IndexAttribute = "Index";

        #endregion // Constants

        #region Fields

        /// <summary>
        /// Null until Document is first read. After that, every read and write goes through this
        /// one cached tree, and the file is never reloaded from disk.
        /// </summary>
        private XDocument document_;

        #endregion // Fields

        public DeviceConfigXmlPersist(string fileName)
            : this(fileName, false)
        {
        }

        public DeviceConfigXmlPersist(string fileName, bool deleteExisting)
        {
            PersistFileInfo = new FileInfo(fileName);

            // With deleteExisting, any earlier content is discarded, so Document starts from the
            // empty skeleton instead of loading the old file.
            if (deleteExisting && PersistFileInfo.Exists)
            {
                PersistFileInfo.Delete();
                // A new FileInfo is made after the delete so that later Exists checks, including
                // the one in Document, see the file as gone rather than relying on state the old
                // object may have cached.
                PersistFileInfo = new FileInfo(PersistFileInfo.FullName);
            }
        }

        /// <summary>
        /// Loads the file when it exists, otherwise builds the Sessions, Device and
        /// ConfigurationObjects skeleton. A file that exists but lacks those elements is kept as
        /// loaded, and the root properties below then return null.
        /// </summary>
        private XDocument Document
        {
            get
            {
                if (document_ != null)
                {
                    return document_;
                }
                if (PersistFileInfo.Exists)
                {
                    if (document_ == null)
                    {
                        document_ = XDocument.Load(PersistFileInfo.FullName);
                    }
                }
                else
                {
                    document_ = new XDocument();
                    var doc = new XElement(SessionsElement,
                        new XElement(DeviceElement,
                            new XElement(ConfigurationObjectsElement)));
                    document_.Add(doc);
                }
                return document_;
            }
        }

        private FileInfo PersistFileInfo { get; set; }

        private XElement DeviceRootElement
        {
            get
            {
                var rootEle = Document.Element(SessionsElement);
                return rootEle == null ? null : rootEle.Element(DeviceElement);
            }
        }

        public XElement ConfigurationObjectsRootElement
        {
            get
            {
                return DeviceRootElement == null ? null : DeviceRootElement.Element(ConfigurationObjectsElement);
            }
        }

        /// <summary>
        /// Scans every child of ConfigurationObjects, both CIPObject and CIPFile, comparing the
        /// parsed ClassCode and InstanceId attributes, so each child must carry both. Returns null
        /// when nothing matches and the element when exactly one does; a repeated pair throws
        /// LcException.
        /// </summary>
        private XElement GetElementById(ushort classCode, ushort instanceId)
        {
            var root = ConfigurationObjectsRootElement;
            if (root == null)
            {
                return null;
            }

            XElement[] list = root.Elements()
                                  .Where(
                                      el =>
                                      classCode == el.Attribute(ClassCodeAttribute).Value.StringToUshort() &&
                                      instanceId == el.Attribute(InstanceIdAttribute).Value.StringToUshort()).ToArray();
            int count = list.Count();
            if (count == 1)
            {
                return list.First();
            }
            if (count > 1)
            {
                string msg =
                    string.Format(
                        "There are more than one ConfigObject element with the ClassCode {0} and InstanceId {1}",
                        classCode, instanceId);
                throw new LcException(ToString(), msg);
            }

            return null;
        }

        #region Add

        /// <summary>
        /// Uses the ICIPFile test to choose between a CIPFile and a CIPObject element.
        /// ParseConfigObject makes the same test when reading, so an object has to be of the same
        /// kind at write and read time.
        /// </summary>
        private void AddConfigObjectElement(XContainer rootElement, IConfigObject configObj)
        {
            // Writing an object that is already present throws, so WriteAllConfiselmeBex on an
            // instance whose document already holds those objects fails rather than overwriting
            // them.
            XElement ele = GetElementById(configObj.ClassCode, configObj.InstanceId);
            if (ele != null)
            {
                throw new InvalidDataException(
                    string.Format("Configuration object [ClassCode={0}, InstanceId={1}] cannot be found in the session file.",
                    configObj.ClassCode, configObj.InstanceId));
            }

            bool isCipFile = configObj is ICIPFile;
            ele = isCipFile ? new XElement(FileElement) : new XElement(ObjectElement);
            rootElement.Add(ele);
            // Class code and instance id are written as hex with a 0x prefix, while the revisions
            // are written as plain numbers; all four are read back through StringToUshort.
            ele.SetAttributeValue(ClassCodeAttribute, configObj.ClassCode.ConvertNumberToHexString("0x"));
            ele.SetAttributeValue(InstanceIdAttribute, configObj.InstanceId.ConvertNumberToHexString("0x"));
            ele.SetAttributeValue(MajorRevisionAttribute, configObj.MajorRev);
            ele.SetAttributeValue(MinorRevisionAttribute, configObj.MinorRev);

            // add class code, instance id etc.

            if (isCipFile)
            {
                AddCipFileElement(ele, configObj as ICIPFile);
            }
            else
            {
                AddCipObjectElement(ele, configObj as ICIPObject);
            }
        }

        /// <summary>
        /// Writes the file's fields as a readable tree under Fields and the packet from ToPacket as
        /// a hex DataBuffer child element. Only DataBuffer is read back, by ParseCipFile through
        /// FromPacket. Here DataBuffer is an element, whereas attribute entries store it as an XML
        /// attribute.
        /// </summary>
        public virtual void AddCipFileElement(XElement element, ICIPFile cipFile)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (cipFile == null)
            {
                throw new ArgumentNullException("cipFile");
            }
            XElement fieldsElement = new XElement(FieldsElement);
            element.Add(fieldsElement);
            AddCipIdentifiableElements(fieldsElement, cipFile.FieldsList);

            byte[] buffer = cipFile.ToPacket();
            string str = buffer.ConvertBytesToHexString();
            element.SetElementValue(DataBufferElement, str);
        }

        /// <summary>
        /// Class and instance attributes go into separate containers because ParseCipObject
        /// resolves their IDs through different lookups, GetClassAttribute and
        /// GetInstanceAttribute.
        /// </summary>
        private static void AddCipObjectElement(XContainer rootElement, ICIPObject obj)
        {
            if (rootElement == null)
            {
                throw new ArgumentNullException("rootElement");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            XElement classElement = new XElement(ClassAttributesElement);
            rootElement.Add(classElement);
            AddCipIdentifiableElements(classElement, obj.ClassAttributesList);

            var instEle = new XElement(InstanceAttributesElement);
            rootElement.Add(instEle);
            AddCipIdentifiableElements(instEle, obj.InstanceAttributesList);
        }

        /// <summary>
        /// Each attribute gets an element named after it; ID and DataBuffer are then set on the
        /// last element of that name, the one just added. If two attributes share a name, each
        /// element keeps its own ID and buffer. Unnamed entries become "Item" elements.
        /// </summary>
        private static void AddCipIdentifiableElements(XContainer parentElement,
                                                       IEnumerable<ICIPIdentifiable> list)
        {
            foreach (ICIPIdentifiable cipEle in list)
            {
                AddChildElement(parentElement, cipEle.Name, 0, cipEle.DataType);

                XElement attribElement = parentElement.Elements(cipEle.Name ?? DefaultChildElementName).LastOrDefault();
                if (attribElement == null)
                {
                    continue;
                }
                attribElement.SetAttributeValue(IDAttribute, cipEle.Id);

                // This hex DataBuffer attribute, together with the ID, is what ParseCipObject
                // reads back; the value tree built by AddChildElement is not.
                var buffer = cipEle.GetBuffer();
                string str = buffer.ConvertBytesToHexString();
                attribElement.SetAttributeValue(DataBufferElement, str);
            }
        }

        /// <summary>
        /// Builds a value tree for one data type by recursion. A composite becomes an element whose
        /// members are added as its children; a scalar becomes an element whose text is its Value.
        /// Members get a 1-based Index attribute, while the top-level call passes 0 so the outer
        /// element has none. A composite Pos with members X and Y yields Pos containing X with
        /// Index 1 and Y with Index 2.
        /// </summary>
        private static void AddChildElement(XContainer parentElement,
                                            string name, int index, ICIPDataType dataType)
        {
            string eleName = name ?? DefaultChildElementName;
            if (dataType is ICIPCompositeDataType)
            {
                parentElement.Add(new XElement(eleName));
                var icpc = dataType as ICIPCompositeDataType;
                for (uint i = 0; i < icpc.ElementsCount; i++)
                {
                    ICIPDataType dt = icpc.GetElement(i);
                    // Elements(eleName).Last() is the element just added, so members nest under
                    // this composite and not under an earlier sibling of the same name. Members
                    // without a name become Item.
                    AddChildElement(parentElement.Elements(eleName).Last(), dt.Name, (int)i + 1, dt);
                }
            }
            else
            {
                parentElement.Add(new XElement(eleName));
                parentElement.Elements(eleName).Last().Value = dataType.Value;
            }

            if (index > 0)
            {
                // The last element of this name is the one built in this call, whether composite
                // or scalar.
                parentElement.Elements(eleName).Last().SetAttributeValue(IndexAttribute, index);
            }
        }
        #endregion // Add

        #region Read

        /// <summary>
        /// Both revision attributes are required on the element. The rest of the parse is chosen by
        /// the object's type, not by the element's name, so reading a CIPObject element into an
        /// ICIPFile fails for lack of a DataBuffer element.
        /// </summary>
        private static void ParseConfigObject(XElement cipElement, IConfigObject configObject)
        {
            var majorRev = cipElement.Attribute(MajorRevisionAttribute).Value.StringToUshort();
            var minorRev = cipElement.Attribute(MinorRevisionAttribute).Value.StringToUshort();
            configObject.MajorRev = majorRev;
            configObject.MinorRev = minorRev;

            if (configObject is ICIPFile)
            {
                var file = configObject as ICIPFile;
                ParseCipFile(cipElement, file);
            }
            else
            {
                var cipObject = configObject as ICIPObject;
                ParseCipObject(cipElement, cipObject);
            }
        }

        /// <summary>
        /// Only each entry's ID and DataBuffer attributes are used; entry names and nested value
        /// elements are ignored. A missing ClassAttributes or InstanceAttributes container is
        /// skipped, which leaves those attributes unchanged.
        /// </summary>
        private static void ParseCipObject(XContainer cipElement, ICIPObject cipObject)
        {
            XElement eleClassAttribs = cipElement.Element(ClassAttributesElement);
            if (eleClassAttribs != null)
            {
                foreach (XElement ele in eleClassAttribs.Elements())
                {
                    int id = 0;
                    ConvertUtil.StringToNumber(ele.Attribute(IDAttribute).Value, out id);
                    string str = ele.Attribute(DataBufferElement).Value;
                    byte[] buffer = ConvertUtil.ConvertStringToBytes(str);

                    cipObject.GetClassAttribute(id).SetBuffer(buffer);
                }
            }

            XElement eleInstAttribs = cipElement.Element(InstanceAttributesElement);
            if (eleInstAttribs != null)
            {
                foreach (XElement ele in eleInstAttribs.Elements())
                {
                    int id = 0;
                    ConvertUtil.StringToNumber(ele.Attribute(IDAttribute).Value, out id);
                    string str = ele.Attribute(DataBufferElement).Value;
                    byte[] buffer = ConvertUtil.ConvertStringToBytes(str);

                    cipObject.GetInstanceAttribute(id).SetBuffer(buffer);
                }
            }
        }

        /// <summary>
        /// Restores the whole file from its hex packet without consulting the Fields tree; a
        /// missing DataBuffer element throws.
        /// </summary>
        private static void ParseCipFile(XContainer cipElement, ICIPFile cipFile)
        {
            XElement st = cipElement.Element(DataBufferElement);
            if (st == null)
            {
                throw new LcException(typeof(DeviceConfigXmlPersist).ToString(), "Failed to find DataBuffer element");
            }
            string str = st.Value;
            byte[] buffer = ConvertUtil.ConvertStringToBytes(str);
            cipFile.FromPacket(buffer);
        }

        #endregion // Read

        #region Methods

        /// <summary>
        /// Reading Document here builds the skeleton first if nothing has been loaded yet. Any
        /// failure is rethrown as a plain Exception that keeps the original as its inner exception.
        /// </summary>
        public void SaveDocument()
        {
            try
            {
                Document.Save(PersistFileInfo.FullName);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error occurred while saving the session file: {0}", e.Message), e);
            }
        }

        /// <summary>
        /// Saves at once, so the revision reaches disk even if a later configuration write fails.
        /// Needs the Device element, which the skeleton built for a missing file contains.
        /// </summary>
        public void WriteFirmwareRevision(MajorMinorRevision firmwareRevision)
        {
            XElement ele = DeviceRootElement;
            ele.SetAttributeValue(FirmwareVersionAttribute, firmwareRevision.ToString());
            SaveDocument();
        }

        /// <summary>
        /// Items that are not IConfigObject are skipped. When ConfigurationObjects is missing
        /// nothing is added, but the document is still saved. Because existing objects are
        /// rejected, this suits a new file or one opened with deleteExisting.
        /// </summary>
        public void WriteAllConfiselmeBex(IDeviceConfiguration deviceConfig)
        {
            XElement ele = ConfigurationObjectsRootElement;
            IEnumerator ie = deviceConfig.GetEnumerator();
            while (ie.MoveNext())
            {
                var cip = ie.Current as IConfigObject;
                if (cip != null && ele != null)
                {
                    AddConfigObjectElement(ele, cip);
                }
            }
            SaveDocument();
        }

        /// <summary>
        /// Updates each object in place from its stored element, in enumeration order. The foreach
        /// casts each item, so every item must be an IConfigObject. The first object without an
        /// element throws, and objects before it stay updated. Returns true or throws.
        /// </summary>
        public bool ReadAndUpdateAllConfiselmeBex(IDeviceConfiguration deviceConfig)
        {
            XElement ele = ConfigurationObjectsRootElement;
            if (ele == null)
            {
                throw new InvalidDataException(string.Format("The root element '{0}' is not found.",
                    ConfigurationObjectsElement));
            }
            foreach (IConfigObject cip in deviceConfig)
            {
                XElement cipEle = GetElementById(cip.ClassCode, cip.InstanceId);
                if (cipEle != null)
                {
                    ParseConfigObject(cipEle, cip);
                }
                else
                {
                    throw new InvalidDataException(
                        string.Format("Configuraion object [ClassCode={0}, InstanceId={1}] cannot be found in the session file.",
                        cip.ClassCode, cip.InstanceId));
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up by the given class code and instance id, not by those of configObject, and then
        /// fills configObject from that element; returns true or throws.
        /// </summary>
        public bool ReadConfigObject(ushort classCode, ushort instanceId, IConfigObject configObject)
        {
            //find ele by classCode and instance id
            XElement ele = GetElementById(classCode, instanceId);
            if (ele != null)
            {
                ParseConfigObject(ele, configObject);
            }
            else
            {
                throw new InvalidDataException(
                    string.Format("Configuraion object [ClassCode={0}, InstanceId={1}] cannot be found in the session file.",
                    classCode, instanceId));
            }

            return true;
        }

        /// <summary>
        /// The revision is stored as the text from MajorMinorRevision.ToString and parsed back by
        /// its string constructor. A missing Device element or FirmwareVersion attribute throws
        /// InvalidDataException.
        /// </summary>
        public MajorMinorRevision ReadFirmwareRevision()
        {
            XElement ele = DeviceRootElement;
            if (ele == null)
            {
                throw new InvalidDataException(string.Format("The root element '{0}' is not found.",
                    DeviceElement));
            }
            XAttribute fw = ele.Attribute(FirmwareVersionAttribute);
            if (fw == null)
            {
                throw new InvalidDataException(string.Format("The element '{0}' is not found.",
                    FirmwareVersionAttribute));
            }

            return new MajorMinorRevision(fw.Value);
        }

        /// <summary>
        /// Only checks that the file exists, so a store whose document was built in memory but not
        /// yet saved reports false.
        /// </summary>
        public bool CheckIntegrality()
        {
            return PersistFileInfo.Exists;
        }

        #endregion
    }
}
