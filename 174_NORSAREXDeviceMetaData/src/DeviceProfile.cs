/*
 * Represents one device from the collection: identity fields set at construction, and a profile
 * XML element parsed lazily from the resource named "_" plus the profile name, then cached.
 * Initialize must run before the description, keywords and additional description methods, because
 * it stores the parser those methods delegate to. It also fills the image, minimum version and
 * project version properties once from the profile XML.
 */
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Logger;
using System.Linq;
using System;
using System.Xml.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
namespace NORSAREX.Device.MetaData
{
    public class DeviceProfile : IDeviceProfile
    {
        private XElement deviceProfileXElement_;

        public DeviceProfile(string catalogId, ushort venderID, ushort deviceType, ushort productCode, string profile)
        {
            this.CatalogID = catalogId;
            this.VenderID = venderID;
            this.DeviceType = deviceType;
            this.ProductCode = productCode;
            this.ProfileName = profile;
        }

        #region Properties
        public string CatalogID { get; private set; }
        public ushort VenderID { get; private set; }
        public ushort DeviceType { get; private set; }
        public ushort ProductCode { get; private set; }
        public string ProfileName { get; private set; }
        
        public XElement DeviceProfileXElement
        {
            get
            {
                if (deviceProfileXElement_ != null)
                {
                    return deviceProfileXElement_;
                }

                // Only a successful parse is cached; when the resource is missing the getter
                // returns null and repeats the lookup on every access.
                var deviceProfileXmlData = DeviceProfileRes.ResourceManager.GetString("_" + ProfileName, DeviceProfileRes.Culture);
                if (deviceProfileXmlData == null)
                {
                    return null;
                }
                else
                {
                    deviceProfileXElement_ = XElement.Parse(deviceProfileXmlData);
                    return deviceProfileXElement_;
                }
            }
        }

        public string Description { get; private set; }

        public string GetDescription(CultureInfo cultureInfo)
        {
            return this.DataParser.GetDescription(this.DeviceProfileXElement, cultureInfo);
        }

        public string GetAdditionalDescription(CultureInfo cultureInfo)
        {
            return this.DataParser.GetAdditionalDescription(this.DeviceProfileXElement, cultureInfo);
        }

        public Image[] DeviceImage { get; private set; }

        public string GetKeywords(CultureInfo cultureInfo)
        {
            return this.DataParser.GetKeywords(this.DeviceProfileXElement, cultureInfo);
        }

        public Version MinimumCcwVersion { get; private set; }

        public Version[] SupportedProjectVersion { get; private set; }

        private IDeviceMetaDataParser DataParser { get; set; }
        #endregion

        /// <summary>
        /// Reads DeviceProfileXElement, so it triggers the lazy parse; a missing profile resource
        /// passes null into each parser call.
        /// </summary>
        public void Initialize(IDeviceMetaDataParser devProfileParser)
        {
            DataParser = devProfileParser;
            DeviceImage = devProfileParser.GetDeviceImage(this.DeviceProfileXElement);
            MinimumCcwVersion = devProfileParser.GetMinimumCcwVersion(this.DeviceProfileXElement);
            SupportedProjectVersion = devProfileParser.GetSupportedProjectVersion(this.DeviceProfileXElement);
        }

        public List<string> GetDependencyKeys(List<MajorMinorRevision> firmwares)
        {
            // Vendor ID, device type and product code each become four uppercase hex digits, and
            // each firmware then adds its major as two hex digits. Vendor 1, type 2 and product 16
            // with major 3 give "00010002001003", and two firmwares with the same major give
            // duplicate keys.
            var dependencyKeyPartial = $"{this.VenderID:X4}{this.DeviceType:X4}{this.ProductCode:X4}";
            var dependencyKeys = firmwares.Select(rev => $"{dependencyKeyPartial}{rev.MajorRev:X2}").ToList();
            // The prefix is shared, so descending string order puts higher majors first, with "0A"
            // ahead of "03".
            return dependencyKeys.OrderByDescending(x => x).ToList();
        }
    }
}
