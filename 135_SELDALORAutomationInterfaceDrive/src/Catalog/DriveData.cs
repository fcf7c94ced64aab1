/*
 * Wraps one catalog device node as drive data. It copies the node's image and picks the
 * description, additional description and keywords for the given culture's language. Any text with
 * no entry for that language is left empty.
 */
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using LORLEVEX.Model.Core;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace SELDALOR.AutomationInterface.Drive.Catalog
{
    class DriveData : DeviceData, IDriveData
    {
        internal DriveData(INewDeviceData nodeData, CultureInfo culture)
            :base(nodeData.Classification,nodeData.Name)
        {
            CatalogItem = nodeData;
            AdditionalDescription = GetCultureSpecificDetails(nodeData.AdditionalDescriptionDictionary, culture);
            Description = GetCultureSpecificDetails(nodeData.DescriptionDictionary, culture);
            Keywords = GetCultureSpecificDetails(nodeData.KeywordDictionary, culture);
            DeviceImage = nodeData.Image;
        }

        /// <summary>
        /// Keys are two-letter language codes, so en-US looks up "en". A missing key gives
        /// string.Empty rather than null.
        /// </summary>
        private static string GetCultureSpecificDetails(IDictionary<string, string> detailsDictionary, CultureInfo culture)
        {
            string description;
            return !detailsDictionary.TryGetValue(culture.TwoLetterISOLanguageName, out description) ? string.Empty : description;
        }


        /// <summary>
        /// Keeps the source node so the project factory can later create a node from it and export
        /// it.
        /// </summary>
        public INewDeviceData CatalogItem { get; private set; }

        public Dictionary<string, object> PropertyList { get; private set; }

        public string Keywords { get; private set; }
    }
}
