using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.Utility;

namespace TORLELIX.DeviceMetaData
{
    /// <summary>
    /// Reads the device collection list (resource "DeviceCollection" of GSRDefinitionRes): one Device
    /// element per supported device, whose Profile attribute names the profile resource ("_" + Profile).
    /// </summary>
    public class DeviceCollectionParser : IDeviceCollectionParser
    {
        private const string DeviceCollectionResName = "DeviceCollection";

        private readonly List<DeviceUniqueKey> devices_ = new List<DeviceUniqueKey>();

        public DeviceCollectionParser()
        {
            var collection = XElement.Parse(GSRDefinitionRes.ResourceManager.GetString(DeviceCollectionResName, GSRDefinitionRes.Culture));
            foreach (var device in collection.Elements("Device"))
            {
                devices_.Add(new DeviceUniqueKey
                {
                    CatalogID = (string)device.Attribute("CatalogID"),
                    VenderID = ToUInt16((string)device.Attribute("VenderID")),
                    ProductType = ToUInt16((string)device.Attribute("ProductType")),
                    ProductCode = ToUInt16((string)device.Attribute("ProductCode")),
                    ProfileName = (string)device.Attribute("Profile")
                });
            }
        }

        public List<DeviceUniqueKey> GetSupportedDevices()
        {
            return new List<DeviceUniqueKey>(devices_);
        }

        public IDeviceProfileParser GetDeviceProfileParser(string catalogID)
        {
            var key = GetDeviceUniqueKey(catalogID);
            if (key == null)
            {
                return null;
            }
            var profile = GSRDefinitionRes.ResourceManager.GetString("_" + key.ProfileName, GSRDefinitionRes.Culture);
            return profile == null ? null : new DeviceProfileParser(key, XElement.Parse(profile));
        }

        public string GetDeviceCatalog(UInt16 venderID, UInt16 productType, UInt16 productCode)
        {
            var key = devices_.FirstOrDefault(d => d.VenderID == venderID && d.ProductType == productType && d.ProductCode == productCode);
            return key == null ? null : key.CatalogID;
        }

        public DeviceUniqueKey GetDeviceUniqueKey(string catalogID)
        {
            return devices_.FirstOrDefault(d => d.CatalogID == catalogID);
        }

        internal static ushort ToUInt16(string text)
        {
            ushort value;
            ConvertUtil.StringToNumber(text, out value);
            return value;
        }
    }

    /// <summary>
    /// Reads one device profile. Texts and images are resource keys of GSRDefinitionRes; each
    /// Firmware element holds that revision's limits, class names, features and config objects.
    /// </summary>
    public class DeviceProfileParser : IDeviceProfileParser
    {
        private readonly DeviceUniqueKey key_;
        private readonly XElement profile_;

        public DeviceProfileParser(DeviceUniqueKey key, XElement profile)
        {
            key_ = key;
            profile_ = profile;
        }

        public List<MajorMinorRevision> GetSupportedFirmwares()
        {
            return profile_.Elements("SupportedFirmwares").Elements("Firmware")
                .Select(fw => new MajorMinorRevision((string)fw.Attribute("Revision"))).ToList();
        }

        public string GetCatalogID() { return key_.CatalogID; }
        public ushort GetVenderID() { return key_.VenderID; }
        public ushort GetProductType() { return key_.ProductType; }
        public ushort GetProductCode() { return key_.ProductCode; }

        public string GetDescription() { return Text("Description"); }
        public string GetAdditionalDescription() { return Text("AdditionalDescription"); }
        public string GetKeywords() { return Text("Keywords"); }

        public Image[] GetDeviceImage()
        {
            return profile_.Elements("DeviceImages").Elements("DeviceImage")
                .Select(img => GSRDefinitionRes.ResourceManager.GetObject(img.Value, GSRDefinitionRes.Culture) as Image).ToArray();
        }

        public Version GetMinimumCcwVersion()
        {
            var version = (string)profile_.Element("MinimumCcwVersion");
            return string.IsNullOrWhiteSpace(version) ? null : new Version(version);
        }

        public string GetUpgradeOperatorsRepository()
        {
            return (string)profile_.Element("UpgradeOperatorsRepository");
        }

        public List<PluginSlotInfo> GetSlots()
        {
            return profile_.Elements("Slots").Elements("Slot").Select(slot => new PluginSlotInfo
            {
                Index = (int)slot.Attribute("Index"),
                InputStartIndex = (int)slot.Attribute("InputStartIndex"),
                OutputStartIndex = (int)slot.Attribute("OutputStartIndex"),
                SlotType = (DeviceSlotType)Enum.Parse(typeof(DeviceSlotType), (string)slot.Attribute("Type"))
            }).ToList();
        }

        public List<string> GetAllConfigObjectKeys(MajorMinorRevision firmwareRev)
        {
            return ConfigObjects(firmwareRev).Select(obj => (string)obj.Attribute("Key")).ToList();
        }

        public List<string> GetWorkingConfigObjectKeys(MajorMinorRevision firmwareRev)
        {
            return ConfigObjects(firmwareRev).Where(obj => (bool?)obj.Attribute("Working") ?? true)
                .Select(obj => (string)obj.Attribute("Key")).ToList();
        }

        public List<CipObjInfoStruct> GetConfigStructs(MajorMinorRevision firmwareRev)
        {
            return ConfigObjects(firmwareRev).Select(obj => new CipObjInfoStruct
            {
                Key = (string)obj.Attribute("Key"),
                Name = (string)obj.Attribute("Name"),
                Storable = (bool?)obj.Attribute("Storable") ?? false
            }).ToList();
        }

        public string GetFunctionBlockDefinitionFileName(MajorMinorRevision firmwareRev)
        {
            return (string)Firmware(firmwareRev).Attribute("FunctionBlockDefinition");
        }

        public ushort GetSMFMaxInstanceCount(MajorMinorRevision firmwareRev) { return Count(firmwareRev, "SMFMaxInstanceCount"); }
        public ushort GetLLAMaxInstanceCount(MajorMinorRevision firmwareRev) { return Count(firmwareRev, "LLAMaxInstanceCount"); }
        public ushort GetLLBMaxInstanceCount(MajorMinorRevision firmwareRev) { return Count(firmwareRev, "LLBMaxInstanceCount"); }
        public ushort GetSOFMaxInstanceCount(MajorMinorRevision firmwareRev) { return Count(firmwareRev, "SOFMaxInstanceCount"); }

        public string GetSLEDataModelClass(MajorMinorRevision firmwareRev)
        {
            return (string)Firmware(firmwareRev).Attribute("SLEDataModelClass");
        }

        public string GetSLEViewModelClass(MajorMinorRevision firmwareRev)
        {
            return (string)Firmware(firmwareRev).Attribute("SLEViewModelClass");
        }

        public FeatureMatrix GetSupportedFeatures(MajorMinorRevision firmwareRev)
        {
            var features = (string)Firmware(firmwareRev).Attribute("Features");
            return string.IsNullOrWhiteSpace(features) ? FeatureMatrix.None : (FeatureMatrix)Enum.Parse(typeof(FeatureMatrix), features);
        }

        private string Text(string elementName)
        {
            var key = (string)profile_.Element(elementName);
            return key == null ? string.Empty : GSRDefinitionRes.ResourceManager.GetString(key);
        }

        private ushort Count(MajorMinorRevision firmwareRev, string attributeName)
        {
            return DeviceCollectionParser.ToUInt16((string)Firmware(firmwareRev).Attribute(attributeName));
        }

        private IEnumerable<XElement> ConfigObjects(MajorMinorRevision firmwareRev)
        {
            return Firmware(firmwareRev).Elements("ConfigObject");
        }

        /// <summary>
        /// The firmware of the same major revision with the highest minor one (a minor release keeps
        /// the major's definitions); a major the profile doesn't list is refused.
        /// </summary>
        private XElement Firmware(MajorMinorRevision firmwareRev)
        {
            var firmware = profile_.Elements("SupportedFirmwares").Elements("Firmware")
                .Where(fw => new MajorMinorRevision((string)fw.Attribute("Revision")).MajorRev == firmwareRev.MajorRev)
                .OrderBy(fw => new MajorMinorRevision((string)fw.Attribute("Revision")).MinorRev).LastOrDefault();
            if (firmware == null)
            {
                throw new NotSupportedException(string.Format("Unsupported firmware revision {0} of {1}", firmwareRev, key_.CatalogID));
            }
            return firmware;
        }
    }
}
