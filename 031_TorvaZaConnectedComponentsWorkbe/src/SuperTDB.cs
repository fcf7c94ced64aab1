/*
 * Answers questions about the selected controller and about plug-in modules, from one XML metadata
 * document that is parsed from an embedded resource and merged once. Static caches are filled
 * lazily and shared by every caller: the parsed root, the controller entry list, the plug-in
 * element query and the product ID list. The selected controller lives in instance state set by
 * Initialize: CatalogID drives the catalog-substring family checks, and UniqueKey picks the entry
 * that GetTdbValue reads attributes from. Most feature flags combine a yes/no TDB attribute, the
 * controller family and the firmware major revision. Plug-in lookups filter module elements by
 * vendor, module or product IDs and firmware minimum, and compare revision only when several
 * elements share those IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    using System.Diagnostics;
    using System.Reflection;
    using SELDALOR.ControlInfoCollector;
    using SELDALOR.Micro800.Globalization;
    using SELDALOR.Micro800.Motion;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

    /// <summary>
    /// The constructor is private and the static constructor creates Instance, so the shown code
    /// shares a single object. Instance caches such as Plugins and the motion lists therefore last
    /// as long as that object.
    /// </summary>
    public class SuperTDB
    {
        /// <summary>
        /// Per-instance copy of the static PluginElements reference, filled on first use of
        /// TdbPluginElements.
        /// </summary>
        private IEnumerable<XElement> _tdbPluginElements;

        /// <summary>
        /// PluginElements is a deferred LINQ query, so this caches the query and not its results,
        /// and each enumeration walks the UPModules descendants again. The lock covers only the
        /// first assignment. When PluginElements is null (no UPModules section), the field stays
        /// null and is retried on the next access.
        /// </summary>
        private IEnumerable<XElement> TdbPluginElements
        {
            get
            {
                lock(this)
                {
                    if(this._tdbPluginElements == null)
                        this._tdbPluginElements = PluginElements;
                }
                return this._tdbPluginElements;
            }
        }

        #region Access UPModules

        /// <summary>
        /// Returns module names, not objects, for elements that CheckValidUPModule accepts for the
        /// slot and whose ControlOSMin the firmware meets. Missing vendor, module or revision
        /// attributes read as zero. An element with no ModuleName attribute adds a null entry,
        /// because the explicit string cast of a missing XAttribute yields null.
        /// </summary>
        public List<string> GetCompatibleUPModules(int slot)
        {
            return (from el in this.TdbPluginElements
                    where PPICDConstants.CheckValidUPModule((ushort) slot,
                        (ushort) el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0"),
                        (ushort) el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"),
                        (ushort) el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"))
                    where this.IsValidUPModuleForFWOS(el)
                    select (string) el.Attribute(MetaDataXMLConstants.ModuleName)).ToList();
        }

        /// <summary>
        /// Get all anlaog UPModule for slot.
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public List<IUPModule> GetAnalogUPModules(int slot)
        {
            // Reads the static PluginElements directly rather than the locked TdbPluginElements;
            // both refer to the same query. Analog is decided from the ProductType attribute, so
            // an element lacking it is tested as type zero.
            var anlaogUPModules =(from el in PluginElements 
                where PPICDConstants.CheckValidUPModule((ushort) slot, 
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"))
                where this.IsValidUPModuleForFWOS(el)
                where PPICDConstants.IsUPAnalogIO((ushort)el.GetAttributeValue(MetaDataXMLConstants.ProductType, "0"))
                select el);

            // Each matching element is turned back into an IUPModule by its IDs. Elements whose
            // module ID maps to no class are dropped, so the list can be shorter than the filtered
            // query.
            return this.FormatUPModuleObjList(anlaogUPModules);
        }

        /// <summary>
        /// Get all digital UPModule for slot.
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public List<IUPModule> GetDigitalUPModules(int slot)
        {
            // Same slot and firmware filters as the analog query, with the digital test applied to
            // ProductType.
            var digitalUPModules =(from el in PluginElements
                where PPICDConstants.CheckValidUPModule((ushort)slot, 
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"))
                where this.IsValidUPModuleForFWOS(el)
                where PPICDConstants.IsUPDigitalIO((ushort)el.GetAttributeValue(MetaDataXMLConstants.ProductType, "0"))
                select el);
            return this.FormatUPModuleObjList(digitalUPModules);
        }

        /// <summary>
        /// Get all comms UPModule for slot.
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public List<IUPModule> GetCommsUPModules(int slot)
        {
            // Unlike the analog and digital queries, the comms test is applied to the ModuleID
            // attribute rather than ProductType.
            var commsUPModules =(from el in PluginElements
                where PPICDConstants.CheckValidUPModule((ushort)slot, 
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"))
                where this.IsValidUPModuleForFWOS(el)
                where PPICDConstants.IsUPComms((ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"))
                select el);
            return this.FormatUPModuleObjList(commsUPModules);
        }

        /// <summary>
        /// Get all specialty UPModule for slot.
        /// If a module is not analog, digital or comms type, we consider it as a specialty type.
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public List<IUPModule> GetSpecialtyUPModules(int slot)
        {
            // Specialty is the complement within the slot: an element passes when it fails all
            // three type tests. Each test reads the same attribute its own query uses: ModuleID
            // for comms, ProductType for digital and analog. So a module listed here never appears
            // in the other three lists for the same slot.
            var specialtyUPModules =(from el in PluginElements
                where PPICDConstants.CheckValidUPModule((ushort)slot, 
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"),
                        (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"))
                where this.IsValidUPModuleForFWOS(el)
                where !PPICDConstants.IsUPComms((ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0"))
                    where !PPICDConstants.IsUPDigitalIO((ushort)el.GetAttributeValue(MetaDataXMLConstants.ProductType, "0"))
                    where !PPICDConstants.IsUPAnalogIO((ushort)el.GetAttributeValue(MetaDataXMLConstants.ProductType, "0"))
                select el);
            return this.FormatUPModuleObjList(specialtyUPModules);
        }

        /// <summary>
        /// Shared by the four typed queries. The deferred query is enumerated here, so the XML
        /// filtering actually runs at this point. A null input gives an empty list rather than
        /// null.
        /// </summary>
        private List<IUPModule> FormatUPModuleObjList(IEnumerable<XElement> upModuleXElementList )
        {
            var formatUPModuleObjList = new List<IUPModule>();
            if (upModuleXElementList != null)
            {
                foreach (var iterator in upModuleXElementList)
                {
                    // Absent attributes fall back to "0", so a module with missing IDs is looked
                    // up as ID zero.
                    var vendorId = (ushort)iterator.GetAttributeValue(MetaDataXMLConstants.VendorID, "0");
                    var moudleId = (ushort)iterator.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0");
                    var moudleRev = (ushort)iterator.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0");

                    // GetUPModule returns null when no class is registered for the module ID, or
                    // when the created object is not an IUPModule; such elements are skipped.
                    var upModuleObj = GetUPModule(vendorId, moudleId, moudleRev);
                    if (upModuleObj != null)
                    {
                        formatUPModuleObjList.Add(upModuleObj);
                    }
                }
            }
            return formatUPModuleObjList;
        }

        /// <summary>
        /// Compares the selected firmware major.minor against the element's ControlOSMin attribute;
        /// a missing attribute defaults to "0.0", which any firmware meets. Example: FWOS 12.1
        /// against "11.0" gives 12.1 &gt;= 11.0, true. Because ccwVersion has only two parts, a
        /// three-part minimum such as "12.0.1" fails at FWOS 12.0, since the undefined build (-1)
        /// sorts below 1.
        /// </summary>
        private bool IsValidUPModuleForFWOS(XElement elem)
        {
            if (elem == null)
            {
                return false;
            }
            string controlosMin = elem.AttributeOrDefault(MetaDataXMLConstants.ControlOSMin, "0.0");
            // An attribute that is present but empty counts as unsupported instead of reaching the
            // Version parser.
            if (string.IsNullOrEmpty(controlosMin))
            {
                return false;
            }
            Version ccwVersion = new Version((int)this.FWOSRevision.MajorRev, (int)this.FWOSRevision.MinorRev);
            // The Version string parser needs at least two numeric parts, so a value such as "11",
            // or non-numeric text, throws here instead of returning false.
            Version tdbVersion = new Version(controlosMin);
            return ccwVersion.CompareTo(tdbVersion) >= 0;
        }

        /// <summary>
        /// Public form that first resolves the element by IDs; an unknown module gives a null
        /// element and therefore false.
        /// </summary>
        public bool IsValidUPModuleForFWOS(ushort venderID, ushort physicalID, ushort revision)
        {
            var el = this.GetUPElement(venderID, physicalID, revision);
            return this.IsValidUPModuleForFWOS(el);
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: element known to the
        /// TDB, controller-level acceptance, firmware minimum, then slot placement. The first three
        /// failures share one not-supported message. errMsg stays empty when the module passes.
        /// </summary>
        public bool IsValidUPModule(ushort venderID, ushort physicalID, ushort revision, ushort slot, out string errMsg)
        {
            errMsg = string.Empty;
            var el = this.GetUPElement(venderID, physicalID, revision);

            if (el == null)
            {
                errMsg = DataAndMetadataRes.SuperTDBControlNotSupportMessage;
                return false;
            }
            if (!PPICDConstants.IsValidUPModuleForController(venderID, physicalID, revision))
            {
                errMsg = DataAndMetadataRes.SuperTDBControlNotSupportMessage;
                return false;
            }  
            if (!this.IsValidUPModuleForFWOS(el))
            {
                errMsg = DataAndMetadataRes.SuperTDBControlNotSupportMessage;
                return false;
            }

            // CCW 12.0.0.152 don't support analog and digital UPM in slot 0.
            // CCW release this compatibility feature on top of release 12.0 in order to make an earlier release of CCW.
            if (!PPICDConstants.IsValidUPModuleForSlot(slot, venderID, physicalID, revision))
            {
                // when this method was called from the configuration page at load view controls , slot would be an index.
                // Any method with the 'UPSlot' in name like, IsValidUPModuleForSlot, refers to UPM slot in UI view of 
                // the configuration tree,
                // Which means, it is an index (zero based) + 1, that is the reason to display a message as below always using 
                // an addition 1 to its slot.
                errMsg = string.Format(DataAndMetadataRes.SuperTDBSlotNotSupportMessage, slot + 1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches only IOModule elements, matching vendor, product type and product code.
        /// Revision is compared only when more than one element shares those three values. Returns
        /// the first match in document order, or null.
        /// </summary>
        public XElement GetIOUPElement(ushort vendorID, ushort productType, ushort productCode, ushort seriesRev)
        {
            var elements = TdbPluginElements.Where(el => el.Name.LocalName == MetaDataXMLConstants.IOModule);

            XElement UPelement = elements.FirstOrDefault(el => (el.AttributeEquals(MetaDataXMLConstants.VendorID, (int) vendorID) &&
                                                                el.AttributeEquals(MetaDataXMLConstants.ProductType, (int) productType) &&
                                                                el.AttributeEquals(MetaDataXMLConstants.ProductCode, (int) productCode) &&
                                                                this.MatchModuleRev(vendorID, productType, productCode, seriesRev, el)));

            return UPelement;
        }


        private bool IsSameRevision(ushort revision1, ushort revision2)
        {
            return revision1 == revision2;
        }
        /// <summary>
        /// Builds a module object by reflection: the class comes from the physical ID alone, and
        /// InitializeFromTDB fills it from the IDs and revision. Activator.CreateInstance needs a
        /// public parameterless constructor on that class. The result is null when no class is
        /// known for the ID, or when the created object does not implement IUPModule.
        /// </summary>
        public IUPModule GetUPModule(ushort venderID, ushort physicalID, ushort revision)
        {
            IUPModule upModule = null;
            Type type = UPModuleExtensions.GetUPModuleType(physicalID);
            if (type != null)
            {
                object obj = Activator.CreateInstance(type);
                UPModuleExtensions.InitializeFromTDB(venderID, physicalID, revision, obj);
                upModule = obj as IUPModule;
            }
            return upModule;
        }

        /// <summary>
        /// Resolves the catalog name to a physical ID first. When no element matches,
        /// GetUPPhysicalID yields zero and the lookup continues with ID zero.
        /// </summary>
        public IUPModule GetUPModule(ushort venderID, string catalogName, ushort revision)
        {
            var physicalID = this.GetUPPhysicalID(venderID, catalogName, revision);
            return this.GetUPModule(venderID, physicalID, revision);
        }

        /// <summary>
        /// Matches the catalog string against the ModuleName attribute. A null or empty catalogID
        /// returns null without searching.
        /// </summary>
        public XElement GetUPElement(ushort venderID, string catalogID, ushort revision)
        {
            XElement upElement = null;
            if (!string.IsNullOrEmpty(catalogID))
            {
                upElement = this.TdbPluginElements.FirstOrDefault(el => (el.AttributeEquals(MetaDataXMLConstants.VendorID, (int) venderID) &&
                                                        el.AttributeEquals(MetaDataXMLConstants.ModuleName, catalogID) &&
                                                        this.MatchModuleRev(venderID, catalogID, revision, el)));
            }
            return upElement;
        }

        /// <summary>
        /// True when GetUPElement finds an element. The firmware minimum is not checked here,
        /// unlike IsValidUPModule.
        /// </summary>
        public bool IsSupportedUPM(ushort venderID, string catalogID, ushort revision)
        {
            return this.GetUPElement(venderID, catalogID, revision) !=null;
        }

        public bool IsSupportedUPM(ushort venderID, ushort physicalID, ushort revision)
        {
            return this.GetUPElement(venderID, physicalID, revision) != null;
        }
       
        /// <summary>
        /// Only physical IDs that IsUPModule accepts are searched; any other ID returns null.
        /// Vendor and module ID attributes default to zero when absent, so a request for vendor 0
        /// can match elements that lack that attribute.
        /// </summary>
        public XElement GetUPElement(ushort venderID, ushort physicalID,ushort revsion)
        {
            XElement upElement = null;
            if (PPICDConstants.IsUPModule(physicalID))
            {
                upElement = this.TdbPluginElements.FirstOrDefault(el =>
                     (el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0") == venderID &&
                                                        el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0") == physicalID
                                                        && this.MatchModuleRev(venderID, physicalID, revsion, el)));
            }
            return upElement;
        }
        
        /// <summary>
        /// Rule shared by the three overloads: when the key identifies a single element (or none),
        /// any requested revision matches. Only when several elements share the key must the
        /// element's ModuleRev equal the request. Example: with one element for vendor 1, module 5
        /// at revision 2, a request for revision 7 still matches. Add a second element at revision
        /// 3, and that request matches neither.
        /// </summary>
        private bool MatchModuleRev(ushort venderID, ushort productType, ushort productCode, ushort revsion, XElement el)
        {
            return !this.IsSupportMultipleRev(venderID, productType, productCode) ||
                    this.IsSameRevision((ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"), revsion);

        }

        private bool MatchModuleRev(ushort venderID, ushort physicalID, ushort revsion, XElement el)
        {
            return !this.IsSupportMultipleRev(venderID, physicalID) ||
                   this.IsSameRevision((ushort) el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"), revsion);

        }

        /// <summary>
        /// Counts candidates through GetUPElements(venderID, catalogID), which reads the CatalogID
        /// attribute, whereas GetUPElement(string) selects on ModuleName. Each attribute decides
        /// its own part of the match.
        /// </summary>
        private bool MatchModuleRev(ushort venderID, string catalogName, ushort revsion, XElement el)
        {
            return !this.IsSupportMultipleRev(venderID,catalogName) ||
                   this.IsSameRevision((ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0"), revsion);

        }
        /// <summary>
        /// True when more than one element shares the vendor and module IDs. Count() enumerates the
        /// whole filtered query on every call.
        /// </summary>
        public bool IsSupportMultipleRev(ushort venderID, ushort physicalID)
        {
            IEnumerable<XElement> elements = this.GetUPElements(venderID, physicalID);
            if (elements == null)
            {
                return false;
            }
            return elements.Count() > 1;
        }

        public bool IsSupportMultipleRev(ushort venderID, string catalogID)
        {
            IEnumerable<XElement> elements = this.GetUPElements(venderID, catalogID);
            if (elements == null)
            {
                return false;
            }
            return elements.Count() > 1;
        }

        public bool IsSupportMultipleRev(ushort venderID, ushort productType, ushort productCode)
        {
            IEnumerable<XElement> elements = this.GetUPElements(venderID, productType, productCode);
            if (elements == null)
            {
                return false;
            }
            return elements.Count() > 1;
        }
        
        /// <summary>
        /// True when any plug-in element carries this vendor and module ID pair, whatever its
        /// revision or firmware minimum.
        /// </summary>
        public bool IsUPCatalogIDKnown(ushort venderID, ushort physicalID)
        {
            return this.GetUPElements(venderID, physicalID).Count() > 0;
        }

        /// <summary>
        /// Deferred query: the filter runs each time the result is enumerated, so a caller that
        /// enumerates it twice walks the document twice.
        /// </summary>
        public IEnumerable<XElement> GetUPElements(ushort venderID, ushort physicalID)
        {
            return TdbPluginElements.Where(el => (el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0") == venderID &&
                                                  el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0") == physicalID));
        }

        /// <summary>
        /// Takes the ModuleName of the first element in document order for the pair, so when
        /// several revisions exist the first one wins. Unknown pairs, and elements without
        /// ModuleName, give the localized unknown-value text.
        /// </summary>
        public string GetUPCatalogID(ushort venderID, ushort physicalID)
        {
            IEnumerable<XElement> elements = this.GetUPElements(venderID, physicalID);
            if (elements.Count() > 0)
            {
                return elements.First().AttributeOrDefault(MetaDataXMLConstants.ModuleName,
                                                    PresentationAndUIRes.PresentationAndUIUnknownValue);
            }
            return PresentationAndUIRes.PresentationAndUIUnknownValue;
        }
        /// <summary>
        /// Select maps non-matching elements to null and the Where drops them, which gives the same
        /// sequence as a single Where filter on vendor and CatalogID.
        /// </summary>
        public IEnumerable<XElement> GetUPElements(ushort venderID, string catalogID)
        {
            return TdbPluginElements.Select<XElement, XElement>(delegate(XElement el)
            {
                if (((el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0") == venderID) &&
                     (el.AttributeOrDefault(MetaDataXMLConstants.CatalogID, string.Empty) ==
                      catalogID)))
                {
                    return el;
                }
                return null;
            }).Where(el => el != null);
        }

        /// <summary>
        /// Same select-then-drop-null pattern, keyed on vendor, product type and product code.
        /// IsSupportMultipleRev with three IDs counts this sequence.
        /// </summary>
        public IEnumerable<XElement> GetUPElements(ushort venderID, ushort productType, ushort productCode)
        {
            return TdbPluginElements.Select<XElement, XElement>(delegate(XElement el)
            {
                if (((el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0") == venderID) &&
                     el.GetAttributeValue(MetaDataXMLConstants.ProductType,"") == productType &&
                      el.GetAttributeValue(MetaDataXMLConstants.ProductCode, "") == productCode))
                {
                    return el;
                }
                return null;
            }).Where(el => el != null);
        }

        /// <summary>
        /// Reads MaxUnitNumber from the element. It falls back to MaxUPModuleInstance (65535) both
        /// when the attribute is absent and when the module is unknown.
        /// </summary>
        public int GetMaxUnitNumber(ushort venderID, ushort physicalID, ushort revision)
        {
            XElement element = this.GetUPElement(venderID, physicalID, revision);
            if (element != null)
            {
                return element.GetAttributeValue("MaxUnitNumber", MaxUPModuleInstance.ToString());
            }
            return MaxUPModuleInstance;
        }

        /// <summary>
        /// Zero means no element matched the vendor, catalog name and revision.
        /// </summary>
        private ushort GetUPPhysicalID(ushort venderID, string catalogName, ushort revision)
        {
            ushort physicalID = 0;
            XElement upElement = this.GetUPElement(venderID, catalogName, revision);
            if (upElement != null)
            {
                physicalID = (ushort) upElement.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0");
            }
            return physicalID;
        }
        /// <summary>
        /// ModuleRev packs the major revision in the high byte and the minor in the low byte.
        /// Example: 0x0203 gives major 2, minor 3. Returns null when no module object can be built
        /// for the catalog name.
        /// </summary>
        public CIPProductID GetUPProductID(ushort venderID, string catalogName, ushort revision)
        {
            IUPModule module = this.GetUPModule(venderID, catalogName, revision);
            if (module == null)
            {
                return null;
            }
            return new CIPProductID((ushort) module.VendorID, (ushort) module.ProductType, (ushort) module.ProductCode,
                new MajorMinorRevision((ushort) ((module.ModuleRev >> 8) & 0xff), (ushort) (module.ModuleRev & 0xff)),
                module.Name);
        }

        #endregion
        /// <summary>
        /// Catalog substrings used by the family checks; a catalog ID matches when it contains the
        /// code anywhere in its text.
        /// </summary>
        public const string Micro800CatalogID = "LC00";
        public const string Micro810CatalogID = "LC10";
        public const string Micro820CatalogID = "LC20";
        public const string Micro830CatalogID = "LC30";
        public const string Micro850CatalogID = "LC50";
        public const string Micro870CatalogID = "LC70";
        /// <summary>
        /// Product code that IsEmbeddedAnalogSupported excludes.
        /// </summary>
        private const int Micro810R12AwaProdCode = 112;
        /// <summary>
        /// Fallback for GetMaxUnitNumber when the element or its MaxUnitNumber attribute is
        /// missing.
        /// </summary>
        private const int MaxUPModuleInstance = 65535;
        /// <summary>
        /// Compared ordinally, case included, against the Model attribute in
        /// IsLargeModelController.
        /// </summary>
        private const string LargeModelControllerType = "Large";
        /// <summary>
        /// ByteOrder attribute values, compared ignoring case by IsBigEndianController.
        /// </summary>
        private const string BigEndianControllerByteOrder = "HL";
        private const string LittleEndianControllerByteOrder = "LH";
        /// <summary>
        /// Each motion cache is a pair: the flag tells "not looked up yet" apart from a lookup that
        /// returned null. Initialize(null) clears both pairs.
        /// </summary>
        private MotionTDB mMotionTdb = null;
        private bool mMotionTdbInitialized = false;
        private FBMotionTDB mFBMotionTdb = null;
        private bool mFBMotionTdbInitialized = false;
        /// <summary>
        /// Per-instance list of every Motion config whose Target is not FBMotion. It is built once
        /// and not cleared by Initialize.
        /// </summary>
        private List<MotionTDB> mMotionTdbConfigs = null;

        #region Fields for metadata

        /// <summary>
        /// Cache for Plugins, filled on first read.
        /// </summary>
        private IList<string> plugins;
        /// <summary>
        /// Static caches shared by all callers and filled lazily on first access. TdbPluginElements
        /// is the only one filled under a lock.
        /// </summary>
        private static XElement superTdbElement;
        private static IEnumerable<XElement> pluginElements = null;
        private static List<CIPProductID> controllerProductIDs = null;
        private static ControllerTDBEntryList controllerTdbEntries;
        private static SELDALOR.Logger.CCWLogger logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected internal static SELDALOR.Logger.CCWLogger Logger
        {
            // Inside this getter, GetCurrentMethod returns the getter itself, so DeclaringType is
            // this class and the logger is named after it.
            get { return logger ?? (logger = SELDALOR.Logger.CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        /// <summary>
        /// Get Controller TDB Entry
        /// </summary>
        private ControllerTDBEntry ControllerTdbEntry
        {
            // Returns null when no controller is selected, which makes GetTdbValue fall back to
            // defaults. The entry list indexer is used here without the ContainsKey check that
            // ProductID makes.
            get
            {
                ControllerTDBEntry entry = null;
                if (this.UniqueKey != null)
                {
                    entry = SuperTDB.ControllerTDBEntries[this.UniqueKey];
                }
                return entry;
            }
        }

        private string HscPlugInSupportValue
        {
            get
            {
                // Raw HSC plug-in support text, empty when the attribute is absent or no
                // controller is selected. HSCSupportedModeParser parses it again on each HSC
                // property read.
                return this.GetTdbValue<string>(MetaDataXMLConstants.HSCPlugInSupport, string.Empty);
            }
        }

        #endregion //Fields for metadata


        /// <summary>
        /// Instance of the SuperTDB class.
        /// </summary>
        public static SuperTDB Instance
        {
            get; private set;
        }
        
        /// <summary>
        /// The runtime runs a static constructor once, before the type is first used, so Instance
        /// exists before any member is reached. It does not parse the metadata; that stays lazy.
        /// </summary>
        static SuperTDB()
        {
            Instance = new SuperTDB();
        }
        /// <summary>
        /// Private, so the object created by the static constructor is the one the shown code uses.
        /// </summary>
        private SuperTDB()
        {
            this.VersionID = 16777216;
        }

        /// <summary>
        /// Gets or sets the catalog ID for the selected controller
        /// </summary>
        internal string CatalogID
        {
            get;
            set;
        }

        #region PluginMetaData
        /// <summary>
        /// List of all Controller Product IDs
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static IEnumerable<CIPProductID> ControllerProductIDs
        {
            get
            {
                // Built from the entry list on first read and kept; later reads return the same
                // list.
                if (controllerProductIDs == null)
                {
                    controllerProductIDs = ControllerTDBEntries.Select((ControllerTDBEntry entry) => entry.ProductID).ToList();
                }
                return controllerProductIDs;
            }
        }

        /// <summary>
        /// List of all Controller Unique Keys
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static IEnumerable<string> ControllerUniqueKeys
        {
            get
            {
                // Not cached: the projection is re-evaluated each time the result is enumerated.
                return SuperTDB.ControllerTDBEntries.Select((ControllerTDBEntry entry) => entry.UniqueKey);
            }
        }


        /// <summary>
        /// Gets the super tdb element.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static XElement SuperTDBElement
        {
            get
            {
                // Parses the embedded resource once, then MergeManager modifies the parsed tree in
                // place before it is cached, so every later reader sees the merged tree. If the
                // resource is not well-formed XML, XElement.Parse throws and the field stays null.
                if (superTdbElement == null)
                {
                    superTdbElement = XElement.Parse(Micro800DeviceDetailsMetadataRes.SuperTDB);
                    MergeManager.MergeSuperTdb(superTdbElement);
                }
                return superTdbElement;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static ControllerTDBEntryList ControllerTDBEntries
        {
            get
            {
                if (controllerTdbEntries == null)
                {
                    // XElement.Parse never returns null, so this check passes whenever the parse
                    // above succeeds.
                    if (SuperTDBElement != null)
                    {
                        // The list is created before the Controllers lookup, so a document without
                        // a Controllers element yields an empty cached list instead of null.
                        controllerTdbEntries = new ControllerTDBEntryList();
                        XElement targetListElem = SuperTDBElement.Element(MetaDataXMLConstants.Controllers);
                        if (targetListElem != null)
                        {
                            // Adds one ControllerTDBEntry per direct Controller child, in document
                            // order. The list is later indexed by unique key.
                            controllerTdbEntries.AddRange(
                                from elem in targetListElem.Elements(MetaDataXMLConstants.Controller)
                                select new ControllerTDBEntry(elem));
                        }
                    }
                }
                return controllerTdbEntries;
            }
        }

        /// <summary>
        /// Gets the plugin elements.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static IEnumerable<XElement> PluginElements
        {
            get
            {
                if (pluginElements == null)
                {
                    // Searches only the UPModules section, but at any depth, for elements named
                    // UPModule or IOModule. If that section is missing, the property returns null
                    // and looks again on every call.
                    XElement upModuleTop = SuperTDBElement.Element(MetaDataXMLConstants.UPModules);
                    if (upModuleTop != null)
                    {
                        // Stored as a deferred query, not a list, so each enumeration walks the
                        // descendants again.
                        pluginElements = from el in upModuleTop.Descendants()
                                         where el.Name == MetaDataXMLConstants.UPModule || el.Name == MetaDataXMLConstants.IOModule
                                         select el;
                    }
                }
                return pluginElements;
            }
        }

        /// <summary>
        /// Key into ControllerTDBEntries. Null means no controller is selected, and then every
        /// GetTdbValue read returns its default.
        /// </summary>
        public string UniqueKey { get; set; }

        /// <summary>
        /// Gets the version ID.
        /// </summary>
        public uint VersionID { get; private set; }


        /// <summary>
        /// Get Controller Product ID.
        /// </summary>
        public CIPProductID ProductID
        {
            get
            {
                CIPProductID productID = null;
                if (this.UniqueKey != null)
                {
                    // Checks the key first, so an unknown key gives null rather than reaching the
                    // indexer.
                    if (SuperTDB.ControllerTDBEntries.ContainsKey(this.UniqueKey))
                    {
                        productID = SuperTDB.ControllerTDBEntries[this.UniqueKey].ProductID;
                    }
                }
                return productID;
            }
        }

        /// <summary>
        /// This property and the numeric attribute properties after it read the selected
        /// controller's entry with a default of zero, so with no controller selected they report
        /// zero.
        /// </summary>
        public int BaseProdType
        {
            get{return this.GetTdbValue(MetaDataXMLConstants.BaseProdType, 0);}
        }

        public int ProdCode
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.ProdCode, 0); }
        }

        public int Series
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.Series, 0); }
        }

        public int TdbVersion
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.TDBVersion, 0); }
        }

        /// <summary>
        /// Get the FWOS Revision
        /// </summary>
        public MajorMinorRevision FWOSRevision
        {
            // Parsed again from the FWOSVersion attribute on every read; with no controller
            // selected, the text "0.1" is parsed. Many feature checks below compare MajorRev from
            // this property.
            get { return new MajorMinorRevision(this.GetTdbValue(MetaDataXMLConstants.FWOSVersion, "0.1")); }
        }

        public int NumEmIn
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumEmIn, 0); }
        }

        public int NumEmOut
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumEmOut, 0); }
        }

        public int NumFilGp
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumFilGp, 0); }
        }

        public int NumLatGp
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumLatGp, 0); }
        }

        public int NumPTO
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumPTO, 0); }
        }

        public int NumHSC
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumHSC, 0); }
        }

        public int NumEII
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumEII, 0); }
        }

        public int NumEIICfg
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumEIICfg, 0); }
        }

        public int NumSTI
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumSTI, 0); }
        }

        public int NumEmSer
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumEmSer, 0); }
        }

        public int NumEmEth
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumEmEth, 0); }
        }

        public int NumUPM
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumUPM, 0); }
        }

        public int NumNEO
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.NumNEO, 0); }
        }

        public int TotalInt
        {
            get
            {
                return this.GetTdbValue(MetaDataXMLConstants.TotalInt, 0);
            }
        }

        public int MaxUserMemory
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.MaxUsrMem, 0); }
        }

        public int MaxUserDataMemory
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.MaxUserDataMem, 0); }
        }

        /// <summary>
        /// The default 0U makes GetTdbValue infer uint for this read.
        /// </summary>
        public uint MaxRetentiveMemoryByte
        {

            get { return this.GetTdbValue(MetaDataXMLConstants.MaxRtMem, 0U); }

        }

        /// <summary>
        /// Checks run in order. LC20 catalogs below R11 still read the TDB, but with 400 as the
        /// default. LC10 catalogs below R8 return 400 without reading it. Everything else reads the
        /// TDB with a default of zero.
        /// </summary>
        public uint MaxRetentiveMemoryBlock
        {
            get
            {
                if (this.FWOSRevision.MajorRev < PPICDConstants.R11_MAJORVERSION && this.IsMicro820)
                    return this.GetTdbValue<uint>(MetaDataXMLConstants.MaxRtMemBlk, 400U); // Min. Max Value for microcontroller
                if (this.FWOSRevision.MajorRev < PPICDConstants.R8_MAJORVERSION && this.IsMicro810)
                    return 400U;
                return this.GetTdbValue(MetaDataXMLConstants.MaxRtMemBlk, 0U);
            }
        }

        public int MaxEmbeddedFileSize
        {
            get
            {
                return this.GetTdbValue<int>(MetaDataXMLConstants.MaxEmbeddedFileSize, 0);
            }
        }

        public int MaxLCDVariable
        {
            get { return this.GetTdbValue(MetaDataXMLConstants.MaxLCDVar, 0); }
        }

        /// <summary>
        /// Raw ByteOrder text. It is empty when the attribute is absent, which
        /// IsBigEndianController treats as big-endian.
        /// </summary>
        public string ByteOrderValue
        {
            get { return this.GetTdbValue<string>(MetaDataXMLConstants.ByteOrder, string.Empty); }
        }
        #endregion

        /// <summary>
        /// Indicates whether or not the supplied controller type ID is a supported controller type.
        /// </summary>
        public bool IsSupportedControllerType(CIPProductID id)
        {
            // Compares vendor, device type and product code only; revision and name play no part
            // in the match.
            return ControllerProductIDs.FirstOrDefault(item => item.VendorID == id.VendorID &&
                                                               item.DeviceType == id.DeviceType &&
                                                               item.ProductCode == id.ProductCode) != null;
        }

        /// <summary>
        /// Indicates whether or not the selected controller is a Micro810.
        /// </summary>
        public bool IsMicro810
        {
            // Every family property tests CatalogID, which Initialize sets, by substring, so a
            // null CatalogID makes each of them false.
            get { return IsMicro810Controller(CatalogID); }
        }

        /// <summary>
        /// Indicates whether or not the selected controller is a Micro820.
        /// </summary>
        public bool IsMicro820
        {
            get { return CatalogID != null && CatalogID.Contains(Micro820CatalogID); }
        }

        /// <summary>
        /// Indicates whether or not the selected controller is a Micro830.
        /// </summary>
        public bool IsMicro830
        {
            get { return IsMicro830Controller(CatalogID); }
        }

        /// <summary>
        /// Indicates whether or not the selected controller is a Micro850.
        /// </summary>
        public bool IsMicro850
        {
            get { return IsMicro850Controller(CatalogID);}
        }

        /// <summary>
        /// Indicates whether or not the selected controller is a Micro870.
        /// </summary>
        public bool IsMicro870
        {
            get { return IsMicro870Controller(CatalogID); }
        }

        /// <summary>
        /// Indicates whether the current controller is simulator or not
        /// </summary>
        public bool IsSimulator
        {
            get
            {
                // The default "no" applies when the attribute is absent or no controller is
                // selected.
                return IsAttributeYes(this.GetTdbValue<string>(MetaDataXMLConstants.IsSim, "no"));
            }
        }


        public bool IsEmbeddedRTCSupported
        {
            // The same LC20 substring test as IsMicro820.
            get { return ControllerSupportsEmbeddedRTC(this.CatalogID); }
        }

        public bool IsRemoteLCDSupported
        {
            get
            {
                // Remote LCD is a Micro820 only feature
                return Instance.IsMicro820;
            }
        }

        /// <summary>
        /// Indicates whether communication access is supported or not
        /// It is not supported for Micro810 and below release 8.0
        /// </summary>
        public bool IsCommunicationAccessSupported
        {
            // Example: firmware major 7 gives false for every family; major 8 or later gives true
            // unless the catalog contains LC10. Instance is the same object as this in the shown
            // code.
            get { return !this.IsMicro810 && !(Instance.FWOSRevision.MajorRev < 8); }
        }

        /// <summary>
        /// Indicates whether SD Card is supported or not
        /// </summary>
        public bool IsSDCardSupported
        {
            get
            {
                // The attribute defaults to yes, so when it is absent the decision is left to the
                // family and firmware checks.
                if (!IsAttributeYes(this.GetTdbValue<string>(MetaDataXMLConstants.IsSDCard, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                // LC20 qualifies at any firmware. Other families defer to IsSdCardPlugInSupported,
                // which needs LC30, LC50 or LC70 at R12_MAJORVERSION or later.
                if (Instance.IsMicro820)
                {
                    return true;
                }

                return this.IsSdCardPlugInSupported;
            }
        }

        /// <summary>
        /// Indicates whether skip counter is supported or not
        /// </summary>
        public bool IsSkipCounterSupported
        {
            // True only for LC70 catalogs at R12_MAJORVERSION or later, the same result as the
            // static ControllerSupportsSkipCounter for the same inputs.
            get { return Instance.IsMicro870 && !(this.FWOSRevision.MajorRev < PPICDConstants.R12_MAJORVERSION); }
        }
        
        /// <summary>
        /// Indicates whether datalog is supported or not
        /// </summary>
        public bool IsDatalogSupported
        {
            get
            {
                // Same three-step rule as IsSDCardSupported, keyed on the IsDatalogSupported
                // attribute.
                if (!IsAttributeYes(this.GetTdbValue<string>(MetaDataXMLConstants.IsDatalogSupported, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                if (Instance.IsMicro820)
                {
                    return true;
                }

                return this.IsSdCardPlugInSupported;
            }
        }
        
        /// <summary>
        /// Indicates whether Data protection config is supported or not
        /// </summary>
        public bool IsDataProtectionSupported
        {
            // Thresholds differ by family: LC30 and LC50 from R7 inclusive, LC20 from R10
            // inclusive, LC70 only above R10 (strictly greater). Any other family, or an attribute
            // value other than yes, gives false. The family branches are tested in this order, so
            // a catalog that contains several codes takes the first matching branch.
            get
            {
                if (!IsAttributeYes(this.GetTdbValue<string>(MetaDataXMLConstants.IsDataProtection, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                if (Instance.IsMicro830 || Instance.IsMicro850)
                {
                    // Supported for release r7 or >
                    if (this.FWOSRevision.MajorRev >= PPICDConstants.R7_MAJORVERSION)
                    {
                        return true;
                    }
                }
                else if (Instance.IsMicro870)
                {
                    if (this.FWOSRevision.MajorRev > PPICDConstants.R10_MAJORVERSION)
                    {
                        return true;
                    }
                }
                else if(Instance.IsMicro820)
                {
                     // Supported for release r10 or >
                     if (this.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
                    {
                         return true;
                     }                   
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates whether Modbus Mapping is supported or not
        /// </summary>
        /// <returns></returns>
        public bool IsModbusMappingSupported
        {
            get {
                if (!IsAttributeYes(this.GetTdbValue<string>(MetaDataXMLConstants.IsModbusMapping, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                // After the attribute check, every family code except LC10 qualifies; a catalog
                // containing none of the codes gives false.
                return (Instance.IsMicro820 || Instance.IsMicro830 || Instance.IsMicro850 ||
                        Instance.IsMicro870);
            }
        }
        /// <summary>
        /// Indicates whether Recipe is supported or not
        /// </summary>
        public bool IsRecipeSupported
        {
            get {
                // Same rule as IsSDCardSupported and IsDatalogSupported, keyed on the
                // IsRecipeSupported attribute.
                if (!IsAttributeYes(this.GetTdbValue(MetaDataXMLConstants.IsRecipeSupported, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                if (Instance.IsMicro820)
                {
                    return true;
                }

                return this.IsSdCardPlugInSupported;
            }
        }
        /// <summary>
        /// Indicates whether SD card plugin is supported or not
        /// </summary>
        public bool IsSdCardPlugInSupported
        {
            get {
                // Family and firmware gate shared by the SD card, datalog and recipe properties.
                // LC20 is absent here because those callers accept it before reaching this gate.
                return (Instance.IsMicro830 || Instance.IsMicro850 || Instance.IsMicro870) &&
                    !(this.FWOSRevision.MajorRev < PPICDConstants.R12_MAJORVERSION);
            }
        }

        /// <summary>
        /// Indicates whether the controller supports password sha256 based or not
        /// </summary>
        public bool IsControllerPasswordSha256Supported
        {
            // The threshold is the literal 10 rather than a named release constant.
            get { return Instance.FWOSRevision.MajorRev >= 10; }
        }

        /// <summary>
        /// Indicates whether Ethernet is supported or not
        /// </summary>
        /// <returns></returns>
        public bool IsEthernetSupported
        {
            // Decided by family alone; no TDB attribute is read.
            get { return this.IsMicro820 || this.IsMicro850 || this.IsMicro870; }
        }

        /// <summary>
        /// Indicates whether USB module is supported or not
        /// </summary>
        public bool IsUSBSupported
        {
            get {
                // The attribute defaults to yes; after it, only LC30, LC50 or LC70 catalogs
                // qualify.
                if (!IsAttributeYes(this.GetTdbValue<string>(MetaDataXMLConstants.IsUsbSupported, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                return (this.IsMicro830 || IsMicro850 || IsMicro870);
            }
        }

        /// <summary>
        /// Reads the static field, not ControllerTDBEntries, so it returns false until another
        /// member has loaded the entries. The catalog is matched as a whole string ignoring case,
        /// unlike the substring family tests, and Model must equal Large exactly.
        /// </summary>
        public bool IsLargeModelController(string catalogId)
        {
            if (SuperTDB.controllerTdbEntries == null)
            {
                return false;
            }
            else
            {
                return SuperTDB.controllerTdbEntries.FirstOrDefault((ControllerTDBEntry x) => x != null && x.Attributes != null && x.Attributes[MetaDataXMLConstants.Model] != null && x.CatalogID.Equals(catalogId, StringComparison.OrdinalIgnoreCase) && x.Attributes[MetaDataXMLConstants.Model].Equals(LargeModelControllerType, StringComparison.Ordinal)) != null;
            }
        }

        /// <summary>
        /// Gets the list of File Paths for Project Templates from the SuperTDB.
        /// </summary>
        [TypeConverter(typeof (ExpandableObjectConverter))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public List<string> ProjectTemplateStrings
        {
            get
            {
                // One template name per controller entry, read through each entry's Attributes
                // indexer.
                return ControllerTDBEntries.Select((ControllerTDBEntry entry) => entry.Attributes[MetaDataXMLConstants.TemplateFile]).ToList();
            }
        }

        /// <summary>
        /// Gets the list of Unique Keys from the SuperTDB.
        /// </summary>
        [TypeConverter(typeof (ExpandableObjectConverter))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public List<string> UniqueKeyStrings
        {
            get
            {
                // Returns a new list, so changes to it do not affect the entries.
                return ControllerTDBEntries.Select((ControllerTDBEntry entry) => entry.UniqueKey).ToList();
            }
        }

        /// <summary>
        /// Gets the list of Plugins from the SuperTDB.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IList<string> Plugins
        {
            get
            {
                // Collects the non-empty name attributes of all plug-in elements once and keeps
                // the list on this instance.
                return this.plugins ??
                       (this.plugins =
                            (from attr in PluginElements.Attributes("name")
                             where !string.IsNullOrEmpty(attr.Value)
                             select attr.Value)
                                .ToList());
            }
        }

        public bool IsEmbeddedAnalogSupported
        {
            get
            {
                // Only LC10 and LC20 catalogs qualify, and then with any product code except
                // Micro810R12AwaProdCode. Other families return false before ProdCode is read.
                if (!(this.IsMicro810 || this.IsMicro820))
                {
                    return false;
                }
                return (this.ProdCode != SuperTDB.Micro810R12AwaProdCode);
            }
        }

        public bool IsControllerConfigCrcSupported
        {
            get
            {
                // Example: an LC50 catalog at major 8 gives false and at major 9 true, taking R9
                // as 9; an LC70 catalog gives true at any revision.
                return ((IsMicro820 || IsMicro830 || IsMicro850) && FWOSRevision.MajorRev >= PPICDConstants.R9_MAJORVERSION) ||
                        IsMicro870;
            }
        }

        public bool IsEthernetInactivitySupported
        {
            get
            {
                return this.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION;
            }
        }

        public bool IsModbusTcpServerToggleSupported
        {
            // Needs R12_MAJORVERSION or later and excludes LC30 catalogs.
            get { return this.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION && !(this.IsMicro830); }
        }

        public bool IsHardFaultOccureSupported
        {
            get { return this.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION; }
        }

        public bool IsEnipTcpServerSupported
        {
            get { return this.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION; }
        }

        public bool IsMotionSupported
        {
            // Reading Motion triggers its lazy lookup.
            get { return this.Motion != null; }
        }

        /// <summary>
        /// Gets the motion, return null if current target doesn't support Motion.
        /// </summary>
        public MotionTDB Motion
        {
            get
            {
                // For these two families the cache is forced to null on every read, whatever the
                // flag says.
                if (Instance.IsMicro810 || Instance.IsMicro820)
                {
                    // 820 will get motion info from SuperTDB
                    this.mMotionTdb = null;
                    this.mMotionTdbInitialized = true;
                }
                else if (!this.mMotionTdbInitialized)
                {
                    // The flag is set only when ProductID, its name and the configs all exist; if
                    // any is missing, the lookup is retried on the next read.
                    if (ProductID != null && ProductID.Name != null && MotionTdbConfigs != null)
                    {
                        foreach (MotionTDB config in MotionTdbConfigs)
                        {
                            // RevisionException is split on commas and each piece is parsed as
                            // ushort; ushort.Parse throws on a piece that is empty or not a
                            // number. The query is deferred, so the parsing happens inside
                            // Contains.
                            var uintExceptions =
                                from n in config.RevisionException.Split(',')
                                select ushort.Parse(n);
                            // Exclude revisions listed as exceptions for the target.
                            if (config.Target == ProductID.Name &&
                                !uintExceptions.Contains(ProductID.Revision.MajorRev))
                            {
                                // Example: with RevisionException "3,5" and a selected target at
                                // major 5, the config is skipped and the loop moves on; at major 4
                                // it is taken. The first config that matches wins.
                                this.mMotionTdb = config;
                                break;
                            }
                        }
                        this.mMotionTdbInitialized = true;
                    }
                }
                return this.mMotionTdb;
            }
        }

        /// <summary>
        /// Gets the Basic/Feedback Motion, return null if current target doesn't support Basic/Feedback Motion.
        /// NOTE: This property will be used only for Controllers below Release 8. This property should not be used
        /// where logic is released 8 and above.
        /// </summary>
        public FBMotionTDB FBMotion
        {
            // Looked up once per instance even when nothing is found, because the flag is set
            // after the search either way. Only Initialize(null) resets it.
            get
            {
                if (!this.mFBMotionTdbInitialized)
                {
                    if (SuperTDBElement != null)
                    {
                        // Searches the whole merged document, not just the plug-in section, for
                        // the first Motion element whose Target is FBMotion.
                        var motionPluginElem =
                            SuperTDBElement.Descendants().FirstOrDefault(
                                elem => elem.Name == "Motion" && elem.Attribute("Target").Value.ToString() == "FBMotion");
                        if (motionPluginElem != null)
                        {
                            // The matching element itself is deserialized into the FBMotion
                            // settings.
                            this.mFBMotionTdb =
                                ObjectXMLSerializer<FBMotionTDB>.LoadFromXElement(motionPluginElem);
                        }
                    }
                    this.mFBMotionTdbInitialized = true;
                }
                return this.mFBMotionTdb;
            }
        }

        /// <summary>
        /// Gets the list of axis motion configs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<MotionTDB> MotionTdbConfigs
        {
            get
            {
                // Built once per instance. A document without matching Motion elements yields an
                // empty list, and that empty list is cached too.
                if (this.mMotionTdbConfigs == null && SuperTDBElement != null)
                {
                    IEnumerable<XElement> motionPluginElems =
                        SuperTDBElement.Descendants()
                                       .Where(
                                           elem =>
                                           elem.Name == "Motion" && elem.Attribute("Target") != null &&
                                           elem.Attribute("Target").Value.ToString() != "FBMotion");

                    this.mMotionTdbConfigs = new List<MotionTDB>();
                    foreach (XElement motionTdbElement in motionPluginElems)
                    {
                        MotionTDB motionTdb = ObjectXMLSerializer<MotionTDB>.LoadFromXElement(motionTdbElement);
                        this.mMotionTdbConfigs.Add(motionTdb);
                    }
                }
                return this.mMotionTdbConfigs;
            }
        }

        public bool IsCCWRevisionSupportedHSC
        {
            // Literal threshold 8, also used by IsHSCConfigPageSupported for LC20 catalogs.
            get { return this.FWOSRevision.MajorRev >= 8; }
        }

        public bool IsFeedbackMotionSupported
        {
            get
            {
                // A new parser is built from the raw HSC support text on each read, so no parsed
                // state is kept between reads.
                HSCSupportedModeParser parser = new HSCSupportedModeParser(HscPlugInSupportValue);
                return parser.IsFeedbackModeSupported();   
            }
        }

        public eControllerSupportHSCMode CurrentControllerSupportHSCMode
        {
            get
            {
                HSCSupportedModeParser parser = new HSCSupportedModeParser(HscPlugInSupportValue);
                return parser.GetCurrentControllerSupportHSCMode();
            }
        }

        public bool IsHSCConfigPageSupported
        {
            get 
            { 
                // On Micro820, HSC Page can be hidden even FBMotion is supported.
                if ( (IsMicro820 && IsCCWRevisionSupportedHSC) )
                {
                    // Example: an LC20 catalog at major 8 or later always shows the page; below 8,
                    // or for other families, the answer comes from the feedback-mode check.
                    return true;
                }

                // Otherwise, check the TDB for motion controller type.
                return IsFeedbackMotionSupported;
            }
        }

        public bool IsHscInstructionModeSupported
        {
            get
            {
                if (!IsAttributeYes(this.GetTdbValue(MetaDataXMLConstants.IsHscInstructionMode, MetaDataXMLConstants.AttributeYesValue)))
                {
                    return false;
                }

                // The attribute defaults to yes; after it, firmware major 11 or later is needed,
                // with no family check.
                return (this.FWOSRevision.MajorRev >= 11);
            }
        }

        public bool IsAxisMonitorSupported
        {
            // True for either CIP motion or feedback-mode HSC.
            get { return  this.IsMotionSupported || this.IsFeedbackMotionSupported; }
        }


        public bool IsRetentiveDataMemorySupported
        {
            get { return Instance.IsMicro820 || Instance.IsMicro870; }
        }

        public bool IsFreeRunningRtcOptionSupported
        {
            get
            {
                // False for LC10 and LC20 catalogs at any firmware, and for all other catalogs
                // below R12_MAJORVERSION.
                return !(Instance.IsMicro810 || Instance.IsMicro820 || Instance.FWOSRevision.MajorRev < PPICDConstants.R12_MAJORVERSION);
            }
        }

        /// <summary>
        /// Uses the product ID's revision rather than FWOSRevision. For a catalog without LC10 it
        /// dereferences ProductID, which is null unless UniqueKey is a known key, so a controller
        /// must be selected first.
        /// </summary>
        public bool IsDataValueUploadDownloadSupported()
        {
            return !this.IsMicro810 && !(this.ProductID.Revision.MajorRev < 7);
        }

        public bool IsSocketProgrammingSupported
        {
            get
            {
                if (!this.IsEthernetSupported)
                {
                    return false;
                }
                // Needs an Ethernet family (LC20, LC50, LC70) and firmware major 9 or later.
                return (this.FWOSRevision.MajorRev >= 9);
            }
        }

        public bool IsBigEndianController
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ByteOrderValue))
                {
                    // Before Fw7 there is no 'ByteOrder' property in the TDB, after Fw7 they are the only Big Endian devices.
                    return true;
                }
                else
                {
                    // Compared ignoring case under the current culture. Example: "hl" or "HL"
                    // gives true and "lh" gives false; any other non-blank text throws.
                    if (string.Equals(this.ByteOrderValue, BigEndianControllerByteOrder, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                    else if (string.Equals(this.ByteOrderValue, LittleEndianControllerByteOrder, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return false;
                    }
                    else
                    {
                        throw new Exception("The byte order isn't a correct value");
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether the controller can remove embedded project.
        /// </summary>
        public bool IsEmbeddedProjectRemovalSupported
        {
            // Same R12_MAJORVERSION gate as the hard fault and ENIP server checks.
            get { return Instance.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION; }
        }

        #region Private Helper methods

        /// <summary>
        /// Central read path for controller attributes: with no selected entry, the default is
        /// returned unchanged; otherwise the entry's GetAttrValue does the lookup. T is inferred
        /// from the default, so callers pass 0 for int, 0U for uint and string.Empty for string.
        /// </summary>
        private T GetTdbValue<T>(string attributeID, T defaultValue) where T : IConvertible
        {
            if (this.ControllerTdbEntry == null)
            {
                return defaultValue;
            }
            return this.ControllerTdbEntry.GetAttrValue(attributeID, defaultValue);
        }

        /// <summary>
        /// When an external feature strategy claims CIP objects for the selected key, its list
        /// replaces the whole default list and nothing below is added.
        /// </summary>
        private List<Guid> GetConfigurationObjects()
        {
            // Get the configuation objects based on the feature strategies that are currently supported.
            if(FeatureStrategy.FeatureStrategyManager.Instance.IsCipObjectSupportedByExternalInfo(Instance.UniqueKey))
            {
                return FeatureStrategy.FeatureStrategyManager.Instance.GetCipObjects(Instance.UniqueKey);
            }

            // When there is no feature strategy for cip object, we create default CIP objects
            List<Guid> guids = new List<Guid>();
            // Base objects added for every family. The returned list keeps the order of these Add
            // calls.
            guids.Add(SuperTDBConstants.GUID_Identify);
            guids.Add(SuperTDBConstants.GUID_WallClockTime);
            guids.Add(SuperTDBConstants.GUID_PHI);
            guids.Add(SuperTDBConstants.GUID_MemoryModule);
            guids.Add(SuperTDBConstants.GUID_UPConfig);
            guids.Add(SuperTDBConstants.GUID_TrimPot);
            // At R11_MAJORVERSION or later the enhanced fault log is added instead of the standard
            // one, so exactly one of the two is present.
            if (Instance.FWOSRevision.MajorRev >= PPICDConstants.R11_MAJORVERSION)
            {
                guids.Add(SuperTDBConstants.GUID_TechSupportFaultLogEnhanced);
            }
            else
            {
                guids.Add(SuperTDBConstants.GUID_TechSupportFaultLog);
            }

            guids.Add(SuperTDBConstants.GUID_StatusFile);
            guids.Add(SuperTDBConstants.GUID_IOConfig);
            guids.Add(SuperTDBConstants.GUID_IOAutoConfig);

            // RTCFile is added here for LC10 catalogs and in the block below for the other
            // families.
            if (Instance.IsMicro810)
            {
                guids.Add(SuperTDBConstants.GUID_RTCFile);
                guids.Add(SuperTDBConstants.GUID_LCDOBJ);
            }

            // Families other than LC10 add the communication objects, then further objects chosen
            // by family and feature flag.
            if (Instance.IsMicro820 ||
                Instance.IsMicro830 ||
                Instance.IsMicro850 ||
                Instance.IsMicro870)
            {
                guids.Add(SuperTDBConstants.GUID_SerialPort);
                guids.Add(SuperTDBConstants.GUID_ASCII);
                guids.Add(SuperTDBConstants.GUID_DF1);
                guids.Add(SuperTDBConstants.GUID_Modbus);
                guids.Add(SuperTDBConstants.GUID_MODBUSMAP);
                guids.Add(SuperTDBConstants.GUID_EDS);
                guids.Add(SuperTDBConstants.GUID_RTCFile);
                if (Instance.IsMicro830 || Instance.IsMicro850 || Instance.IsMicro870)
                {
                    guids.Add(SuperTDBConstants.GUID_USB);
                }
                // Applies the full data protection rule, including the TDB attribute and the
                // per-family revision thresholds.
                if (Instance.IsDataProtectionSupported)
                {
                    guids.Add(SuperTDBConstants.GUID_DataProtectionConfig);
                }
                if (Instance.IsMicro820 || Instance.IsMicro850 || Instance.IsMicro870)
                {
                    guids.Add(SuperTDBConstants.GUID_TCPIP);
                    guids.Add(SuperTDBConstants.GUID_EthernetLink);
                }

                if (Instance.IsMicro850 || Instance.IsMicro870)
                {
                    guids.Add(SuperTDBConstants.GUID_ExpansionIOConfig);
                    guids.Add(SuperTDBConstants.GUID_ExpansionIOAutoConfig);
                    guids.Add(SuperTDBConstants.GUID_ExpansionIOInputData);
                }

                if (Instance.IsMicro820)
                {
                    guids.Add(SuperTDBConstants.GUID_RemoteLCDConfig);
                    guids.Add(SuperTDBConstants.GUID_RemoteLCDBootConfig);
                }

                // These reuse the property rules, so the datalog and recipe objects appear for
                // LC20 at any firmware and for LC30, LC50 and LC70 at R12_MAJORVERSION or later,
                // provided the TDB attribute allows it.
                if (Instance.IsDatalogSupported)
                {

                    guids.Add(SuperTDBConstants.GUID_DatalogConfig);
                }
                if (Instance.IsRecipeSupported)
                {
                    guids.Add(SuperTDBConstants.GUID_RecipeConfig);
                }
            }

            // Reached for every family, but Motion is null for LC10 and LC20, so only the others
            // can add this object.
            if (this.IsMotionSupported)
            {
                guids.Add(SuperTDBConstants.GUID_CIPMotion);
            }

            // The HSC application object is added whenever the HSC page is supported; the feedback
            // motion object is added before it only when feedback mode is supported.
            if (this.IsHSCConfigPageSupported)
            {
                if (this.IsFeedbackMotionSupported)
                {
                    guids.Add(SuperTDBConstants.GUID_CIPFBMotion);
                }
                    guids.Add(SuperTDBConstants.GUID_MotionHSCApplicationCIP);
            }

            if (this.IsControllerConfigCrcSupported)
            {
                guids.Add(SuperTDBConstants.GUID_MiscellaneousConfig);
            }

            if (this.IsHscInstructionModeSupported)
            {
                guids.Add(SuperTDBConstants.GUID_HSCInstructionCIP);
            }

            // At R12_MAJORVERSION or later, both MiscellaneousConfig (through the CRC rule) and
            // MiscellaneousConfig2 can be in the list.
            if (this.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION)
            {
                guids.Add(SuperTDBConstants.GUID_MiscellaneousConfig2);
            }

	    return guids;
        }

        #endregion Private Helper Methods
          /// <summary>
        /// Determines if Controller is a Micro810
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        public static bool IsMicro810Controller(string catalogID)
        {
            // Substring test, so any catalog text containing LC10 counts and null gives false. The
            // sibling helpers below apply the same rule with their own codes.
            return catalogID != null && catalogID.Contains(Micro810CatalogID);
        }

        /// <summary>
        /// Determines if Controller is a Micro820
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        public static bool IsMicro820Controller(string catalogID)
        {
            return catalogID != null && catalogID.Contains(Micro820CatalogID);
        }

        /// <summary>
        /// Determines if Controller is a Micro830
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        public static bool IsMicro830Controller(string catalogID)
        {
            return catalogID != null && catalogID.Contains(Micro830CatalogID);
        }

        /// <summary>
        /// Determines if Controller is a Micro850
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        public static bool IsMicro850Controller(string catalogID)
        {
            return catalogID != null && catalogID.Contains(Micro850CatalogID);
        }

        /// <summary>
        /// Determines if Controller is a Micro870
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        public static bool IsMicro870Controller(string catalogID)
        {
            return catalogID != null && catalogID.Contains(Micro870CatalogID);
        }

        /// <summary>
        /// Indicates whether or not the Controller is a Simulator.
        /// </summary>
        public static bool IsSimulatorController(string uniqueId)
        {
            // Blank IDs and keys absent from the entries give false without reaching the indexer;
            // the attribute defaults to the no value.
            if (string.IsNullOrWhiteSpace(uniqueId))
            {
                return false;
            }

            if (!SuperTDB.ControllerTDBEntries.ContainsKey(uniqueId))
            {
                return false;
            }

            return IsAttributeYes(SuperTDB.ControllerTDBEntries[uniqueId].GetAttrValue<string>(MetaDataXMLConstants.IsSim,
                    MetaDataXMLConstants.AttributeNoValue));
        }

        /// <summary>
        /// Lowercases under the current culture, then compares ordinally, so a match is possible
        /// only if AttributeYesValue itself is lowercase. Null or blank text is false.
        /// </summary>
        public static bool IsAttributeYes(string attributeValue)
        {
            if (string.IsNullOrWhiteSpace(attributeValue))
            {
                return false;
            }

            return string.Equals(attributeValue.ToLower(), MetaDataXMLConstants.AttributeYesValue);
        }
        
        /// <summary>
        /// Indicates whether the Controller Supports Remote LCD.
        /// </summary>
        public static bool ControllerSupportsRemoteLCD(string catalogID)
        {
             return catalogID != null && catalogID.Contains(Micro820CatalogID);
        }

        /// <summary>
        /// Indicates whether the Controller Supports Embedded RTC.
        /// </summary>
        public static bool ControllerSupportsEmbeddedRTC(string catalogID)
        {
             // Same LC20 test as ControllerSupportsRemoteLCD, so the two rules give identical
             // results in the shown code.
             return catalogID != null && catalogID.Contains(Micro820CatalogID);
        }

        /// <summary>
        /// Indicates whether the Controller Supports SD Card
        /// </summary>
        public static bool ControllerSupportsSDCard(string catalogId, ushort majorRevision, string uniqueKey)
        {
            // Static counterpart of IsSDCardSupported for a controller that need not be selected.
            // The entry indexer is reached with uniqueKey without a ContainsKey check, so the key
            // must exist. After the attribute check, LC20 catalogs pass at any firmware, and every
            // other catalog without LC10 passes at R12_MAJORVERSION or later.
            if (string.IsNullOrWhiteSpace(catalogId))
            {
                return false;
            }

            if (!IsAttributeYes(SuperTDB.ControllerTDBEntries[uniqueKey].GetAttrValue<string>(MetaDataXMLConstants.IsSDCard, MetaDataXMLConstants.AttributeYesValue)))
            {
                return false;
            }
            if(catalogId.Contains(Micro820CatalogID))
            {
                return true;
            }
            return !catalogId.Contains(Micro810CatalogID) && majorRevision >= PPICDConstants.R12_MAJORVERSION;

        }

        /// <summary>
        /// Indicates whether the Controller Supports datalog
        /// </summary>
        public static bool ControllerSupportsDatalog(string catalogId, ushort majorRevision, string uniqueKey)
        {
            // Same rule as ControllerSupportsSDCard, keyed on the datalog attribute.
            if (string.IsNullOrWhiteSpace(catalogId))
            {
                return false;
            }
            if (!IsAttributeYes(SuperTDB.ControllerTDBEntries[uniqueKey].GetAttrValue<string>(MetaDataXMLConstants.IsDatalogSupported, MetaDataXMLConstants.AttributeYesValue)))
            {
                return false;
            }
            if (catalogId.Contains(Micro820CatalogID))
            {
                return true;
            }
            return !catalogId.Contains(Micro810CatalogID) && majorRevision >= PPICDConstants.R12_MAJORVERSION;
        }

        /// <summary>
        /// Indicates whether the Controller Supports Recipe
        /// </summary>
        public static bool ControllerSupportsRecipe(string catalogId, ushort majorRevision, string uniqueKey)
        {
            // Same rule as ControllerSupportsSDCard, keyed on the recipe attribute.
            if (string.IsNullOrWhiteSpace(catalogId))
            {
                return false;
            }

            if (!IsAttributeYes(SuperTDB.ControllerTDBEntries[uniqueKey].GetAttrValue<string>(MetaDataXMLConstants.IsRecipeSupported, MetaDataXMLConstants.AttributeYesValue)))
            {
                return false;
            }


            if(catalogId.Contains(Micro820CatalogID))
            {
                return true;
            }
            return !catalogId.Contains(Micro810CatalogID) && majorRevision >= PPICDConstants.R12_MAJORVERSION;
        }

        /// <summary>
        /// Indicates whether the Controller Supports Skip Counter
        /// </summary>
        public static bool ControllerSupportsSkipCounter(string catalogID, ushort majorRevision)
        {
            // A null catalog gives false; otherwise it needs the LC70 code and a major revision of
            // at least R12_MAJORVERSION.
            return catalogID != null && catalogID.Contains(Micro870CatalogID) && !(majorRevision < PPICDConstants.R12_MAJORVERSION);
        }

        /// <summary>
        /// Converts a target name into a CIPProductID.
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        public static CIPProductID CIPProductIDFromTargetName(string targetName)
        {
            // Target names are compared ignoring case, and the first entry in list order wins.
            // Empty input or no match returns null. Count() followed by First() enumerates the
            // query twice.
            if (!string.IsNullOrEmpty(targetName))
            {
                IEnumerable<CIPProductID> productIDList = from i in SuperTDB.ControllerTDBEntries.Cast<ControllerTDBEntry>()
                                                          where string.Compare(i.TargetName, targetName, StringComparison.OrdinalIgnoreCase) == 0
                                                          select i.ProductID;
                if (productIDList.Count() > 0)
                {
                    return productIDList.First();
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes the PIB for the selected controller
        /// </summary>
        public void Initialize(CIPProductID productID)
        {
            // CatalogID drives the family checks and UniqueKey the attribute reads, so both change
            // together. Only the null branch clears the motion caches: selecting another product
            // directly keeps any Motion or FBMotion result already cached, so call
            // Initialize(null) first to force a fresh lookup.
            if (productID != null)
            {
                this.CatalogID = productID.Name;
                this.UniqueKey = productID.UniqueKey;
            }
            else
            {
                this.CatalogID = null;
                this.UniqueKey = null;
                this.mMotionTdb = null;
                this.mMotionTdbInitialized = false;
                this.mFBMotionTdb = null;
                this.mFBMotionTdbInitialized = false;
            }
        }

        /// <summary>
        /// ValidateProductID on the basis of product key
        /// </summary>
        /// <param name="productKey"></param>
        public bool ValidateProductID(string productKey)
        {
            // True only for a non-empty key present in the entries.
            if (ControllerTDBEntries != null && !string.IsNullOrEmpty(productKey) && SuperTDB.ControllerTDBEntries.ContainsKey(productKey))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Generates the list of configuration objects to be presented based on the name of the current TargetDeviceType.
        /// SuperTDB.Instance.Initialize must be called before calling this method.
        /// </summary>
        /// <returns>new instance of TDB</returns>
        public List<Guid> CreateOfflineConfiguration()
        {
            // Builds a new list on each call from the currently selected controller.
            return this.GetConfigurationObjects();
        }

        /// <summary>
        /// Gets the template file from TDB.
        /// </summary>
        /// <param name="uniqueKey"></param>
        /// <param name="validatePath"></param>
        /// <returns></returns>
        public string GetTemplateFile(string uniqueKey, bool validatePath = true)
        {
            // Three outcomes: an empty string when the key or its TemplateFile attribute is
            // missing, null when validation finds no cache entry, otherwise the name with .zip
            // appended.
            string templateFile = string.Empty;
            if (ControllerTDBEntries.ContainsKey(uniqueKey))
            {
                ControllerTDBEntry entry = ControllerTDBEntries[uniqueKey];
                if (entry.Attributes.ContainsKey(MetaDataXMLConstants.TemplateFile))
                {
                    templateFile = entry.Attributes[MetaDataXMLConstants.TemplateFile];
                }
            }
            // The single file name read from the SuperTDB needs to the zip appended to it.  
            if (!string.IsNullOrEmpty(templateFile))
            {
                // Example: a TemplateFile value of Base becomes Base.zip.
                templateFile += ".zip";

                if (validatePath)
                {
                    // The two GetDirectoryName calls climb from the assembly's module file to the
                    // parent of its folder, and templates are looked for beneath that parent.
                    string templateDirectory =
                        System.IO.Path.GetDirectoryName(
                            System.IO.Path.GetDirectoryName(
                                System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));

                    if (templateDirectory != null)
                    {
                        string templatePath = System.IO.Path.Combine(
                            System.IO.Path.Combine(templateDirectory, @"Templates\ProjectTemplatesCache\TorvaZa"), templateFile);
                        // Uses Directory.Exists, not File.Exists, so the .zip name must exist as a
                        // directory in the cache; a plain file with that name counts as missing.
                        if (!System.IO.Directory.Exists(templatePath))
                        {
                            Logger.Error("Missing Project Template " + templatePath);
                            templateFile = null;
                        }
                    }
                }
            }
            return templateFile;
        }

        public bool IsControllerTemplateCacheExist(string uniqueId)
        {
            if (!string.IsNullOrWhiteSpace(uniqueId))
            {
                // Builds the name from the unique ID plus .zip under the install path, rather than
                // from the TDB TemplateFile value used by GetTemplateFile.
                string templateName = uniqueId + ".zip";
                string installPath = CcwInstallUtility.GetCcwInstallPath();
                if (string.IsNullOrWhiteSpace(installPath))
                {
                    return false;
                }

                string templatePath = System.IO.Path.Combine(
                            System.IO.Path.Combine(installPath, @"Templates\ProjectTemplatesCache\TorvaZa"), templateName);
                // Same directory test as GetTemplateFile; blank IDs and a blank install path
                // return false.
                return System.IO.Directory.Exists(templatePath);
            }
            return false;
        }
    }
}
