/*
 * Holds the fixed strings used as element, attribute and value names for controller, plug-in
 * module and I/O module metadata, so every reader and writer spells each name the same way. The
 * fields are static but neither const nor readonly, so any code can reassign one at run time and
 * every later lookup sees the new text. Several field names differ from the text they hold, so
 * callers should always go through the field rather than retyping the name.
 */
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// Controller-level names come first, from TargetName to CatalogID, then module-level names
    /// from UPModules to DefConfData, then the two yes/no values.
    /// </summary>
    public static class MetaDataXMLConstants
    {
        #region Static Members Variable(s)
        public static string TargetName = "TargetName";
        public static string Controllers = "Controllers";
        public static string Controller = "Controller";
        public static string TemplateFile = "TemplateFile";
        public static string UniqueKey = "UniqueKey";
        public static string IsSim = "IsSim";
        public static string RawTDB = "RawTDB";
        public static string Model = "Model";
        public static string ProdCode = "ProdCode";
        public static string FWOSVersion = "FWOSVersion";
        public static string TDBVersion = "TDBVersion";
        public static string BaseProdType = "BaseProdType";
        public static string Series = "Series";
        public static string NumEmIn = "NumEmIn";
        public static string NumEmOut = "NumEmOut";
        public static string NumFilGp = "NumFilGp";
        public static string NumLatGp = "NumLatGp";
        public static string NumPTO = "NumPTO";
        public static string NumHSC = "NumHSC";
        public static string NumEII = "NumEII";
        public static string NumEIICfg = "NumEIICfg";
        public static string NumSTI = "NumSTI";
        public static string NumEmSer = "NumEmSer";
        public static string NumEmEth = "NumEmEth";
        public static string NumUPM = "NumUPM";
        public static string NumNEO = "NumNEO";
        public static string TotalInt = "TotalInt";
        public static string MaxUsrMem = "MaxUsrMem";
        public static string MaxUserDataMem = "MaxUserDataMem";
        public static string MaxRtMem = "MaxRtMem";
        public static string MaxRtMemBlk = "MaxRtMemBlk";
        public static string MaxEmbeddedFileSize = "MaxEmbeddedFileSize";
        public static string MaxLCDVar = "MaxLCDVar";
        public static string HSCPlugInSupport = "HSCPlugInSupport";
        public static string ByteOrder = "ByteOrder";
        /// <summary>
        /// From here to IsUsbSupported the stored text carries a Supported suffix that some field
        /// names leave out. IsUsbSupported holds IsUSBSupported with USB in capitals, and XML names
        /// compare case-sensitively, so the casing of the text is what must match.
        /// </summary>
        public static string IsDataProtection = "IsDataProtectionSupported";
        public static string IsHscInstructionMode = "IsHscInstructionModeSupported";
        public static string IsSDCard = "IsSDCardSupported";
        public static string IsDatalogSupported = "IsDatalogSupported";
        public static string IsRecipeSupported = "IsRecipeSupported";
        public static string IsModbusMapping = "IsModbusMappingSupported";
        public static string IsUsbSupported = "IsUSBSupported";
        public static string CustomFields = "CustomFields";
		public static string CatalogID = "CatalogID";
        public static string UPModules = "UPModules";
        public static string IOModules = "IOModules";
        public static string UPModule = "UPModule";
        public static string IOModule = "IOModule";
        /// <summary>
        /// ModuleName holds the lower-case text name, unlike the other name entries here, which
        /// start with a capital letter; under XML's case-sensitive naming a lookup for Name would
        /// miss it.
        /// </summary>
        public static string ModuleName = "name";
        /// <summary>
        /// The stored text is ContrlOSMin, spelled without the o that the field name has, so the
        /// text and not the field name has to match the data.
        /// </summary>
        public static string ControlOSMin = "ContrlOSMin";
        public static string ModuleType = "ModuleType";
        public static string ModuleID = "ModuleID";
        public static string VendorID = "VendorID";
        public static string ProductType = "ProductType";
        public static string ProductCode = "ProductCode";
        public static string ModuleRev = "ModuleRev";
        public static string NumInputChan = "NumInputChan";
        public static string NumInputConfigChan = "NumInputConfigChan";
        public static string NumOutputChan = "NumOutputChan";
        public static string NumOutputConfigChan = "NumOutputConfigChan";
        public static string NumOfConfigByte = "NumOfConfigByte";
        public static string UISupport = "UISupport";
        public static string DefConfData = "DefConfData";

        /// <summary>
        /// These two are values rather than names: lower-case yes and no. C# string == is ordinal,
        /// so Yes or YES would not compare equal to them.
        /// </summary>
        public static string AttributeYesValue = "yes";
        public static string AttributeNoValue = "no";

        #endregion members

    }
}
