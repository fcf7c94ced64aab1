/*
 * Reads and writes the XML parts of a package held by PackageManager2. Each part has an
 * Information root with Header, CoreData and Data sections in that order. SetFile writes the
 * sections through UdcStoreHeader.Save, an XmlFileSection and an IBaseIuxmlAdapter. LoadFromXml
 * reads them back the same way, each section through its own subtree reader. The header stores the
 * CLR type, module ID, version and part name, plus the record type when it differs from the
 * caller's default. Save refuses to run until a "/_Header.xml" part exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.Iuxml
{
    // ## TYPES
    //

    #region UdcStoreHeader: Class

    public class UdcStoreHeader
    {
        /// <summary>
        /// Load matches child element names against these tags, so renaming one makes parts written
        /// earlier unreadable.
        /// </summary>
        private const string XmlTag_ClassType = "ClassType";
        private const string XmlTag_Ver = "Ver";
        private const string XmlTag_PartName = "PartName";
        private const string XmlTag_Id = "ID";
        private const string XmlTag_RecordType = "RecordType";

        private TypeInfo m_typeInfo;
        private ModuleId m_moduleId;
        private string m_partName;
        /// <summary>
        /// Math2.Version0 stands for "no version read", and Load rejects a header that still holds
        /// it.
        /// </summary>
        private Version m_version = Math2.Version0;
        private RecordTypes m_recordType;

        public TypeInfo TypeInfo
        {
            [DebuggerStepThrough]
            get { return m_typeInfo; }
            set { m_typeInfo = value; }
        }

        public ModuleId ModuleId
        {
            [DebuggerStepThrough]
            get { return m_moduleId; }
            set { m_moduleId = value; }
        }

        public string PartName
        {
            [DebuggerStepThrough]
            get { return m_partName; }
            set { m_partName = value; }
        }

        public Version Version
        {
            [DebuggerStepThrough]
            get { return m_version; }
            set { m_version = value; }
        }

        public RecordTypes RecordType
        {
            [DebuggerStepThrough]
            get { return m_recordType; }
            set { m_recordType = value; }
        }

        // ## FUNCTIONS
        //

        internal void Save(XmlWriter writer, RecordTypes defaultType)
        {
            // write the moduleId for CLR type
            writer.WriteStartElement(XmlTag_ClassType);
            // Save writes ClassType, ID, Ver, PartName, then RecordType only when it differs from
            // defaultType; Load picks children by name, so it does not depend on this order.
            TypeInfo.Save(writer);
            writer.WriteEndElement();

            // write the moduleId tag
            SaveIdAsElement(XmlTag_Id, writer, ModuleId);

            // write the version tag
            writer.WriteElementString(XmlTag_Ver, Version.ToString());

            // write the name
            writer.WriteElementString(XmlTag_PartName, PartName);

            // write the type
            if (RecordType != defaultType)
                writer.WriteElementString(XmlTag_RecordType, Math2.ToHexString((int)RecordType));


        }

        /// <summary>
        /// Resets every field, then fills whichever fields match the names of the header's child
        /// elements; a name that hits no case changes nothing. RecordType stays defaultType when no
        /// RecordType element exists, which mirrors Save omitting it, so both sides must use the
        /// same default. Missing ID, PartName or Ver throws, but ClassType is not required and
        /// TypeInfo may stay null.
        /// </summary>
        internal void Load(XmlReaderEx reader, RecordTypes defaultType)
        {
            // null everythin out
            ModuleId = null;
            PartName = null;
            Version = Math2.Version0;
            TypeInfo = null;
            RecordType = defaultType;

            // Each case reads through reader itself, with reader.Name giving the tag of the
            // current child.
            foreach (string val in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlTag_ClassType:
                        TypeInfo = new TypeInfo(reader);
                        break;
                    case XmlTag_Id:
                        // The ID is rebuilt from the dash-separated parts that SaveIdAsElement
                        // wrote, and it is always wrapped as UnknownId, whatever ModuleId type was
                        // saved.
                        ModuleId = new UnknownId(UdcStore.LoadIdPartsAtNode(reader));
                        break;
                    case XmlTag_Ver:
                        Version = Version.Parse(reader.ReadElementContentAsString());
                        break;
                    case XmlTag_PartName:
                        PartName = reader.ReadElementContentAsString();
                        break;
                    // The value was written as hex text by Math2.ToHexString and is read back with
                    // Math2.ParseHexInt.
                    case XmlTag_RecordType:
                        // defaults to what was loaded by default
                        RecordType = (RecordTypes)Math2.ParseHexInt(reader.ReadElementContentAsString());
                        break;
                }
            } // end of foreach(node)

            // now check for defaults
            if (ModuleId == null)
                throw new Exception("No Module ID defined in header");
            if (PartName == null)
                throw new Exception("No File Name defined in header");
            // This also rejects a Ver text that parses to the same value as Math2.Version0.
            if (Version == Math2.Version0)
                throw new Exception("No proper saved version in header");
        }

        /// <summary>
        /// Writes every ID part followed by a dash, so parts A and B become "A-B-";
        /// LoadIdPartsAtNode drops the empty piece after the trailing dash. An ID with no parts
        /// gives an empty element.
        /// </summary>
        internal static void SaveIdAsElement(string element, XmlWriter writer, ModuleId id)
        {
            writer.WriteStartElement(element);
            foreach (ObjectCatalogIdPart part in id.AllIdParts)
            {
                writer.WriteString(part.ToString());
                writer.WriteString("-");
            }
            writer.WriteEndElement();
        }

        // ## FACTORIES
        //

        internal static UdcStoreHeader LoadAsPart(IModuleData moduleData, Version version, RecordTypes recordType)
        {
            // Builds the header in memory. PartName is the module data GUID in the default D
            // format, the same text that GetPartName puts in the file name.
            return new UdcStoreHeader
            {
                TypeInfo = new TypeInfo(moduleData.GetType()),
                ModuleId = moduleData.Owner.ModuleId,
                Version = version,
                PartName = moduleData.DataGuid.ToString(),
                RecordType = recordType
            };
        }

        /// <summary>
        /// Same as the module data overload, but every value is supplied by the caller instead of
        /// read from an IModuleData.
        /// </summary>
        internal static UdcStoreHeader LoadAsPart(Type type, ModuleId id, Guid moduleDataGuid, Version version, RecordTypes recordType)
        {
            return new UdcStoreHeader
            {
                TypeInfo = new TypeInfo(type),
                ModuleId = id,
                Version = version,
                PartName = moduleDataGuid.ToString(),
                RecordType = recordType
            };
        }

        /// <summary>
        /// Header-part factories set PartName to "_Header", matching XmlTag_HeaderFileName and the
        /// "/_Header.xml" part name.
        /// </summary>
        internal static UdcStoreHeader LoadAsHeader(IModuleData moduleData, Version version, RecordTypes recordType)
        {
            return new UdcStoreHeader
            {
                TypeInfo = new TypeInfo(moduleData.GetType()),
                ModuleId = moduleData.Owner.ModuleId,
                Version = version,
                PartName = "_Header",
                RecordType = recordType
            };
        }

        /// <summary>
        /// The version comes from the static Module.ModuleVersion rather than from the caller.
        /// </summary>
        internal static UdcStoreHeader LoadAsHeader(Module module, RecordTypes recordType)
        {
            return new UdcStoreHeader
            {
                TypeInfo = new TypeInfo(module.GetType()),
                ModuleId = module.ModuleId,
                Version = Module.ModuleVersion,
                PartName = "_Header",
                RecordType = recordType
            };
        }

        /// <summary>
        /// Same header as the other overloads, with the type, version and ID passed in directly.
        /// </summary>
        internal static UdcStoreHeader LoadAsHeader(Type type, Version version, ModuleId id, RecordTypes recordType)
        {
            return new UdcStoreHeader
            {
                TypeInfo = new TypeInfo(type),
                ModuleId = id,
                Version = version,
                PartName = "_Header",
                RecordType = recordType
            };
        }

        /// <summary>
        /// Takes the ID from the node's primary module and the version from the version its
        /// InitResult was initialized to.
        /// </summary>
        internal static UdcStoreHeader LoadAsHeader(INode node, RecordTypes recordType)
        {
            return new UdcStoreHeader
            {
                TypeInfo = new TypeInfo(node.GetType()),
                ModuleId = node.PrimaryModule.ModuleId,
                Version = node.InitResult.InitializedTo,
                PartName = "_Header",
                RecordType = recordType
            };
        }
    }

    #endregion

    /// <summary>
    /// Base for stores backed by one PackageManager2. The instance members read and write parts
    /// through m_package. The static loaders take the reader or package as arguments.
    /// </summary>
    public abstract class UdcStore
    {
        // ## CONSTANTS
        //
        private const string s_XmlFileExtension = ".xml";

        // ## FIELDS
        //
        private PackageManager2 m_package;

        // ## XML FILE SCHEMA (TAG NAMES)
        //

        internal const string XmlTag_Information = "Information";
        /// <summary>
        /// Root and section tags of every part. SetFile writes them in this order, and the loaders
        /// expect the same order because ReadToNextSibling only moves forward.
        /// </summary>
        internal const string XmlTag_Header = "Header";
        internal const string XmlTag_CoreData = "CoreData";
        internal const string XmlTag_Data = "Data";
        internal const string XmlTag_HeaderFileName = "_Header";

        // ## PROPERTIES (PUBLIC)
        //

        internal PackageManager2 Package
        {
            [DebuggerStepThrough]
            get { return m_package; }
        }

        /// <summary>
        /// Passes the package's own dirty flag straight through.
        /// </summary>
        public bool DataNeedsSaved
        {
            [DebuggerStepThrough]
            get { return m_package.DataNeedsSaved; }
        }

        // ## CONSTRUCTORS 
        //

        internal UdcStore()
        {
        }

        internal UdcStore(PackageManager2 package)
        {
            m_package = package;
        }

        // ## FUNCTIONS (PUBLIC) 
        //

        protected bool TryLoadXmlFileInfo(string path, RecordTypes defaultType, IBaseIuxmlAdapter dataAdapter, out UdcStoreHeader header, XmlFileSection core, out RecordInfo data)
        {
            // header is created even when loading fails, so a caller may get one that is partly
            // filled if parsing threw midway.
            header = new UdcStoreHeader();
            data = null;
            using (var reader = m_package.TryReadPartXmlDynamic(path))
            {
                // A missing part returns false without logging.
                if (reader.IsNull())
                    return false;
                // Any exception while parsing is logged and turned into false. A true result can
                // still leave data null when core or dataAdapter is null, because LoadFromXml
                // stops early.
                try
                {
                    data = LoadFromXml(new XmlReaderEx(reader), header, defaultType, core, dataAdapter);
                }
                catch (Exception e)
                {
                    Logger.Instance.Error(e);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads the element text and parses each dash-separated piece with
        /// ObjectCatalogIdPart.TryParse. For example, "A-B-" gives two parts and empty text gives
        /// an empty list. An invalid piece throws.
        /// </summary>
        internal static IList<ObjectCatalogIdPart> LoadIdPartsAtNode(XmlReader reader)
        {
            // If the reader is on an attribute, this moves it back to the owning element so its
            // content can be read.
            reader.MoveToElement();
            var unparsedParts = reader.ReadElementContentAsString().Split( new[] { '-' }, StringSplitOptions.RemoveEmptyEntries );
            var idParts = new List<ObjectCatalogIdPart>();
            var currentPart = new ObjectCatalogIdPart();
            foreach (var unparsedId in unparsedParts)
            {
                if (!ObjectCatalogIdPart.TryParse(unparsedId, out currentPart))
                    throw new Exception("ID Part isn't valid!");
                idParts.Add(currentPart);
            }
            return idParts;
        } // end of function LoadIdPartsAtNode


        // ## FUNCTIONS
        //

        internal UdcStoreHeader TryLoadHeader(string path, RecordTypes defaultType)
        {
            // Returns null only when the part is absent. A malformed part throws from
            // LoadThroughHeader, unlike TryLoadXmlFileInfo, which catches and logs.
            using (var reader = Package.TryReadPartXmlDynamic(path))
            {
                if (reader.IsNull())
                    return null;

                var header = new UdcStoreHeader();
                LoadThroughHeader(new XmlReaderEx(reader), defaultType, header);
                return header;
            }
        }

        /// <summary>
        /// Writes the header part with an empty definition adapter and empty record info, so its
        /// Data section has only what those empty objects write.
        /// </summary>
        internal void SetHeaderFile(UdcStoreHeader header, RecordTypes defaultType, XmlFileSection core)
        {
            SetHeaderFile(header, defaultType, core, EmptyRecords.EmptyDefinitionAdapter, EmptyRecords.EmptyRecordInfo);
        }
        internal void SetHeaderFile(UdcStoreHeader header, RecordTypes defaultType, XmlFileSection core, IBaseIuxmlAdapter adapter, RecordInfo data)
        {
            // Uses the fixed header path that both Save overloads check for.
            SetFile("/_Header.xml", header, defaultType, core, adapter, data);
        }

        /// <summary>
        /// Writes one part as Information containing Header, CoreData and Data. Nothing is read
        /// back here, and the caller's defaultType decides whether the RecordType element is
        /// written.
        /// </summary>
        internal void SetFile(string path, UdcStoreHeader header, RecordTypes defaultType, XmlFileSection core, IBaseIuxmlAdapter dataAdapter, RecordInfo data)
        {
            using (var writer = Package.WriteXmlDynamic(path))
            {
                // write header
                writer.WriteStartElement(XmlTag_Information);
                writer.WriteStartElement(XmlTag_Header);
                header.Save(writer, defaultType);
                writer.WriteEndElement();
                // write core
                writer.WriteStartElement(XmlTag_CoreData);
                core.Save(writer);
                writer.WriteEndElement();
                // write data
                writer.WriteStartElement(XmlTag_Data);
                dataAdapter.SaveData(data, writer);
                writer.WriteEndElement();
                // close off
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Unlike TryLoadXmlFileInfo, a missing part throws ArgumentOutOfRangeException. Parse
        /// errors propagate to the caller.
        /// </summary>
        internal static RecordInfo LoadModuleDataPart(PackageManager2 package, string path, RecordTypes defaultType, IBaseIuxmlAdapter dataAdapter, out UdcStoreHeader header)
        {
            using (var reader = package.TryReadPartXmlDynamic(path))
            {
                if (reader.IsNull())
                    throw new ArgumentOutOfRangeException("path", "path does not exist in package");

                header = new UdcStoreHeader();
                // A non-null UdcStoreEmpty is passed as core so loading does not stop after the
                // header; its Load ignores the CoreData content.
                return LoadFromXml(new XmlReaderEx( reader ), header, defaultType, new UdcStoreEmpty(), dataAdapter);
            }
        }

        /// <summary>
        /// Positions reader on the Information root, then on its Header child, and loads the header
        /// through a subtree reader. The later loaders continue from the Header section with
        /// ReadToNextSibling.
        /// </summary>
        protected static void LoadThroughHeader(XmlReaderEx reader, RecordTypes defaultType, UdcStoreHeader header)
        {
            // read information
            if (!reader.Read())
                throw new Exception("Unable to start reading package");
            if (!reader.ReadToNextSibling(XmlTag_Information))
                throw new Exception("Root node isn't 'Information'");
            // read header
            if (!reader.ReadToDescendant(XmlTag_Header))
                throw new Exception("Standard Header is missing");
            using (var headerReader = new XmlReaderEx(reader.ReadSubtree()))
            {
                header.Load(headerReader, defaultType);
            }
        }

        /// <summary>
        /// Expects reader to still be at the Header section so that CoreData is found as its next
        /// sibling.
        /// </summary>
        protected static void LoadThroughCore(XmlReaderEx reader, XmlFileSection core)
        {
            if (!reader.ReadToNextSibling(XmlTag_CoreData))
                throw new Exception("Core Data is missing");
            using (var headerReader = new XmlReaderEx(reader.ReadSubtree()))
            {
                core.Load(headerReader);
            }
        }

        /// <summary>
        /// Expects reader at the CoreData section (or Header), because Data is searched for as a
        /// following sibling.
        /// </summary>
        protected static RecordInfo LoadThroughData(XmlReaderEx reader, UdcStoreHeader header, IBaseIuxmlAdapter dataAdapter)
        {
            // read data
            if (!reader.ReadToNextSibling(XmlTag_Data))
                throw new Exception("Data is missing");
            using (var dataReader = new XmlReaderEx(reader.ReadSubtree()))
            {
                // After the adapter builds the record, its Version is set to the lower of the
                // saved header version and the adapter's MaxSupportedVersion (saved 3.0 against
                // supported 2.1 gives 2.1). Its RecordType is then set to the header's.
                var toReturn = dataAdapter.LoadData(dataReader);
                // negotiate the version to be the lowest of the two
                toReturn.Version = Math2.Min(header.Version, dataAdapter.MaxSupportedVersion);
                // get the proper record type
                toReturn.RecordType = header.RecordType;
                return toReturn;
            }
        }

        /// <summary>
        /// Always loads the header. It returns null without reading further when core is null, and
        /// after CoreData when dataAdapter is null.
        /// </summary>
        private static RecordInfo LoadFromXml(XmlReaderEx reader, UdcStoreHeader header, RecordTypes defaultType, XmlFileSection core, IBaseIuxmlAdapter dataAdapter)
        {
            LoadThroughHeader(reader, defaultType, header);

            if (core.IsNull())
                // no point in going any further
                return null;

            LoadThroughCore(reader, core);

            if (dataAdapter.IsNull())
                // no point in going any further
                return null;

            return LoadThroughData(reader, header, dataAdapter);
        }

        /// <summary>
        /// Gives "/" plus the GUID in D format (hyphenated, lower case, with no braces) plus
        /// ".xml"; the invariant culture keeps the text the same on every machine.
        /// </summary>
        protected static string GetPartName(Guid moduleDataId)
        {
            return "/" + moduleDataId.ToString("D", CultureInfo.InvariantCulture) + s_XmlFileExtension;
        }

        /// <summary>
        /// Reverses GetPartName by parsing the file name without its extension. The header part
        /// yields false, because "_Header" is not a GUID.
        /// </summary>
        protected static bool TryGetModuleDataIdForPart(string path, out Guid moduleDataId)
        {
            return Guid.TryParse(Path.GetFileNameWithoutExtension(path), out moduleDataId);
        }

        protected static string GetHeaderPartName()
        {
            return "/_Header.xml";
        }

        /// <summary>
        /// A null or empty path throws. So does a package without a header part, which
        /// SetHeaderFile creates.
        /// </summary>
        public void Save(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException();

            if (!m_package.PartExists("/_Header.xml"))
                throw new InvalidOperationException("Cannot save without a header file.");

            m_package.Save(path);
        }

        /// <summary>
        /// Same checks as the path overload, with a null stream rejected through Guard.
        /// </summary>
        public void Save(Stream stream)
        {
            Guard.ArgumentNotNull(stream, "stream");

            if (!m_package.PartExists("/_Header.xml"))
                throw new InvalidOperationException("Cannot save without a header file.");

            m_package.Save(stream);
        }
    }

    /// <summary>
    /// Content of the CoreData section: SetFile calls Save inside that element, and LoadThroughCore
    /// calls Load with a reader limited to it.
    /// </summary>
    public abstract class XmlFileSection
    {
        internal abstract void Load(XmlReaderEx reader);

        internal abstract void Save(XmlWriter writer);
    }

    /// <summary>
    /// Writes nothing and ignores whatever the CoreData section holds.
    /// </summary>
    public class UdcStoreEmpty : XmlFileSection
    {
        internal override void Load(XmlReaderEx reader)
        {
        }

        internal override void Save(XmlWriter writer)
        {
        }
    }
}
