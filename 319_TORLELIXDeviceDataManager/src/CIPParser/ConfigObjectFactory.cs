/*
 * Builds configuration objects from XML elements of a neutral file. CreateConfigObject reads the
 * class code: a value of 55 yields a file object, either a safety config file or a plain one,
 * filled with data fields; any other value yields a CIP object with class attributes, instance
 * attributes and service codes. One private instance, created in the static constructor, holds a
 * dictionary of creators keyed by string. The attribute and field creators are registered at
 * start-up, and GetCreator builds and caches the rest on first request. Both paths set class code
 * and instance ID first, then add categories from a semicolon list resolved by reflection over
 * ConfigObjCategory, then parse their own content, and finally append categories derived from the
 * object's kind and instance ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TORLELIX.Logger;
using TORLELIX.Utility;
using TORLELIX.DeviceConfiguration;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// CIPObjectFactory Class for building all CIPObjects
    /// </summary>
    public class ConfigObjectFactory
    {
        //CIPCreatorKeys
        public const string CIPAttributeCreatorKey = "CIPATTRIBUTE";
        /// <summary>
        /// These keys are matched by exact, case-sensitive string, both in the creator dictionary
        /// and in the switch of CreateCreator, so a caller must pass them exactly as declared.
        /// </summary>
        public const string CIPFieldCreatorKey = "CIPFIELD";
        public const string CIPDigitalCreatorKey = "CIPDIGITAL";
        public const string CIPEnumCreatorKey = "CIPENUM";
        public const string CIPGuidCreatorKey = "CIPGuid";
        public const string CIPStringCreatorKey = "CIPSTRING";
        public const string CIPStringICreatorKey = "CIPSTRINGI";
        public const string CIPArrayCreatorKey = "CIPARRAY";
        public const string CIPStructCreatorKey = "CIPSTRUCT";
        public const string CIPCompositorCreatorKey = "CIPCOMPOSITOR";
        public const string CIPDataBlockCreatorKey = "CIPDATABLOCK";

        #region Members
        private static GSRLogger logger_;
        //restore the all the CIPObjectCreators, save memory, make reuse more conveniently
        private Dictionary<String, ICIPCreator> cipCreators_;
        #endregion Members

        #region Properties
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // GetCurrentMethod here is the getter itself, so DeclaringType is
                    // ConfigObjectFactory and the logger is named after this class; it is created
                    // on first use and then reused.
                    logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Gets the dictionary of the CIPObjectCreators
        /// </summary>
        /// <returns>Dictionary<String, ICIPCreator></returns>
        private Dictionary<String, ICIPCreator> CIPCreators
        {
            get
            {
                // Created on first access, so Init can add through this property without a
                // separate allocation step.
                if (cipCreators_ == null)
                {
                    cipCreators_ = new Dictionary<string, ICIPCreator>();
                }
                return cipCreators_;
            }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// The runtime runs a static constructor once, before the first static member is used, so
        /// Instance and its two preregistered creators exist before CreateConfigObject or
        /// GetCreator touches them.
        /// </summary>
        static ConfigObjectFactory()
        {
            Instance = new ConfigObjectFactory();
        }

        /// <summary>
        /// Private, so the instance built by the static constructor is the only one and all callers
        /// share its creator dictionary.
        /// </summary>
        private ConfigObjectFactory()
        {
            Init();
        }

        private static ConfigObjectFactory Instance { get; set; }

        private void Init()
        {
            ICIPCreator entity = new CIPAttributeCreator();
            // Dictionary.Add throws on a duplicate key; Init runs once for the single instance, so
            // each of these two keys is added exactly once.
            CIPCreators.Add(CIPAttributeCreatorKey, entity);

            entity = new CIPFieldCreator();
            CIPCreators.Add(CIPFieldCreatorKey, entity);
        }
        #endregion Construction

        /// <summary>
        /// Returns null for any name the switch does not list, including the attribute and field
        /// keys, which Init has already registered, and any name in a different case; for example
        /// "CIPGUID" does not match "CIPGuid".
        /// </summary>
        private ICIPCreator CreateCreator(String name)
        {
            ICIPCreator entity = null;
            switch (name)
            {
                case CIPDigitalCreatorKey:
                    entity = new CIPDigitalCreator();
                    break;
                case CIPEnumCreatorKey:
                    entity = new CIPEnumCreator();
                    break;
                case CIPGuidCreatorKey:
                    entity = new CIPGuidCreator();
                    break;
                case CIPStringCreatorKey:
                    entity = new CIPStringCreator();
                    break;
                case CIPStringICreatorKey:
                    entity = new CIPStringICreator();
                    break;
                case CIPArrayCreatorKey:
                    entity = new CIPArrayCreator();
                    break;
                case CIPStructCreatorKey:
                    entity = new CIPStructCreator();
                    break;
                case CIPCompositorCreatorKey:
                    entity = new CIPCompositorCreator();
                    break;
                case CIPDataBlockCreatorKey:
                    entity = new CIPDataBlockCreator();
                    break;
            }
            return entity;
        }
               
        /// <summary>
        /// This function is used to refer to parse different data configuration objects for Neutral file
        /// It will call CreateCIPObject or CreateCIPFile according different kind of CIPObject
        /// </summary>
        /// <param name="objElement">XML Element of document to create CIPObject</param>
        /// <returns>IConfigObject</returns>
        public static IConfigObject CreateConfigObject(XElement objElement)
        {
            // A null element returns null instead of throwing.
            if (objElement == null)
            {
                return null;
            }

            // The ClassCode element is required: if it is missing, Element returns null and
            // reading Value throws. The converted number decides which builder runs.
            String strClassCode = objElement.Element(CIPXMLConsts.ClassCode).Value;
            UInt16 classCode;
            ConvertUtil.StringToNumber(strClassCode, out classCode);
            if (classCode == 55)
            {
                return Instance.CreateCIPFile(objElement);
            }
            else
            {
                return Instance.CreateCIPObject(objElement);
            }
        }

        /// <summary>
        /// A cache lookup that falls back to creation. The first call with "CIPARRAY" builds a
        /// CIPArrayCreator and stores it, and later calls return that same object. An unknown name
        /// returns null and is not stored, so every later call tries to create it again. A null
        /// name makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static ICIPCreator GetCreator(String name)
        {
            if (Instance.CIPCreators.ContainsKey(name))
            {
                return Instance.CIPCreators[name];
            }
            else
            {
                ICIPCreator entity = Instance.CreateCreator(name);
                if (entity != null)
                {
                    Instance.CIPCreators.Add(name, entity);
                }
                return entity;
            }
        }

        //This function is used to create IConfigObject type of CIP Object
        private ICIPObject CreateCIPObject(XElement objElement)
        {
            // The steps below run in a fixed order. Common attributes come first, so ClassCode and
            // InstanceID are already set when the attribute creators receive cipObj as their
            // parent. Parsed categories are added before UpdateCategories, which appends Object
            // and NonSafety after them.
            if (objElement == null)
            {
                return null;
            }

            //Begin to build a CIP Object from xml element
            CIPObject cipObj = new CIPObject();
            //Parse basic CIP attributes
            ParseCommonAttributes(objElement, cipObj);
            //Parse category
            ParseCategories(objElement, cipObj);
            //Parse class attributes
            ParseClassAttributes(objElement, cipObj);
            //Parse instance attributes
            ParseInstanceAttributes(objElement, cipObj);
            //Update Categories
            UpdateCategories(cipObj);

            ParseServiceCode(objElement, cipObj);

            return cipObj;
        }

        //This function is used to build CIPFile
        private ICIPFile CreateCIPFile(XElement fileElement)
        {
            CIPFile cipFile = null;
            //if is an Safety Config file
            if (IsSafetyConfigFile(fileElement))
            {
                // Kind and processor type are read first because CIPSafetyConfigFile takes them in
                // its constructor. The plain branch reads neither value.
                Byte kind = GetFileKind(fileElement);
                eProcessorType procType = GetProcessorType(fileElement);
                cipFile =new  CIPSafetyConfigFile(procType, kind);
            }
            else
            {
                cipFile = new CIPFile();
            }

            //Parse basic CIP Attributes
            ParseCommonAttributes(fileElement, cipFile);
            //Parse category
            ParseCategories(fileElement, cipFile);
            //Parse Fields
            ParseFileFields(fileElement, cipFile);
            //Update category information
            UpdateCategories(cipFile);
            return cipFile;
        }

        private bool IsSafetyConfigFile(XElement fileElement)
        {
            // A missing element leaves the string empty, TryParse fails and the result is false.
            // bool.TryParse ignores case, so "True" and "true" both count, but "1" gives false.
            bool bValue = false;
            String strValue = String.Empty;
            XElement element = fileElement.Element(CIPXMLConsts.IsSafetyConfig);
            if (element != null)
            {
                strValue = element.Value;
            }
            bool.TryParse(strValue, out bValue);
            return bValue;
        }
        
        private Byte GetFileKind(XElement fileElement)
        {
            Byte byKind = 0;
            // Used when the FileKind element is absent, so a missing kind converts to 0.
            String strValue = "0";
            XElement element = fileElement.Element(CIPXMLConsts.FileKind);
            if (element != null)
            {
                strValue = element.Value;
            }
            ConvertUtil.StringToNumber(strValue, out byKind);
            return byKind;
        }

        private eProcessorType GetProcessorType(XElement fileElement)
        {
            Byte byProcessorType = 0;
            // Default text converted when no ProcessorType element exists. The cast to
            // eProcessorType does not check that the byte is a defined member of the enum.
            String strValue = "0x0A";
            XElement element = fileElement.Element(CIPXMLConsts.ProcessorType);
            if (element != null)
            {
                strValue = element.Value;
            }
            ConvertUtil.StringToNumber(strValue, out byProcessorType);
            return (eProcessorType)byProcessorType;
        }
        
        private bool GetIsReadOnly(XElement fileElement)
        {
            // Same pattern as IsSafetyConfigFile: an absent IsReadOnly element or unparsable text
            // gives false.
            bool bValue = false;
            String strValue = String.Empty;
            XElement element = fileElement.Element(CIPXMLConsts.IsReadOnly);
            if (element != null)
            {
                strValue = element.Value;
            }
            bool.TryParse(strValue, out bValue);
            return bValue;
        }

        private void ParseCommonAttributes(XElement objectElement, IConfigObject cipObject)
        {
            // ClassCode is required here as well, while InstanceID is optional and defaults to
            // "0x0". Both are converted to UInt16 and written to the object.
            String strClass = objectElement.Element(CIPXMLConsts.ClassCode).Value;
            String strInstanceID = "0x0";
            XElement idElement = objectElement.Element(CIPXMLConsts.InstanceID);
            if (idElement != null)
            {
                strInstanceID = idElement.Value;
            }
            UInt16 unClass;
            ConvertUtil.StringToNumber(strClass, out unClass);
            UInt16 unInstanceID;
            ConvertUtil.StringToNumber(strInstanceID, out unInstanceID);

            cipObject.ClassCode = unClass;
            cipObject.InstanceID = unInstanceID;
        }

        private void ParseClassAttributes(XElement objectElement, ICIPObject cipObject)
        {
            // Uses the shared attribute creator from the dictionary. With no ClassAttributes
            // element, the object gets no class attributes.
            ICIPCreator creator = GetCreator(CIPAttributeCreatorKey);
            XElement classAttrElement = objectElement.Element(CIPXMLConsts.ClassAttributes);
            if (classAttrElement == null)
            {
                return;
            }
            foreach (XElement item in classAttrElement.Elements(CIPXMLConsts.CIPAttribute))
            {
                // The as cast yields null instead of throwing if Build returns something that is
                // not an ICIPAttribute. Attributes are added in document order.
                ICIPAttribute entity = creator.Build(item, cipObject) as ICIPAttribute;
                cipObject.AddClassAttribute(entity);
            }
        }

        private void ParseServiceCode(XElement objectElement, ICIPObject cipObject)
        {
            // Without a SupportedServices element, no service codes are added.
            XElement serviceElement = objectElement.Element(CIPXMLConsts.SupportedServices);
            if (serviceElement == null)
            {
                return;
            }

            string serviceCodeHex;
            // Declared outside the loop; the out argument overwrites it for each service element.
            int serviceCode = 0;
            foreach (XElement item in serviceElement.Elements(CIPXMLConsts.CIPService))
            {
                // Each CIPService element must carry a ServiceCode attribute, because Attribute
                // returns null when it is absent and reading Value then throws.
                serviceCodeHex = item.Attribute(CIPXMLConsts.ServiceCode).Value;
                ConvertUtil.StringToNumber(serviceCodeHex, out serviceCode);
                cipObject.AddServiceCode(serviceCode);
            }
        }

        private void ParseInstanceAttributes(XElement objectElement, ICIPObject cipObject)
        {
            // Instance attributes use the same cached attribute creator as class attributes and
            // are added in document order.
            ICIPCreator creator = GetCreator(CIPAttributeCreatorKey);
            XElement instanceAttrElement = objectElement.Element(CIPXMLConsts.InstanceAttributes);
            if (instanceAttrElement == null)
            {
                return;
            }

            foreach (XElement item in instanceAttrElement.Elements(CIPXMLConsts.CIPAttribute))
            {
                ICIPAttribute entity = creator.Build(item, cipObject) as ICIPAttribute;
                cipObject.AddInstanceAttribute(entity);
            }
        }

        private void ParseFileFields(XElement fileElement, ICIPFile cipFile)
        {
            // The creator is fetched before the DataContent check. IsReadOnly, the size values and
            // the fields are all set only when DataContent exists.
            ICIPCreator creator = GetCreator(CIPFieldCreatorKey);
            XElement fileFields = fileElement.Element(CIPXMLConsts.DataContent);
            if (fileFields == null)
            {
                return;
            }

            //Get the is read only information
            cipFile.IsReadOnly = GetIsReadOnly(fileElement);
            //update the file data size information
            //Two cases, one is there is only one TotalSize value, another is there are min and max data
            String strMinDataSize = String.Empty;
            String strMaxDataSize = String.Empty;
            String strValue = String.Empty;
            //Get the CIPDataSize attribute from DataContent element node
            XAttribute dataSizeAttr = fileFields.Attribute(CIPXMLConsts.CIPDataSize);
            UInt32 dataSize;
            // There are two layouts. A single CIPDataSize attribute sets only ConfigDataSize; for
            // example, CIPDataSize="16" sets ConfigDataSize to 16 and leaves MinDataSize and
            // MaxDataSize unset. Otherwise MinDataSize and MaxDataSize must both be present, since
            // reading Value on a missing attribute throws.
            if (dataSizeAttr != null)
            {
                strValue = dataSizeAttr.Value;
                ConvertUtil.StringToNumber(strValue, out dataSize);
                cipFile.ConfigDataSize = dataSize;
            }
            else
            {
                //Get the minDataSize attribute from DataContent element node
                strMinDataSize = fileFields.Attribute(CIPXMLConsts.MinDataSize).Value;
                strMaxDataSize = fileFields.Attribute(CIPXMLConsts.MaxDataSize).Value;
                UInt32 minDataSize;
                UInt32 maxDataSize;
                ConvertUtil.StringToNumber(strMinDataSize, out minDataSize);
                ConvertUtil.StringToNumber(strMaxDataSize, out maxDataSize);
                cipFile.MinDataSize = minDataSize;
                cipFile.MaxDataSize = maxDataSize;
            }

            // Each field is built with the file as its parent and added in document order.
            foreach (XElement item in fileFields.Elements(CIPXMLConsts.CIPField))
            {
                ICIPField entity = creator.Build(item, cipFile) as ICIPField;
                cipFile.AddField(entity);
            }
        }

        private void ParseCategories(XElement objElement, IConfigObject obj)
        {
            if (objElement == null || obj == null)
            {
                return;
            }
            XElement element = objElement.Element(CIPXMLConsts.Categories);
            // A missing Categories element or blank text adds no categories and raises no error.
            if (element == null || String.IsNullOrWhiteSpace(element.Value))
            {
                return;
            }

            // Entries are separated by semicolons; empty entries, such as one left by a trailing
            // semicolon, are skipped.
            String[] array = element.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (array != null && array.Length > 0)
            {
                // GetFields returns the public fields of ConfigObjCategory, constants included.
                // GetValue(null) reads a static value, and unboxing it to UInt16 throws
                // InvalidCastException unless the field's type is exactly UInt16.
                System.Reflection.FieldInfo[] fields = typeof(ConfigObjCategory).GetFields(); 
                foreach (String category in array)
                {
                    // A token matching a single field name is used directly; when several names
                    // contain it, the field named exactly by the token (or ending in "_" plus the
                    // token) is chosen. If none can be chosen, the null branch below throws.
                    FieldInfo[] matches = fields.Where(i => i.Name.Contains(category)).ToArray();
                    // For the token "Safety", Contains matches both CAT_Safety and CAT_NonSafety,
                    // so the second rule picks CAT_Safety, which ends in "_Safety". Tokens are not
                    // trimmed, so " Safety" matches no field, FirstOrDefault returns null and the
                    // method throws.
                    FieldInfo field = matches.Length == 1 ? matches[0] : matches.FirstOrDefault(i => i.Name == category || i.Name.EndsWith("_" + category));
                    if (field != null)
                    {
                        obj.Categories.Add((UInt16)field.GetValue(null));
                    }
                    else
                    {
                        throw new GsrException(GetType().ToString(), "Can't parse the CIP Object category correctly");
                    }
                }
            }
        }

        /// <summary>
        /// Update the category from the CIP Object instance ID information
        /// This function just update some category which can be recognized based on the instance ID information incorrectly
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateCategories(IConfigObject obj)
        {
            //just for CCIPObject nor CIPFile and CIPConfigAssmFile
            if (obj == null) { return; }

            // Any object that is not a file gets Object and NonSafety, and the method stops there.
            if (!obj.IsCIPFile)
            {
                obj.Categories.Add(ConfigObjCategory.CAT_Object);
                obj.Categories.Add(ConfigObjCategory.CAT_NonSafety);
                return;
            }

            //other wise cast to CCIPFile
            ICIPFile cipFile = obj as ICIPFile;
            // If IsCIPFile is true but the object does not implement ICIPFile, the cast yields
            // null and no categories are added.
            if (cipFile != null)
            {
                // A file always receives File, then exactly one more category. A safety config
                // file gets Safety; otherwise the instance ID decides, so a plain file with
                // InstanceID 520 gets Misc and any other ID gets NonSafety.
                cipFile.Categories.Add(ConfigObjCategory.CAT_File);
                //if it's safety config file
                if (cipFile.IsSafetyConfigFile)
                {
                    cipFile.Categories.Add(ConfigObjCategory.CAT_Safety);
                }
                else
                {
                    //specify the Misc Config file
                    cipFile.Categories.Add(cipFile.InstanceID == 520 ? ConfigObjCategory.CAT_Misc : ConfigObjCategory.CAT_NonSafety);
                }
            }
        }
    }
}
