namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    using System;
    using System.Xml;
    using Model.Core;
    using StdDrive;
    using Utilities;

    /// <summary>
    /// Moves the language settings between catalog XML and the device language class; both target
    /// casts throw if given any other type.
    /// </summary>
    internal class DeviceLanguageCatalogAdapter : ICatalogAdapter
    {
        /// <summary>
        /// Sets catalog specific information.  
        /// </summary>
        /// <param name="auxData">
        /// A ICloneable that should match the return value from the InspectXmlData function.
        /// </param>
        /// <param name="target">
        /// The object to set the data to.
        /// </param>
        public void SetCatalogData(object auxData, object target)
        {
            ((DpiDeviceLanguageClass)target).CatalogData = (DeviceLanguageCatalogData)auxData;
        }

        /// <summary>
        /// Returns xml related data from the subobject used during UDC loading
        /// </summary>
        /// <param name="sourceData">
        /// The xml data being loaded.
        /// </param>
        /// <returns>
        /// An ICloneable object representing the updated data.  The updated data will only contain
        /// node elements defined by this data implementation.
        /// </returns>
        public object GetCatalogData(XmlNode sourceData)
        {
            var data = new DeviceLanguageCatalogData();
            // Child elements with other names are skipped, and a missing element leaves that field
            // at its default.
            foreach (XmlNode child in sourceData.ChildNodes)
            {
                switch (child.Name)
                {
                    case "LanguageParameter":
                        data.LanguageParameter = Math2.ParseIntegerUShort(child.InnerText);
                        break;

                    case "StdDrvLanguage":
                        var paramNum = Math2.ParseIntegerInt(child.InnerText);
                        // A StdDrvLanguage element without an EnumValue attribute gives a null
                        // attribute here and throws.
                        var enumValue = Math2.ParseIntegerInt(child.Attributes["EnumValue"].Value);
                        // The enum value is narrowed to a byte, so for example 258 becomes 2;
                        // adding a language that is already present throws if ParameterLanguages
                        // is a dictionary.
                        data.ParameterLanguages.Add((StdDriveLanguage)(byte)enumValue, paramNum);
                        break;
                }
            }

            return data;
        }

        /// <summary>
        /// Returns xml related data from the subobject used during changed data saves.
        /// </summary>
        /// <param name="target">
        /// The object with the updated data
        /// </param>
        /// <returns>
        /// An ICloneable object representing the updated data.  The updated data will only contain
        /// node elements defined by this data implementation.
        /// </returns>
        public object GetCatalogData(object target)
        {
            return ((DpiDeviceLanguageClass)target).CatalogData;
        }
    }
}
