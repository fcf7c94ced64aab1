using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using SELDALOR.CatalogService;
using TORLELIX.ModelInterface;
using TORLELIX.Utility;
using LORLEVEX.Comm;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// Catalog entry for one device, backed by the device profile looked up by name when it is
    /// built. Most members forward to that profile.
    /// </summary>
    public class DeviceCatalogItem : IDeviceCatalogItem2, IDeviceCatalogDependencyItem
    {
        #region properties
        private string category;
        private string name;
        private Image image;
        private Object catalogItemData;
        private Type camType;

        private IDeviceProfileManager DeviceProfileMgr
        {
            get { return ServicesProvider.GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager)) as IDeviceProfileManager; }
        }

        private IDeviceProfile DeviceProfile { get; set; }

        #endregion

        public DeviceCatalogItem(string strCategory, string strName,
                   System.Drawing.Image image, object catalogItemData, Type camType)
        {
            category = strCategory;
            name = strName;
            this.image = image;
            this.catalogItemData = catalogItemData;
            this.camType = camType;

            // The profile is fetched once here and kept, so later profile changes are not seen. A
            // null result makes the description, keyword, image and version members throw.
            DeviceProfile = DeviceProfileMgr.GetDeviceProfile(name);
        }

        public DeviceCatalogItem(string strCategory, string strName,
                   Image image, object catalogItemData, Type camType, BrowserItemDependency deviceDependecyInjector)
            : this(strCategory, strName, image, catalogItemData, camType)
        {
            BrowserItemDependency = deviceDependecyInjector;
        }

        /// <summary>
        /// Leaves every field unset and the profile null, so only derived types that set these up
        /// may call the profile-backed members.
        /// </summary>
        protected DeviceCatalogItem()
        {
        }

        #region IDeviceCatalogItem Members

        //
        // Summary:
        //     Gets the category string.
        //
        // Returns:
        //     A System.String value.
        public string Category { get { return category; } }
        //
        // Summary:
        //     Gets the name of the device catalog item.
        //
        // Returns:
        //     A System.String value.
        public string Name { get { return name; } }
        //
        // Summary:
        //     Gets the catalog item's image.
        //
        // Returns:
        //     A System.Drawing.Image object.
        public Image Image { get { return image; } }

        //
        // Summary:
        //     Gets the data associated with this device catalog item.
        //
        // Returns:
        //     An System.Object value.
        public object CatalogItemData { get { return catalogItemData; } }


        public Type CamType { get { return camType; } }

        #endregion

        #region IDeviceCatalogItem2 Members

         
        public string GetAdditionalDescription(CultureInfo cultureInfo)         
        {
            return DeviceProfile.GetAdditionalDescription(cultureInfo);
        }

        /// <summary>
        /// Always the same string as Name.
        /// </summary>
        public string CatalogName
        {
            get { return name; }
        }

        //
        // Summary:
        //     Gets the description of the device catalog item.
        //
        // Parameters:
        //   cultureInfo:
        //         Culture Information
        //
        // Returns:
        //     A System.String value.
        public string GetDescription(CultureInfo cultureInfo)        
        {
            return DeviceProfile.GetDescription(cultureInfo);
        }

        //
        // Summary:
        //     Gets the array of device images.
        //
        // Returns:
        //     An array of System.Drawing.Image objects.
        public Image[] DeviceImage
        {
            get { return DeviceProfile.DeviceImage; }
        }

        //
        // Summary:
        //     Gets the keywords of the device catalog item.
        //
        // Parameters:
        //   cultureInfo:
        //         Culture Information
        //
        // Returns:
        //     A System.String value.
        public string GetKeywords(CultureInfo cultureInfo)        
        {
            return DeviceProfile.GetKeywords(cultureInfo);
        }

        //
        // Summary:
        //     Gets the minimum version of the CCW.
        //
        // Returns:
        //     A System.Version value.
        public Version MinimumCcwVersion
        {
            get
            {
                return DeviceProfile.MinimumCcwVersion;
            }
        }

        //
        // Summary:
        //     Gets the array of version values for the supported firmware.
        //
        // Returns:
        //     An array of System.Version values.
        public Version[] SupportedProjectVersion
        {
            get
            {
                // Each firmware revision is turned into a Version by parsing its ToString text, so
                // that text must be a valid version string such as "2.1.5".
                List<MajorMinorRevision> fwVersions = DeviceProfile.SupportedFirmwareRevisions;
                List<Version> prjVersions = new List<Version>();
                fwVersions.ForEach((MajorMinorRevision ver) =>
                    {
                        prjVersions.Add(new Version(ver.ToString()));
                    }
                );
                // Orders by Major only, highest first. Entries that share a major number keep no
                // defined order between them, because List.Sort is not stable. For example, 2.1
                // and 2.3 may come out in either order.
                prjVersions.Sort((Version v1, Version v2) => { return v2.Major - v1.Major; }); //Sort descending

                return prjVersions.ToArray();
            }
        }

        //
        // Summary:
        //     Gets the List of KeyValuePairs extra parameters for the device catalog item.
        //
        // Returns:
        //     A System.Collections.Generic.List of key value pairs with the extra parameters.
        public List<KeyValuePair<object, object>> AdditionalParameterList
        {
            // Always null, never an empty list, so callers must check for null.
            get { return null; }
        }

        #endregion

        #region IDeviceCatalogDependencyItem Members

        public BrowserItemDependency BrowserItemDependency
        {
            get;
            // Set only by the constructor that takes a dependency, and null otherwise.
            private set;
        }

        public string ItemDependencyKey
        {
            get
            {
                string key = Name;
                // Falls back to the device name when the profile manager gives no dependency keys.
                // When it gives several, only the first is used.
                List<string> keys = DeviceProfileMgr.GetDependencyKeys(Name);
                if (keys.Count != 0)
                {
                    key = keys[0];
                }
                return key;
            }
        }

        #endregion
    }
}
