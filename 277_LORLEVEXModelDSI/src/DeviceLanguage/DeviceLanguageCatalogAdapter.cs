/*
 * reads a device-language entry from the catalog XML and attaches it to a DsiDeviceLanguageClass.
 * GetCatalogData(XmlNode) walks the entry's child elements and builds a DeviceLanguageCatalogData
 * from them. SetCatalogData stores that object on the target class, and GetCatalogData(object)
 * reads it back.
 */
using System;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    internal class DeviceLanguageCatalogAdapter : ICatalogAdapter
    {
        #region ICatalogAdapter Members

        /// <summary>
        /// auxData must be the DeviceLanguageCatalogData built by GetCatalogData(XmlNode), and
        /// target must be a DsiDeviceLanguageClass; any other type makes the casts throw
        /// InvalidCastException.
        /// </summary>
        public void SetCatalogData(object auxData, object target)
        {
            var classType = (DsiDeviceLanguageClass)target;
            classType.CatalogData = (DeviceLanguageCatalogData)auxData;
        }

        public object GetCatalogData(System.Xml.XmlNode sourceData)
        {
            var data = new DeviceLanguageCatalogData();

            // only direct children are read, in document order; unknown element names are ignored,
            // and a repeated LanguageParameter or Supported element overwrites the earlier value.
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                switch (node.Name)
                {
                    case "LanguageParameter":
                        data.LanguageParameter = Math2.ParseIntegerUShort(node.InnerText);
                        break;
                    case "StdDrvLanguage":
                        // each StdDrvLanguage element adds one pair: its text is the parameter
                        // value and its EnumValue attribute is the language, so <StdDrvLanguage
                        // EnumValue="2">5</StdDrvLanguage> adds (5, language 2); the attribute
                        // value is cut to a byte first, so 258 also gives language 2.
                        int languageValue = Math2.ParseIntegerInt(node.InnerText);
                        StdDriveLanguage language = (StdDriveLanguage)(byte)(Math2.ParseIntegerInt(node.Attributes["EnumValue"].Value));
                        data.LanguageValues.Add(new Tuple<int, StdDriveLanguage>(languageValue, language));
                        break;
                    case "Supported":
                        data.IsSupported = bool.Parse(node.InnerText);
                        break;
                    // the element only has to be present; its text is not read.
                    case "TransposeParameterValues":
                        data.TransposeParameterValues = true;
                        break;
                    default:
                        break;
                }
            }
            return data;
        }


        public object GetCatalogData(object target)
        {
            return ((DsiDeviceLanguageClass)target).CatalogData;
        }

        #endregion
    }

}
