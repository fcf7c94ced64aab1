/*
 * A catalog entry for a trend item, exposing fixed values through the device catalog interfaces.
 * The constructors store the category, name, image, item data and cam type; every other member is
 * a constant or is derived from those fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

using SELDALOR.CatalogService;
using LORLEVEX.Comm;

namespace TorvaZa.TrendingPackage
{
    public class TrendCatalogItem : IDeviceCatalogItem2, IDeviceCatalogDependencyItem
    {
        private string category;
        private string name;
        private Image image;
        private object catalogItemData;
        private Type camType;

        public TrendCatalogItem(string strCategory, string strName, Image image, object catalogItemData, Type camType)
        {
            this.category = strCategory;
            this.name = strName;
            this.image = image;
            this.catalogItemData = catalogItemData;
            this.camType = camType;
        }

        /// <summary>
        /// Does what the first constructor does and also stores the dependency; only this
        /// constructor sets BrowserItemDependency, which stays null otherwise.
        /// </summary>
        public TrendCatalogItem(string strCategory, string strName, Image image, object catalogItemData, Type camType, BrowserItemDependency deviceDependecyInjector)
            : this(strCategory, strName, image, catalogItemData, camType)
        {
            this.BrowserItemDependency = deviceDependecyInjector;
        }

        /// <summary>
        /// Leaves every field null, so all getters return null and DeviceImage holds a single null
        /// entry.
        /// </summary>
        protected TrendCatalogItem()
        {
        }

        public string Category
        {
            get
            {
                return this.category;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public Image Image
        {
            get
            {
                return this.image;
            }
        }

        public object CatalogItemData
        {
            get
            {
                return this.catalogItemData;
            }
        }

        public Type CamType
        {
            get
            {
                return this.camType;
            }
        }

        /// <summary>
        /// Same value as Name.
        /// </summary>
        public string CatalogName => this.name;

        /// <summary>
        /// Builds a new single-element array on each read.
        /// </summary>
        public Image[] DeviceImage => new Image[] { this.Image };

        /// <summary>
        /// Both version values are fixed at 1.0 for every instance.
        /// </summary>
        public Version MinimumCcwVersion => new Version(1, 0);

        public Version[] SupportedProjectVersion => new Version[] { new Version(1, 0) };

        /// <summary>
        /// Always null, and ItemDependencyKey is always empty.
        /// </summary>
        public List<KeyValuePair<object, object>> AdditionalParameterList => null;

        public BrowserItemDependency BrowserItemDependency { get; private set; }

        public string ItemDependencyKey => string.Empty;

        /// <summary>
        /// All three text methods ignore the culture argument; the descriptions come from Constants
        /// and the keywords are empty.
        /// </summary>
        public string GetAdditionalDescription(CultureInfo cultureInfo) => Constants.CatalogItemAdditionalDescription;

        public string GetKeywords(CultureInfo cultureInfo) => string.Empty;

        public string GetDescription(CultureInfo cultureInfo) => Constants.CatalogItemDescription;
    }
}
