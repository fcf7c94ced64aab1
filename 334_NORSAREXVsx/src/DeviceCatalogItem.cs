/*
 * Represents one device catalog entry. The constructor stores the caller's category, name, image,
 * opaque item data and type, then looks up a device profile by name from the device metadata
 * service. The catalog name, descriptions, keywords, images and versions all read straight through
 * to that profile, so the lookup has to succeed when the item is built.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using SELDALOR.CatalogService;
using NORSAREX.Device.Interfaces;
using NORSAREX.DeviceServiceProxy;

namespace NORSAREX.Vsx
{
    public class DeviceCatalogItem : IDeviceCatalogItem2
    {
        private readonly object catalogItemData_;

        public DeviceCatalogItem(string strCategory, string strName, Image image, object catalogItemData, Type camType)
        {
            Category = strCategory;
            Name = strName;
            Image = image;
            catalogItemData_ = catalogItemData;
            CamType = camType;

            IDeviceMetaData devicePropService = ServiceProxy.DevicesMetaData;
            // The profile is looked up once, here, and the same object serves every later member
            // of this item.
            DeviceProfile = devicePropService.MetaDataParser.GetDeviceProfile(strName, 1);
        }

        public string Category { get; private set; }
        public string Name { get; private set; }
        public Image Image { get; private set; }
        public Type CamType { get; private set; }

        public object CatalogItemData { get { return catalogItemData_; } }

        private IDeviceProfile DeviceProfile { get; set; }

        public string CatalogName
        {
            get { return DeviceProfile.CatalogID; }
        }

        public string GetDescription(CultureInfo cultureInfo)
        {
            return DeviceProfile.GetDescription(cultureInfo);
        }

        public string GetAdditionalDescription(CultureInfo cultureInfo)
        {
            return DeviceProfile.GetAdditionalDescription(cultureInfo);
        }

        public Image[] DeviceImage
        {
            get { return DeviceProfile.DeviceImage; }
        }

        public string GetKeywords(CultureInfo cultureInfo)
        {
            return DeviceProfile.GetKeywords(cultureInfo);
        }

        public Version MinimumCcwVersion
        {
            get { return DeviceProfile.MinimumCcwVersion; }
        }

        public Version[] SupportedProjectVersion
        {
            get
            {
                // Keeps one version per major number, taking the last one in the profile's own
                // order for that major. For example [1.0, 1.2, 2.0] gives [1.2, 2.0]. A new array
                // is built on each read.
                return DeviceProfile.SupportedProjectVersion.GroupBy(r => r.Major).Select(y => y.Last()).ToArray();
            }
        }

        public List<KeyValuePair<object, object>> AdditionalParameterList
        {
            // This item always returns null, so callers must handle a null list.
            get { return null; }
        }
    }
}
