/*
 * Exposes the graphic terminal catalog to composition as a device catalog provider. The catalog
 * XML resource is parsed, each child of its Devices element becomes a GraphicTerminalData, and
 * callers filter the results by the data type they request. Descriptions, additional descriptions
 * and keywords are looked up per catalog identifier in a fixed en-US culture.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.PVC.Globalization;
using SELDALOR.PVC.vsx;

namespace SELDALOR.AutomationInterface.GraphicTerminal.Catalog
{
    [Export(typeof(IDeviceCatalogProvider))]
    public class PvcCatalogProvider : IDeviceCatalogProvider
    {
        private const string DevicesElementName = "Devices";

        private readonly CatalogDetailsProvider _catalogDetailsProvider = new CatalogDetailsProvider();
        /// <summary>
        /// Fixed culture for every description and keyword lookup, independent of the current
        /// thread's culture.
        /// </summary>
        private readonly CultureInfo _cultureInfo = new CultureInfo("en-US");
        private IEnumerable<XElement> _deviceElements;

        internal CultureInfo CultureInfo { get { return _cultureInfo; } }
        private IEnumerable<XElement> DeviceElements
        {
            get
            {
                // Cached after the first successful lookup, so later calls skip parsing the
                // resource.
                if (_deviceElements != null)
                    return _deviceElements;

                var xCatalog = XElement.Parse(ShellAndIFRes.Catalog);
                var xDevices = xCatalog.Element(XName.Get(DevicesElementName));
                if (xDevices != null)
                {
                    // Elements() is deferred, so the stored sequence is walked afresh on each
                    // enumeration.
                    _deviceElements = xDevices.Elements();
                }
                return _deviceElements;
            }
        }

        public IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData
        {
            // Each element becomes a GraphicTerminalData, so OfType passes everything when T is
            // IGraphicTerminalData or IDeviceData and nothing for unrelated types; the query is
            // deferred and builds new objects on each enumeration.
            return DeviceElements.Select(deviceElement => CreateData(deviceElement, CultureInfo)).OfType<T>();
        }

        internal IEnumerable<IGraphicTerminalData> GetGraphicTerminalCatalogDetails()
        {
            return GetDeviceDetailsOfType<IGraphicTerminalData>();
        }

        private IDeviceData CreateData(XElement e, CultureInfo cultureInfo)
        {
            // Every attribute is copied as a string, keyed by its local name. Id must be present
            // or the indexer throws, and it is removed so that PropertyList holds only the
            // remaining attributes.
            var attributes = e.Attributes().ToDictionary(att => att.Name.LocalName, att => (object)att.Value);
            var catalogId = attributes["Id"].ToString();
            attributes.Remove("Id");

            return new GraphicTerminalData(catalogId)
            {
                PropertyList = attributes,
                Description = _catalogDetailsProvider.GetDeviceDescriptionById(catalogId, cultureInfo),
                AdditionalDescription = _catalogDetailsProvider.GetDeviceAdditionalDescriptionById(catalogId, cultureInfo),
                Keywords = _catalogDetailsProvider.GetDeviceKeywordById(catalogId, cultureInfo)
            };
        }
    }
}
