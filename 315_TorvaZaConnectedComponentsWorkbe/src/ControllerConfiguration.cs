/*
 * Takes a snapshot of one controller's configuration and reads that controller's metadata record
 * for a controller change. ControllerConfiguration either pulls CIP objects, TDB info and a
 * resource name from an IConfigurationProvider, or starts empty with TDB info for the current key.
 * ControllerTDBInfo looks up the controller's XML element by unique key and reads typed values
 * from its RawTDB child. CustomFields copies the string attributes of the CustomFields child.
 * ControllerChangeManager builds the provider form as the source before the change and the empty
 * form as the destination after re-import, so which controller each describes depends on when it
 * is built.
 */
using InfoModelBase = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Micro800DeviceDetailsMetadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Holds one side of a controller change: CIP objects plus extra data (variables, logical
    /// values, paths) that the change manager fills in after construction.
    /// </summary>
    public class ControllerConfiguration
    {
        /// <summary>
        /// Fixed at construction and exposed read-only through TDBInfo.
        /// </summary>
        ControllerTDBInfo controllerTDBInfo;
        List<InfoModelBase.ICIPConfigObject> cipObjects = new List<InfoModelBase.ICIPConfigObject>();

        /// <summary>
        /// Captures live state through the provider; VariableInfo, LogicalValueInfo and
        /// TargetControllerName stay null until the caller sets them, as BackupConfiguration does
        /// right after constructing.
        /// </summary>
        public ControllerConfiguration(IConfigurationProvider provider)
        {
            this.cipObjects = provider.GetConfiselmeBex();
            this.controllerTDBInfo = provider.GetControllerTDBInfo();
            // Built over the current Micro800 resource at this moment, not taken from the
            // provider.
            InterruptConfig = new Micro800DeviceDetailsDataModel.UserInterruptObjects(SELDALOR.CCWShellUtilities.Micro800Utility.GetMicro800Resource());
            ResourceName = provider.GetResourceName();
            // Starts empty rather than null; the backup path overwrites it with the real project
            // path.
            ProjectPath = string.Empty;
        }
        /// <summary>
        /// Destination form: starts with no CIP objects, and feature converters fill it through
        /// their ref parameter. InterruptConfig, ResourceName and ProjectPath stay null unless
        /// assigned later.
        /// </summary>
        public ControllerConfiguration()
        {
            this.cipObjects = new List<InfoModelBase.ICIPConfigObject>();
            // Reads the unique key the TDB provider holds now, so after a re-import this describes
            // the new controller.
            this.controllerTDBInfo = new ControllerTDBInfo(Micro800DeviceDetailsMetadata.TDBInfoProvider.Instance.UniqueKey);
        }

        public List<InfoModelBase.ICIPConfigObject> CIPObjects
        {
            get
            {
                return this.cipObjects;
            }
            set
            {
                // A null assignment is ignored and the current list is kept. The provider
                // constructor can still store null, which GetConfigObject allows for.
                if (value != null)
                {
                    this.cipObjects = value;
                }
            }
        }

        /// <summary>
        /// Set only by the provider constructor; null on an empty destination unless assigned
        /// later.
        /// </summary>
        public Micro800DeviceDetailsDataModel.UserInterruptObjects InterruptConfig { get; set; }

        public List<InfoModelBase.VariableInfo> VariableInfo { get; set; }

        /// <summary>
        /// Kept as object and handed back unchanged to the logical value restore call; this class
        /// never inspects it.
        /// </summary>
        public object LogicalValueInfo { get; set; }

        /// <summary>
        /// No setter, so one instance serves the object's whole lifetime; the manager's common and
        /// upgrading feature lookups both use its UniqueKey.
        /// </summary>
        public ControllerTDBInfo TDBInfo
        {
            get
            {
                return this.controllerTDBInfo;
            }
        }

        /// <summary>
        /// Name of the target controller device.
        /// </summary>
        public string TargetControllerName { get; set; }

        /// <summary>
        /// Name of the resource
        /// </summary>
        public string ResourceName { get; set; }

        /// <summary>
        /// Full path of LCP file used in GLV backup, we need it because it may change after morphing
        /// </summary>
        public string ProjectPath { get; set; }

        /// <summary>
        /// Linear search for the first object whose GetGuid matches. With duplicate GUIDs the
        /// earliest in the list wins; no match or a null list gives null.
        /// </summary>
        public InfoModelBase.ICIPConfigObject GetConfigObject(Guid cipGuid)
        {
            if (this.cipObjects == null)
            {
                return null;
            }
            return this.cipObjects.FirstOrDefault(
                obj => obj.GetGuid() == cipGuid);
        }

    }

    /// <summary>
    /// Get information on pre and post controllers.
    /// </summary>
    public class ControllerTDBInfo
    {
        /// <summary>
        /// Resolves the controller's XML element for this key once. If the lookup returns null,
        /// CustomFields stays null and every GetTDBAttribute getter returns its default.
        /// </summary>
        public ControllerTDBInfo(string UniqueKey)
        {
            SourceController = Micro800DeviceDetailsMetadata.TDBInfoProvider.Instance.GetCurrentControllerTDB(UniqueKey);
            this.SetCustomFields();
        }

        /// <summary>
        /// Read back from the element's own attribute rather than the constructor argument; a
        /// missing attribute gives an empty string.
        /// </summary>
        public string UniqueKey
        {
            get
            {
                if (SourceController.Attribute(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.UniqueKey) == null)
                {
                    return string.Empty;
                }
                else
                {
                    return SourceController.Attribute(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.UniqueKey).Value;
                }
            }
        }

        public CustomFields CustomFields
        {
            get;
            private set;
        }

        /// <summary>
        /// Checked for null by SetCustomFields and GetTDBAttribute.
        /// </summary>
        public System.Xml.Linq.XElement SourceController
        {
            get;
            private set;
        }
        /// <summary>
        /// Each typed getter re-reads RawTDB on every access, with nothing cached. It falls back to
        /// 0 when the attribute is missing or empty: an attribute of "" gives 0, "3" gives 3.
        /// </summary>
        public int BaseProdType
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.BaseProdType, 0);
            }
        }
        public int ProdCode
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.ProdCode, 0);
            }
        }
        public int Series
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.Series, 0); ;
            }
        }

        public int TDBVersion
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.TDBVersion, 0);
            }
        }
        public InfoModelBase.MajorMinorRevision FWOSRevision
        {
            get
            {
                // The default "0.1" goes through the same MajorMinorRevision constructor as a real
                // value, so a missing version still yields a revision object.
                return new InfoModelBase.MajorMinorRevision(GetTDBAttribute<string>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.FWOSVersion, "0.1"));
            }
        }

        public int NumEmIn
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumEmIn, 0);
            }
        }

        public int NumEmOut
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumEmOut, 0);
            }
        }

        public int NumFilGp
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumFilGp, 0);
            }
        }

        public int NumLatGp
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumLatGp, 0);
            }
        }

        public int NumPTO
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumPTO, 0);
            }
        }

        public int NumHSC
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumHSC, 0);
            }
        }

        public int NumEII
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumEII, 0);
            }
        }

        public int NumEIICfg
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumEIICfg, 0);
            }
        }

        public int NumSTI
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumSTI, 0);
            }
        }

        public int NumEmSer
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumEmSer, 0);
            }
        }

        public int NumEmEth
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumEmEth, 0);
            }
        }

        public int NumUPM
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumUPM, 0);
            }
        }

        public int NumNEO
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.NumNEO, 0);
            }
        }

        public int TotalInt
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.TotalInt, 0);
            }
        }

        public int MaxUserMemory
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.MaxUsrMem, 0);
            }
        }

        public int MaxUserDataMemory
        {
            get
            {
                // T is inferred as int from the default 0, the same as the getters that name it
                // explicitly.
                return GetTDBAttribute(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.MaxUserDataMem, 0);
            }
        }

        public int MaxEmbeddedFileSize
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.MaxEmbeddedFileSize, 0);
            }
        }

        public int MaxLCDVariable
        {
            get
            {
                return GetTDBAttribute<int>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.MaxLCDVar, 0);
            }
        }

        public string HSCPlugInSupportValue
        {
            get
            {
                // Empty string when absent, so the parser below never gets null.
                return GetTDBAttribute<string>(Micro800DeviceDetailsMetadata.MetaDataXMLConstants.HSCPlugInSupport, string.Empty);
            }
        }

        public bool IsFeedbackMotionSupported
        {
            get
            {
                // Builds a new parser from the raw string on each call, with no result kept
                // between calls.
                return new Micro800DeviceDetailsMetadata.HSCSupportedModeParser(HSCPlugInSupportValue).IsFeedbackModeSupported();
            }
        }

        private void SetCustomFields()
        {
            if (SourceController != null)
            {
                // A missing CustomFields child passes null, which yields an object whose
                // properties all stay null rather than empty.
                CustomFields = new CustomFields(SourceController.Element("CustomFields"));
            }
        }

        /// <summary>
        /// Three checks return the default: no source element, no attribute, or an empty value.
        /// </summary>
        private T GetTDBAttribute<T>(string attributeID, T defaultValue) where T : IConvertible
        {
            if (SourceController == null || SourceController.Element("RawTDB").Attribute(attributeID) == null)
            {
                return defaultValue;
            }
            if (string.IsNullOrEmpty(SourceController.Element("RawTDB").Attribute(attributeID).Value))
            {
                return defaultValue;
            }
            // Present values must convert to T; Convert.ChangeType throws FormatException for text
            // such as "abc" when T is int.
            return (T)Convert.ChangeType(SourceController.Element("RawTDB").Attribute(attributeID).Value, typeof(T));
        }


    }

    /// <summary>
    /// Text copies of the CustomFields element's attributes, with no numeric conversion, so reading
    /// them cannot fail on bad text.
    /// </summary>
    public class CustomFields
    {
        public CustomFields(System.Xml.Linq.XElement fields)
        {
            Initialize(fields);
        }
        public string VendorID
        {
            get;
            private set;
        }
        public string DeviceType
        {
            get;
            private set;
        }
        public string ProductCode
        {
            get;
            private set;
        }
        public string CatalogID
        {
            get;
            private set;
        }
        public string Series
        {
            get;
            private set;
        }
        public string FWOSVersion
        {
            get;
            private set;
        }
        public string MaxUsrMem
        {
            get;
            private set;
        }
        public string MaxUserDataMem
        {
            get;
            private set;
        }
        public string MaxFFMem
        {
            get;
            private set;
        }
        public string MaxRtMem
        {
            get;
            private set;
        }
        public string MaxVariableNameLength
        {
            get;
            private set;
        }
        public string MaxEmbeddedFileSize
        {
            get;
            private set;
        }
        public string MaxDigitalIOConfigurable
        {
            get;
            private set;
        }

        /// <summary>
        /// Each attribute is copied as text, with string.Empty when it is missing. An element
        /// carrying only CatalogID yields that value and empty strings for the other twelve; a null
        /// element leaves all thirteen null.
        /// </summary>
        private void Initialize(System.Xml.Linq.XElement fields)
        {
            if (fields != null)
            {
                VendorID = fields.Attribute("VendorID") != null ? fields.Attribute("VendorID").Value : string.Empty;
                DeviceType = fields.Attribute("DeviceType") != null ? fields.Attribute("DeviceType").Value : string.Empty;
                ProductCode = fields.Attribute("ProductCode") != null ? fields.Attribute("ProductCode").Value : string.Empty;
                // The change manager passes this to ControllerType.GetControllerType when deciding
                // the LCD display flag, so an empty value flows straight into that lookup.
                CatalogID = fields.Attribute("CatalogID") != null ? fields.Attribute("CatalogID").Value : string.Empty;
                Series = fields.Attribute("Series") != null ? fields.Attribute("Series").Value : string.Empty;
                FWOSVersion = fields.Attribute("FWOSVersion") != null ? fields.Attribute("FWOSVersion").Value : string.Empty;
                MaxUsrMem = fields.Attribute("MaxUsrMem") != null ? fields.Attribute("MaxUsrMem").Value : string.Empty;
                MaxUserDataMem = fields.Attribute("MaxUserDataMem") != null ? fields.Attribute("MaxUserDataMem").Value : string.Empty;
                MaxFFMem = fields.Attribute("MaxFFMem") != null ? fields.Attribute("MaxFFMem").Value : string.Empty;
                MaxRtMem = fields.Attribute("MaxRtMem") != null ? fields.Attribute("MaxRtMem").Value : string.Empty;
                MaxVariableNameLength = fields.Attribute("MaxVariableNameLength") != null ? fields.Attribute("MaxVariableNameLength").Value : string.Empty;
                MaxEmbeddedFileSize = fields.Attribute("MaxEmbeddedFileSize") != null ? fields.Attribute("MaxEmbeddedFileSize").Value : string.Empty;
                MaxDigitalIOConfigurable = fields.Attribute("MaxDigitalIOConfigurable") != null ? fields.Attribute("MaxDigitalIOConfigurable").Value : string.Empty;
            }
        }
    }
}
