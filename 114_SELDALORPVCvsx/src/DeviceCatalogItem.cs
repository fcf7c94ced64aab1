using System;
using System.Collections.Generic;
using System.Drawing;
using SELDALOR.CatalogService;
using System.Globalization;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SELDALOR.PVC.vsx;
using Microsoft.VisualStudio.Shell;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// Class that represents a device that can be displayed in the Catalog.
    /// </summary>
    public class DeviceCatalogItem : IDeviceCatalogItem2, IDeviceCatalogItem
    {
        private string  _strCategory = null;            // the category this device falls under. For plugins, Category has to be one of the pre-defined categories.
        private string  _strName     = null;            // the name of the device. For plugins. this should be unique across all catag entries.
        private Image   _image       = null;            // the image that is displayed under the device
        private object  _catalogItemData = null;                // the data for the device, such as an uninitialized Controller
        private Type    _camType     = null;            // The type of the cam comppent.
        private IPVcPrjOrgService   _iPVcPrjOrgService = null;     // PVcPrjOrgService for getting platform info list
        private List<PlatformInfo>  _platformInfoList = null;      // list of all platforms.
        private CatalogDetailsProvider _catalogDetailsProvider = null; // contains methods to retrieve Strings, images, etc to fill in the catalog dialog box.       
        /// <summary>
        /// Construct a DeviceCatalogItem, with specified Category and Name.
        /// </summary>
        /// <param name="strCategory">The Category of this DeviceCatalogItem.</param>
        /// <param name="strName">The Name of this DeviceCatalogItem.</param>
        /// <param name="image">An image representing this device.</param>
        /// <param name="catalogItemData">IO which describes this DeviceCatalogItem.</param>
        /// <param name="camType">The Type of the Cam (plugin) that implements this catalog item.</param>
        public DeviceCatalogItem(string strCategory, string strName, Image image, object catalogItemData, Type camType)
        {
            _strCategory = strCategory;
            _strName = strName;
            _image = image;
            _catalogItemData = catalogItemData;
            _camType = camType;
            _catalogDetailsProvider = new CatalogDetailsProvider();
            // The platform list is loaded once, here. If the project service is not available at
            // this point, _platformInfoList stays null and DeviceImage returns null for the whole
            // life of this item.
            InitializePlatformInfoList();
        }
        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected DeviceCatalogItem()
        {
            _catalogDetailsProvider = new CatalogDetailsProvider();
            // Derived classes get the same platform lookup, but category, name, image, data and
            // cam type stay null unless the subclass sets them.
            InitializePlatformInfoList();
        }
        /// <summary>
        /// Gets the category of this DeviceCatalogItem.
        /// </summary>
        public string Category
        {
            get { return _strCategory; }
        }
        /// <summary>
        /// Gets the name of this DeviceCatalogItem.
        /// </summary>
        public string Name
        {
            get { return _strName; }
        }
        /// <summary>
        /// Gets the image to display for device.
        /// </summary>
        public Image Image
        {
            get { return _image; }
        }
        /// <summary>
        /// Gets the IO for this DeviceCatalogItem.
        /// </summary>
        public object CatalogItemData
        {
            get { return _catalogItemData; }
        }
        /// <summary>
        /// Gets the Type of the Cam (plugin) that implements this catalog item.
        /// </summary>
        public Type CamType
        {
            get { return _camType; }
        }

        /// <summary>
        /// Gets the additional description.
        /// </summary>
        /// <param name="cultureInfo">The current culture.</param>
        /// <returns> A string of the description.</returns>
        public string GetAdditionalDescription(CultureInfo cultureInfo)
        {
            // The description, keywords and additional description are all looked up by Name, so
            // Name also serves as the resource key for these strings.
            return _catalogDetailsProvider.GetDeviceAdditionalDescriptionById(this.Name, cultureInfo);
        }
        /// <summary>
        /// Getter property for CatalogName
        /// </summary>
        public string CatalogName
        {
            // CatalogName is always the same value as Name.
            get { return Name; }
        }
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>
        /// A string representing the description.
        /// </returns>
        public string GetDescription(CultureInfo cultureInfo)
        {
            return _catalogDetailsProvider.GetDeviceDescriptionById(this.Name, cultureInfo);
        }

        /// <summary>
        /// Getter property for the Device Image
        /// </summary>
        public System.Drawing.Image[] DeviceImage
        {
            get
            {
                if (this._platformInfoList != null)
                {
                    // The platform is matched by display name, ignoring case, so a Name of "abc"
                    // matches a platform shown as "ABC". Only the first match is used.
                    PlatformInfo platformInfo = _platformInfoList.Find(delegate(PlatformInfo x) { return x.PlatformDisplayName.Equals(this.Name, StringComparison.OrdinalIgnoreCase); });
                    if (platformInfo != null)
                    {
                        // The result is a one-element array holding that platform's large image.
                        return new Image[] { platformInfo.PlatformImageLarge };
                    }
                }
                // Null when there is no platform list or no platform whose display name matches
                // Name.
                return null;
            }
        }
        /// <summary>
        /// Gets the keywords.
        /// </summary>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>
        /// A string representing the keywords.
        /// </returns>
        public string GetKeywords(CultureInfo cultureInfo)
        {
            return _catalogDetailsProvider.GetDeviceKeywordById(this.Name, cultureInfo);
        }

        /// <summary>
        /// Method to get the minimum required version of CCW for this catalog device.
        /// </summary>
        public System.Version MinimumCcwVersion
        {
            // Always null. This item gives no minimum version.
            get { return null; }
        }

        /// <summary>
        /// Method to get the version of projects supported by this catalog device.
        /// </summary>
        public System.Version[] SupportedProjectVersion
        {
            // Always null. This item gives no list of supported project versions.
            get { return null; }
        }
        /// <summary>
        /// Get the additional parameters specific to each catalog entry
        /// </summary>
        public System.Collections.Generic.List<KeyValuePair<object, object>> AdditionalParameterList
        {
            // Always null. This item has no additional parameters.
            get { return null; }
        }

        /// <summary>
        /// Get the list of available platforms and their images
        /// </summary>
        private void InitializePlatformInfoList()
        {
            // The "as" cast yields null when the service is missing or of another type. The list
            // is then left null instead of throwing.
            _iPVcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (_iPVcPrjOrgService != null)
            {
                // The service fills the field through the out parameter, so whatever it returns,
                // null included, replaces the current list.
                _iPVcPrjOrgService.GetPlatformInfoList(out _platformInfoList);
            }
        }
    }
}
