using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Globalization;
using TORLELIX.ModelInterface;
using TORLELIX.Utility;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;

namespace TORLELIX.DeviceDataManager
{
    /// <summary>
    /// The CIP entity to XML serialization, aka write to session file.
    /// The XML format like this. 
    /// <Sessions>
    ///     <Device>
    ///         <GsrFWVersion> </GsrFWVersion>
    ///         <ConfigurationObjects>
    ///             <CIPObject></CIPObject>
    ///             <CIPFile></CIPFile>
    ///         </ConfigurationObjects>
    ///     </Device>    
    /// </Sessions> 
    /// </summary>
    public class DeviceConfigXmlPersist : IDeviceConfigurationPersist
    {
        #region Const string for XML element and attribute

        /// <summary>
        /// Sessions element
        /// </summary>
        private const string SessionsElement = "Sessions";
        /// <summary>
        /// Device element
        /// </summary>
        private const string DeviceElement = "Device";
        /// <summary>
        /// GsrFWVersion element
        /// </summary>
        private const string GsrFWVersionElement = "GsrFWVersion";
        /// <summary>
        /// ConfigurationObjects element
        /// </summary>
        private const string ConfigurationObjectsElement = "ConfigurationObjects";
        /// <summary>
        /// ClassCode attribute
        /// </summary>
        private const string ClassCodeAttribute = "ClassCode";
        /// <summary>
        /// InstanceId attribute
        /// </summary>
        private const string InstanceIdAttribute = "InstanceId";
        /// <summary>
        /// Major revision attribute
        /// </summary>
        private const string MajorRevisionAttribute = "MajorRev";
        /// <summary>
        /// Minor revision attribute
        /// </summary>
        private const string MinorRevisionAttribute = "MinorRev";
        /// <summary>
        /// CIPObject element
        /// </summary>
        private const string CIPObjectElement = "CIPObject";
        /// <summary>
        /// CIPFile element
        /// </summary>
        private const string CipFileElement = "CIPFile";
        /// <summary>
        /// DataBuffer element
        /// </summary>
        private const string DataBufferElement = "DataBuffer";
        /// <summary>
        /// ClassAttributes element
        /// </summary>
        private const string ClassAttributesElement = "ClassAttributes";
        /// <summary>
        /// InstanceAttributes element
        /// </summary>
        private const string InstanceAttributesElement = "InstanceAttributes";
        /// <summary>
        /// ID attribute
        /// </summary>
        private const string AttrIDAttribute = "ID";      

        /// <summary>
        /// Prefix of every byte
        /// </summary>
        private const string BytePrefix = "0x";
        /// <summary>
        /// The string length of every byte
        /// </summary>
        private const int StringSizeOfEachByte = 2;
        #endregion
      
        #region private fields

        /// <summary>
        /// The root document of the session file.
        /// </summary>
        private XDocument document;

        #endregion
        #region Constructor and destructor

        /// <summary>
        /// Constructor with the file name and the file is not to be deleted when it is already created.
        /// </summary>
        /// <param name="fileName">The file name of the session file</param>
        public DeviceConfigXmlPersist(string fileName)
            : this(fileName, false)
        {
        }

        /// <summary>
        /// Constructor with the file name.
        /// </summary>
        /// <param name="fileName">The file name of the session file</param>
        /// <param name="deleteExisting">True: PersistFileInfo is to be deleted when it is already created;
        /// else: PersistFileInfo is not to be deleted when it is already created.</param>
        public DeviceConfigXmlPersist(string fileName, bool deleteExisting)
        {
            PersistFileInfo = new FileInfo(fileName);

            if (deleteExisting && PersistFileInfo.Exists)
            {
                // After Delete the old FileInfo can still report Exists as true, so a fresh
                // instance is created and the Document is built from scratch rather than loaded.
                PersistFileInfo.Delete();
                
                //re-make a new FileInfo instance
                PersistFileInfo = new FileInfo(PersistFileInfo.FullName);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The XML document related to the session file
        /// </summary>
        private XDocument Document
        {
            // The document is loaded or created once and then cached, so later changes to the file
            // on disk are not seen by this instance.
            get
            {
                //if already exits, return directly
                if (document != null)
                {
                    return document;
                }

                //if the file already exists, load the file
                if (PersistFileInfo.Exists)
                {
                    if (document == null)
                    {
                        //load the file
                        document = XDocument.Load(PersistFileInfo.FullName);
                    }
                }
                else
                {
                    //create a new document
                    document = new XDocument();

                    //create the elements
                    XElement sessionsElement =
                        new XElement(SessionsElement,
                            new XElement(DeviceElement,
                                new XElement(ConfigurationObjectsElement)));
                    document.Add(sessionsElement);
                }

                return document;
            }
        }

        /// <summary>
        /// The session file.
        /// </summary>
        private FileInfo PersistFileInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The root element of the device configuration in the XML.
        /// </summary>
        private XElement DeviceRootElement
        {
            get
            {
                XElement sessionRoot = Document.Element(SessionsElement);
                if (sessionRoot == null)
                {
                    return null;
                }
                //get the device root element 
                return sessionRoot.Element(DeviceElement);
            }
        }

        /// <summary>
        /// The element of ConfigurationObjects element.
        /// </summary>
        private XElement ConfigurationObjectsRootElement
        {
            get
            {
                XElement deviceRoot = DeviceRootElement;
                if (deviceRoot == null)
                {
                    return null;
                }
                //get the config objects root element
                deviceRoot = deviceRoot.Element(ConfigurationObjectsElement);
                return deviceRoot;
            }
        }

        #endregion

        #region XML manipulation

        /// <summary>
        /// Get a configuration object element from the session file.
        /// </summary>
        /// <param name="classCode">The class code</param>
        /// <param name="instanceId">The instance id</param>
        /// <returns>null if not found</returns>
        private XElement GetElementById(ushort classCode, ushort instanceId)
        {
            XElement cfgRoot = ConfigurationObjectsRootElement;
            if (cfgRoot == null)
            {
                return null;
            }

            //select the element based on the class code and instance id
            var cfgObjs =
                (from el in cfgRoot.Elements()
                 where
                   (classCode.ToString().Equals(el.Attribute(ClassCodeAttribute).Value, StringComparison.Ordinal) &&
                    instanceId.ToString().Equals(el.Attribute(InstanceIdAttribute).Value, StringComparison.Ordinal))
                 select el).ToArray();
            // Duplicate class code and instance id pairs are treated as a corrupt file rather than
            // resolved by picking the first match.
            int cnt = cfgObjs.Count();
            //get the element. Although there should be one element, 
            if (cnt == 1)
            {
                return cfgObjs.First();
            }
            else if (cnt > 1)
            {
                //if more than one element with the same class code and instance id, exception is raised.
                string msg = string.Format("There are more than one ConfigObject element with the ClassCode {0} and InstanceId {1}",
                    classCode.ToString(), instanceId.ToString());
                throw new Exception(msg);
            }
            return null;
        }

        /// <summary>
        /// Add a configuration object element to the element specified by the rootElement.
        /// </summary>
        /// <param name="rootElement">The root element of ConfigurationObject</param>
        /// <param name="configObj">The configuration object</param>
        private void AddConfigObjectElement(
            XElement rootElement,
            IConfigObject configObj)
        {
            //Check whether the CipObject is already created.
            XElement currentElement = GetElementById(configObj.ClassCode, configObj.InstanceID);

            //Config object exists in the session file. 
            //The element should not be there, exception is raised.
            if (currentElement != null)
            {
                throw new InvalidDataException(
                    string.Format("Configuraion object [ClassCode={0}, InstanceId={1}] cannot be found in the session file.",
                        configObj.ClassCode.ToString(),
                        configObj.InstanceID.ToString(),
                        PersistFileInfo.FullName));
            }

            if (configObj.IsCIPFile)
            {
                //The CipObject doesn't exist in the session file, so create it
                currentElement = new XElement(CipFileElement);
            }
            else //For CipObject
            {
                //The CipObject doesn't exist in the session file, so create it
                currentElement = new XElement(CIPObjectElement);
            }

            // The element is attached before its attributes and children are set; if the add below
            // throws, a partly filled element stays in the document.
            rootElement.Add(currentElement);
            //And also set the attributes
            currentElement.SetAttributeValue(ClassCodeAttribute, configObj.ClassCode.ToString());
            currentElement.SetAttributeValue(InstanceIdAttribute, configObj.InstanceID.ToString());
            currentElement.SetAttributeValue(MajorRevisionAttribute, configObj.MajorRev.ToString());
            currentElement.SetAttributeValue(MinorRevisionAttribute, configObj.MinorRev.ToString());
     
            if (configObj.IsCIPFile)
            {
                AddCipFileElement(currentElement, configObj as ICIPFile);
            }
            else
            {
                AddCipObjectElement(currentElement, configObj as ICIPObject);
            }          
        }

        /// <summary>
        /// Add a cipfile element
        /// </summary>
        /// <param name="element">The configobject element</param>
        /// <param name="cipFile">The cip file which contains the config data</param>
        protected virtual void AddCipFileElement(XElement element, ICIPFile cipFile)
        {
            //get the data of the cipfile
            byte[] data = cipFile.ToPacket();
            
            //convert bytes to string
            string strData = ConvertBytesToString(data);

            //set the binary buffer 
            element.SetElementValue(DataBufferElement, strData);
        }

        /// <summary>
        /// Add a cipobject element
        /// </summary>
        /// <param name="element">The configobject element</param>
        /// <param name="obj">The cip object which contains the config data</param>
        private void AddCipObjectElement(XElement element, ICIPObject obj)
        {
            #region Set class attributes

            XElement classElement = new XElement(ClassAttributesElement);
            element.Add(classElement);

            //iterate all class attributes
            foreach (ICIPAttribute classAttr in obj.ClassAttributesList)
            {
                //get the buffer data
                byte[] buffer = classAttr.GetBuffer();

                //convert bytes to string
                classElement.SetElementValue(classAttr.Name, ConvertBytesToString(buffer));

                // SetElementValue keeps a single child per name, so two class attributes with the
                // same Name share one element and only the last buffer survives.
                classElement.Element(classAttr.Name).SetAttributeValue(AttrIDAttribute, classAttr.AttrID);
            }

            #endregion

            #region Set instance attributes

            XElement instanceElement = new XElement(InstanceAttributesElement);
            element.Add(instanceElement);

            //iterate all instance attributes
            foreach (ICIPAttribute instAttr in obj.InstanceAttributesList)
            {
                //get the buffer data
                byte[] buffer = instAttr.GetBuffer();

                //When buffer is null, create an empty element.
                //Revert will create an empty buffer there.
                if (buffer == null)
                {
                    instanceElement.SetElementValue(instAttr.Name, string.Empty);
                }
                else
                {
                    //convert bytes to string
                    instanceElement.SetElementValue(instAttr.Name, ConvertBytesToString(buffer));
                }

                instanceElement.Element(instAttr.Name).SetAttributeValue(AttrIDAttribute, instAttr.AttrID);
            }
            #endregion
        }

        /// <summary>
        /// Parse the configuration object from the session file.
        /// </summary> 
        /// <param name="cipElement">The configuration object element in the session file</param>
        /// <param name="configObject">The configuration object</param>
        private void ParseConfigObject(XElement cipElement, ref IConfigObject configObject)
        {
            //get the version
            ushort majorRev = ushort.Parse(cipElement.Attribute(MajorRevisionAttribute).Value);
            // ushort.Parse throws on a missing, empty or out-of-range revision, and then the
            // object is left unchanged because the revisions are assigned only after both parse
            // successfully.
            ushort minorRev = ushort.Parse(cipElement.Attribute(MinorRevisionAttribute).Value);

            //set the version
            configObject.MajorRev = majorRev;
            configObject.MinorRev = minorRev;

            if (configObject.IsCIPFile)
            {
                ICIPFile cipFile = configObject as ICIPFile;
                // The cast is not checked, so an object that reports IsCIPFile but does not
                // implement ICIPFile reaches ParseCipFile as null.
                ParseCipFile(cipElement, ref cipFile);
            }
            else
            {
                ICIPObject cipObject = configObject as ICIPObject;
                ParseCipObject(cipElement, ref cipObject);
            }
        }

        /// <summary>
        /// Parse the cip object from the element
        /// </summary>
        /// <param name="cipElement">The configuration object element in the session file</param>
        /// <param name="cipObject">The cip object to be filled</param>
        private void ParseCipObject(XElement cipElement, ref ICIPObject cipObject)
        {
            #region Get class attribute
            //get class attribute values
            foreach (XElement cattr in cipElement.Element(ClassAttributesElement).Elements())
            {
                //parse to int
                int attrID = ConvertUtil.Int32Parse(cattr.Attribute(AttrIDAttribute).Value);

                //convert string to bytes
                byte[] buffer = ConvertStringToBytes(cattr.Value);

                //Set the buffer
                cipObject.GetClassAttribute(attrID).SetBuffer(buffer);
            }


            #endregion

            #region Get instance attribute
            //get instance attribute values
            foreach (XElement lattr in cipElement.Element(InstanceAttributesElement).Elements())
            {
                //parse to int
                int attrID = ConvertUtil.Int32Parse(lattr.Attribute(AttrIDAttribute).Value);

                //convert string to bytes
                byte[] buffer = ConvertStringToBytes(lattr.Value);

                //Set the buffer
                ICIPAttribute cipattr = cipObject.GetInstanceAttribute(attrID);
                if (cipattr == null)
                {
                    throw new InvalidDataException(
                        string.Format("Cannot get the instance attribute named '{0}' from the CipObject [ClassCode={1}, InstanceId={2}].",
                        lattr.Name.LocalName,                     
                        cipObject.ClassCode.ToString(),
                        cipObject.InstanceID.ToString()));
                }
                cipattr.SetBuffer(buffer);
            }
            #endregion
        }

        /// <summary>
        /// Parse a cip file
        /// </summary>
        /// <param name="cipElement">The cip file element in the session file</param>
        /// <param name="cipFile">The cip file</param>
        private void ParseCipFile(XElement cipElement, ref ICIPFile cipFile)
        {
            string strData = cipElement.Element(DataBufferElement).Value;
            byte[] data = ConvertStringToBytes(strData);
            // The bytes are handed over as stored, so a simulator file whose data was inverted
            // when saved is read back still inverted.
            cipFile.FromPacket(data);
        }

        /// <summary>
        /// Convert string to bytes.
        /// </summary>
        /// <param name="value">The string generated by ConvertBytesToString</param>
        /// <returns>the result bytes</returns>
        /// <seealso cref="ConvertBytesToString"/>
        public static byte[] ConvertStringToBytes(string value)
        {
            // Both null and "" give null rather than an empty array, which mirrors
            // ConvertBytesToString returning "" for a null buffer.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            int strLength = value.Length;
            // Each byte takes four characters, a "0x" prefix and two hex digits, so "0x350xA6" has
            // 8 characters and yields 2 bytes.
            int byteArraySize = strLength / (BytePrefix.Length + StringSizeOfEachByte);

            //It could be divided evenly?
            if (byteArraySize * (BytePrefix.Length + StringSizeOfEachByte) != strLength)
            {
                throw new InvalidDataException(string.Format(
                    @"The data length is {0} which could not be divided evenly by the chunk size {1}",
                    strLength,
                    BytePrefix.Length + StringSizeOfEachByte));
            }
            byte[] byteArray = new byte[byteArraySize];

            int i = 0;
            int j = 0;
            while (i < strLength)
            {
                //using the cut' substring which prefix means: 0x35, 0xA6
                string bytedata = value.Substring(i, BytePrefix.Length + StringSizeOfEachByte);
                //check prefix is '0x'.
                if (!bytedata.StartsWith(BytePrefix))
                {
                    throw new InvalidDataException(string.Format(
                        @"The data '{0}' is not strated with the prefix {1}",
                        value,
                        BytePrefix));
                }

                string bytedatanoprefix = bytedata.Substring(BytePrefix.Length);
                byteArray[j] = ConvertUtil.ByteParse(bytedatanoprefix,
                        NumberStyles.HexNumber, null);

                i += BytePrefix.Length + StringSizeOfEachByte;
                j++;
            }
            return byteArray;
        }

        /// <summary>
        /// Convert bytes to string.
        /// </summary>
        /// <param name="buffer">The buffer to convert.</param>
        /// <returns>The result string</returns>
        public static string ConvertBytesToString(byte[] buffer)
        {
            //convert the byte buffer to a string
            if (buffer == null)
            {
                return string.Empty;
            }
            // The capacity is only an initial size; the builder grows to four characters per byte.
            StringBuilder sb = new StringBuilder(buffer.Length);
            for (int i = 0; i < buffer.Length; i++)
            {
                // Hex digits are upper case with no separator, so bytes 0x35 and 0xA6 become
                // "0x350xA6".
                string data = string.Format(@"{0}{1:X2}", BytePrefix, buffer[i]);
                sb.Append(data);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Save the document to the session file.
        /// </summary>
        private void SaveDocument()
        {
            //save the file
            try
            {
                // Save writes the whole document every time, so writing the revision and then the
                // objects saves the file twice.
                Document.Save(PersistFileInfo.FullName);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error occurred while saving the session file: {0}", e.Message), e);
            }
        }
        #endregion

        #region IDeviceConfigurationPersist implementation

        #region Writing

        /// <summary>
        /// Write the firmware revision to the session file.
        /// </summary>
        /// <param name="firmwareRevision">The firmware revision of the device</param>
        public void WriteFirmwareRevision(MajorMinorRevision firmwareRevision)
        {
            XElement element = DeviceRootElement;
            // This throws if the loaded file has no Sessions/Device path, because
            // DeviceRootElement is then null.
            element.SetElementValue(GsrFWVersionElement, firmwareRevision.ToString());

            //save the file
            SaveDocument();
        }

        /// <summary>
        /// Add all configuration objects to the session file.
        /// </summary>
        /// <param name="deviceConfig">The device configuration data instance</param>
        public void WriteAllConfiselmeBex(IDeviceConfiguration deviceConfig)
        {
            //Get the configuration objects element
            XElement rootConfiselmeBexElement = ConfigurationObjectsRootElement;

            //iterate all CIP objects and save them respectively
            IEnumerator enumerator = deviceConfig.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // An item that is not an IConfigObject becomes null and fails inside
                // AddConfigObjectElement.
                AddConfigObjectElement(rootConfiselmeBexElement, enumerator.Current as IConfigObject);
            }

            //save the file
            SaveDocument();
        }
        #endregion

        #region Reading

        /// <summary>
        /// Read all the configuration objects data from the session file.
        /// </summary>
        /// <param name="deviceConfig">The device data</param>
        public bool ReadAndUpdateAllConfiselmeBex(IDeviceConfiguration deviceConfig)
        {
            XElement cfgRoot = ConfigurationObjectsRootElement;
            if (cfgRoot == null) 
            {
                throw new InvalidDataException(
                        string.Format("The root element '{0}' is not found.", ConfigurationObjectsElement));
            }

            //iterate all CIP objects and read  data respectively
            foreach (IConfigObject configObj in deviceConfig)
            {
                //Get the element according to the class id and instance id.
                XElement cipElement = GetElementById(configObj.ClassCode, configObj.InstanceID);
                if (cipElement != null)
                {
                    //get the current cipobjec
                    IConfigObject cipConfigObject = configObj;

                    //set all the attributes
                    ParseConfigObject(cipElement, ref cipConfigObject);
                }
                else
                {
                    throw new InvalidDataException(
                        string.Format("Configuraion object [ClassCode={0}, InstanceId={1}] cannot be found in the session file.",
                            configObj.ClassCode.ToString(),
                            configObj.InstanceID.ToString()));
                }
            }

            return true;
        }

        /// <summary>
        /// Read an IConfigObject from the session file
        /// </summary>
        /// <param name="classCode">class code of the configuration object.</param>
        /// <param name="instanceId">instance id of the configuration object.</param>
        /// <param name="configObject">The configuration object that is read.</param>
        /// <returns>true if success else false</returns>
        public bool ReadConfigObject(ushort classCode, ushort instanceId, IConfigObject configObject)
        {
            //Get the element according to the class id and instance id.
            XElement cipElement = GetElementById(classCode, instanceId);
            if (cipElement != null)
            {
                //get the current cipobjec
                IConfigObject cipConfigObject = configObject;

                //set all the attributes
                ParseConfigObject(cipElement, ref cipConfigObject);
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
        /// Read the firmware revision from the session file
        /// </summary>
        /// <returns>The firmware revision data in the file</returns>
        public MajorMinorRevision ReadFirmwareRevision()
        {
            XElement fwElement = DeviceRootElement;

            if (fwElement == null)
            {
                throw new InvalidDataException(
                        string.Format("The root element '{0}' is not found.", DeviceElement));
            }
            MajorMinorRevision configFileRev
                = new MajorMinorRevision(fwElement.Element(GsrFWVersionElement).Value);
            return configFileRev;
        }

        /// <summary>
        /// Checks whether the session file exists
        /// </summary>
        /// <remarks>File integrity check</remarks>
        /// <returns>true if the session file exists.</returns>
        public bool CheckIntegrality()
        {
            // Only the existence of the file is checked, not its content.
            return this.PersistFileInfo.Exists;
        }

        #endregion
     
        #endregion
    }

    /// <summary>
    /// A special for simulator.
    /// Simulator sends the processed safety config data.
    /// When writing, it should revert back the data.
    /// </summary>
    public class SimulatorDeviceConfigXmlPersist : DeviceConfigXmlPersist
    {
        private const ushort RevertedFileInstanceIdOffset = 1000;

        /// <summary>
        /// A special for simulator
        /// </summary>
        private const string DataBufferElement = "DataBuffer";

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName"></param>
        public SimulatorDeviceConfigXmlPersist(string fileName)
            : base(fileName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="deleteExisting"></param>
        public SimulatorDeviceConfigXmlPersist(string fileName, bool deleteExisting)
            : base(fileName, deleteExisting)
        {
        }

        #endregion

        /// <summary>
        /// Device data manager
        /// </summary>
        private IDeviceDataManager DataMgr
        {
            // The service is looked up on every access, and the result is null if no
            // IDeviceDataManager is registered.
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        /// <summary>
        /// Overrides base.
        /// A special for simulator, should revert the data when it is writting
        /// </summary>
        /// <param name="element"></param>
        /// <param name="cipFile"></param>
        protected override void AddCipFileElement(XElement element, ICIPFile cipFile)
        {
            //get the data of the cipfile
            byte[] data = cipFile.ToPacket();
            // Only safety configuration files with an instance id above 1000 are inverted; an id
            // of exactly 1000 is written unchanged.
            if ((cipFile is TORLELIX.ModelInterface.Common.ICIPSafetyConfigFile) &&
                cipFile.InstanceID > RevertedFileInstanceIdOffset)
            {
                //revert the data
                RevertConfigData(data);
            }

            //convert bytes to string
            string strData = DeviceConfigXmlPersist.ConvertBytesToString(data);

            //set the binary buffer 
            element.SetElementValue(DataBufferElement, strData);
        }

        /// <summary>
        /// Revert the cipfile buffer
        /// </summary>
        /// <param name="buffer"></param>
        private static void RevertConfigData(byte[] buffer)
        {
            // A null packet is left as null, and the base conversion then writes an empty
            // DataBuffer.
            if (buffer == null)
            {
                return;
            }

            for (int i = 0; i < buffer.Length; i++)
            {
                // Each byte becomes its bitwise complement, for example 0x35 becomes 0xCA;
                // applying the inversion twice restores the original.
                buffer[i] = ((byte)~buffer[i]);
            }
        }
    }
}
