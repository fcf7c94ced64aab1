using System;
using System.Drawing;
using System.Xml.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.AutomationInterface.Micro800.Catalog
{
    /// <summary>
    /// One controller of the catalog, read from its Controller element of the controller
    /// information: the attributes of RawTDB (counts, memory, "yes"/"no" capabilities), the
    /// catalog number of CustomFields (else the target name). The family is named by the catalog
    /// number's LCx0 code. A count or capability that the element doesn't give is 0 or "no".
    /// </summary>
    internal class Micro800Data : IMicro800Data
    {
        private readonly XElement _rawTdb;
        private readonly string _catalogId;
        private readonly string _family;

        public Micro800Data(XElement controller, Image image)
        {
            _rawTdb = controller.Element("RawTDB") ?? new XElement("RawTDB");
            var customFields = controller.Element("CustomFields");
            _catalogId = (string)customFields?.Attribute("CatalogID") ?? (string)controller.Attribute("TargetName");
            _family = ControllerType.GetControllerType(_catalogId);
            DeviceImage = image;
            Version version;
            FirmwareOSRevision = Version.TryParse((string)_rawTdb.Attribute("FWOSVersion"), out version) ? version : new Version(0, 0);
        }

        private int Number(string name)
        {
            int value;
            string text = (string)_rawTdb.Attribute(name);
            if (text != null && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return Convert.ToInt32(text, 16);
            }
            return int.TryParse(text, out value) ? value : 0;
        }

        private bool Yes(string name)
        {
            return string.Equals((string)_rawTdb.Attribute(name), "yes", StringComparison.OrdinalIgnoreCase);
        }

        public string Category { get { return "Controller"; } }
        public string SubCategory { get { return _family; } }
        public string CatalogId { get { return _catalogId; } }
        public string Description { get { return _family; } }
        public Image DeviceImage { get; private set; }
        public string AdditionalDescription { get { return string.Empty; } }

        public ushort CcwVersion { get { return (ushort)FirmwareOSRevision.Major; } }
        public Version FirmwareOSRevision { get; private set; }
        public int NumberOfPluginModules { get { return Number("NumUPM"); } }
        public int NumberOfEmbeddedInputs { get { return Number("NumEmIn"); } }
        public int NumberOfEmbeddedOutputs { get { return Number("NumEmOut"); } }
        public int NumberOfFilterGroups { get { return Number("NumFilGp"); } }
        public int NumberOfLatchGroups { get { return Number("NumLatGp"); } }
        public int NumberOfPTOs { get { return Number("NumPTO"); } }
        public int NumberOfHSCs { get { return Number("NumHSC"); } }
        public int NumberOfEIIs { get { return Number("NumEII"); } }
        public int NumberOfConfigurableEIIs { get { return Number("NumEIICfg"); } }
        public int NumberOfSTIs { get { return Number("NumSTI"); } }
        public int NumberOfEmbeddedSerialPorts { get { return Number("NumEmSer"); } }
        public int NumberOfEmbeddedEthernetPorts { get { return Number("NumEmEth"); } }
        public int NumberOfExpansionModules { get { return Number("NumNEO"); } }
        public int NumberOfInterrupts { get { return Number("TotalInt"); } }
        public int MaxUserMemory { get { return Number("MaxUsrMem"); } }
        public int MaxUserDataMemory { get { return Number("MaxUserDataMem"); } }
        public int MaxLCDVariable { get { return Number("MaxLCDVar"); } }
        public int ProductCode { get { return Number("ProdCode"); } }
        public int BaseProductType { get { return Number("BaseProdType"); } }
        public int Series { get { return Number("Series"); } }
        public string ProductFamilyName { get { return _family; } }

        public bool IsEmbeddedRtcSupported() { return Yes("IsEmbeddedRTCSupported"); }
        public bool IsRemoteLcdSupported() { return Yes("IsRemoteLCDSupported"); }
        public bool IsCommunicationAccessSupported() { return Yes("IsCommunicationAccessSupported"); }
        public bool IsSdCardSupported() { return Yes("IsSDCardSupported"); }
        public bool IsRecipeSupported() { return Yes("IsRecipeSupported"); }
        public bool IsEthernetSupported() { return NumberOfEmbeddedEthernetPorts > 0; }
        public bool IsUsbSupported() { return Yes("IsUSBSupported"); }
        public bool IsEmbeddedAnalogSupported() { return Yes("IsEmbeddedAnalogSupported"); }
        public bool IsMicro810() { return _family == "Micro810"; }
        public bool IsMicro820() { return _family == "Micro820"; }
        public bool IsMicro830() { return _family == "Micro830"; }
        public bool IsMicro850() { return _family == "Micro850"; }
        public bool IsMicro870() { return _family == "Micro870"; }
        public bool IsSimulator() { return Yes("IsSim"); }
        public bool IsMotionSupported() { return NumberOfPTOs > 0; }
        public bool IsDataProtectionSupported() { return Yes("IsDataProtectionSupported"); }
        public bool IsHscSupported() { return NumberOfHSCs > 0; }
        public bool IsFeedbackMotionSupported() { return Yes("IsFeedbackMotionSupported"); }
        public bool IsDatalogSupported() { return Yes("IsDatalogSupported"); }
        public bool IsModbusMappingSupported() { return Yes("IsModbusMappingSupported"); }
    }
}
