using System.Collections.Generic;
using System.Drawing;
using System;
using SELDALOR.CatalogService;
using LORLEVEX.Utilities;
using System.Globalization;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// The catalog entry for a device.
    /// </summary>
    public class DeviceCatalogItem : IDeviceCatalogItem, IDeviceCatalogItem2
    {
        private IDictionary<string, string> m_additionalDescriptionDictionary = new Dictionary<string, string>();
        private IDictionary<string, string> m_descriptionDictionary = new Dictionary<string, string>();
        private IDictionary<string, string> m_keywordsDictionary = new Dictionary<string, string>();


        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceCatalogItem"/> class.
        /// </summary>
        /// <param name="strCategory">The STR category.</param>
        /// <param name="strName">Name of the STR.</param>
        /// <param name="image">The image.</param>
        /// <param name="additionalDescriptionDictionary"> Null or an assortment of languages and the
        /// additional description associated with each language. This description is backwards compatible
        /// with the CCW 2.3 and prior. </param>
        /// <param name="descriptionDictionary">Null or an assortment of languages and the description
        /// associated with each language. </param>
        /// <param name="keywordsDictionary">Null or an assortment of languages and the keywords
        /// associated with each language.</param>
        /// <param name="catalogItemData">Data object to be provided during the creation process.</param>
        /// <param name="camType">The <see cref="T:Type"/> object that identifies the cam controller type.</param>
        public DeviceCatalogItem(string strCategory, string strName, Image image, IDictionary<string, string> additionalDescriptionDictionary, IDictionary<string, string> descriptionDictionary,
            IDictionary<string, string> keywordsDictionary, object catalogItemData, Type camType)
        {
            Category = strCategory;
            Name = strName;
            Image = image;
            // The dictionaries are stored as given, not copied. A null dictionary is replaced
            // with an empty one, so the Get methods return their fallback values as the
            // documentation allows null.
            m_additionalDescriptionDictionary = additionalDescriptionDictionary ?? new Dictionary<string, string>();
            m_descriptionDictionary = descriptionDictionary ?? new Dictionary<string, string>();
            m_keywordsDictionary = keywordsDictionary ?? new Dictionary<string, string>();
            CatalogItemData = catalogItemData;
            CamType = camType;
        }

        /// <summary>
        /// Creates a <see cref="DeviceCatalogItem"/> with no initialized fields.
        /// </summary>
        protected DeviceCatalogItem()
        {
        }

        #region IDeviceCatalogItem members


        /// <summary>
        /// Gets the catalog name.
        /// </summary>
        /// <value>The name displayed in the catalog.</value>
        public string CatalogName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Gets the device image.
        /// </summary>
        /// <value>The image to be displayed in the catalog.</value>
        public Image[] DeviceImage
        {
            get { return new[] { Image }; }
        }

        /// <summary>
        /// Lookup order is the neutral culture name, then "en", then an empty string. For example,
        /// with fr-CA the key "fr" is tried first.
        /// </summary>
        public string GetAdditionalDescription(CultureInfo cultureInfo)
        {
            string cultureString = cultureInfo.GetNeutralCulture().Name;
            if (m_additionalDescriptionDictionary.ContainsKey(cultureString))
                return m_additionalDescriptionDictionary[cultureString];
            if (m_additionalDescriptionDictionary.ContainsKey("en"))
                return m_additionalDescriptionDictionary["en"];
            return string.Empty;
        }

        /// <summary>
        /// Same lookup order as the other Get methods, but the last fallback is the device Name
        /// rather than an empty string.
        /// </summary>
        public string GetDescription(CultureInfo cultureInfo)
        {
            string cultureString = cultureInfo.GetNeutralCulture().Name;
            if (m_descriptionDictionary.ContainsKey(cultureString))
                return m_descriptionDictionary[cultureString];
            if (m_descriptionDictionary.ContainsKey("en"))
                return m_descriptionDictionary["en"];
            return Name;
        }

        /// <summary>
        /// Keywords use the same fallback chain as the additional description, ending in an empty
        /// string.
        /// </summary>
        public string GetKeywords(CultureInfo cultureInfo)
        {
            string cultureString = cultureInfo.GetNeutralCulture().Name;
            if (m_keywordsDictionary.ContainsKey(cultureString))
                return m_keywordsDictionary[cultureString];
            if (m_keywordsDictionary.ContainsKey("en"))
                return m_keywordsDictionary["en"];
            return string.Empty;
        }

        public string Category { get; private set; }

        public string Name { get; private set; }

        public Image Image { get; private set; }

        public object CatalogItemData { get; private set; }

        public Type CamType { get; private set; }

        public List<KeyValuePair<object, object>> AdditionalParameterList
        {
            get { return null; }
        }

        public Version MinimumCcwVersion
        {
            get { return null; }
        }

        public Version[] SupportedProjectVersion
        {
            get{return null;}
        }

        #endregion

    }
}
