using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace SELDALOR.CatalogService
{
    /// <summary>
    /// Richer catalog entry with localized text, image sizes, search tags and version limits.
    /// </summary>
    public interface IDeviceCatalogItem2 : IDeviceCatalogItem
    {
        /// <summary>
        /// Text members take a culture so the same item can be shown in several languages.
        /// </summary>
        string CatalogName { get; }

        string GetDescription(CultureInfo cultureInfo);

        string GetAdditionalDescription(CultureInfo cultureInfo);

        /// <summary>
        /// Returns single image representing the catalog item
        /// index 0 = small image
        /// index 1 = normal image
        /// index 2 = large image
        /// </summary>
        Image[] DeviceImage { get; }

        /// <summary>
        /// Returns Search Tags
        /// Multiple keywords separated by comma, if the full text contains comma, it will be enclosed with double quotes.
        /// Example: "[address]", FTMM
        /// </summary>   
        string GetKeywords(CultureInfo cultureInfo);

        /// <summary>
        /// Returns the minimum version requirement for this item to be used on the targeted ccw product
        /// </summary>
        Version MinimumCcwVersion { get; }

        /// <summary>
        /// Returns the supported project versions on which this item shall be functional
        /// </summary>
        Version[] SupportedProjectVersion { get; }

        /// <summary>
        /// Returns the additional parameter which need to be passed from the device catalog to the general device object which in this case is the CCWAddDeviceCommand. 
        /// The return type is a List Of KeyValuePair<object, object>. 
        /// Key<object> will contain either one of the following as pre-defined enum in CommonCatalogServiceUtility Utils.TypeOfAdditionalParameter - CHANGE_PARAMETER, VALIDATION_RESULT.
        /// Value<object> will contain the value that need to be passed. CHANGE_PARAMETER (CommonUtils.ParameterChangeEventArgs). VALIDATION_RESULT (ValidationResultEventArgs)
        /// </summary>
        List<KeyValuePair<object, object>> AdditionalParameterList { get; }
    }
}
