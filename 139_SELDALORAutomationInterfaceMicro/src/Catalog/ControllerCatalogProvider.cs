using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.ControlInfoCollector;

namespace SELDALOR.AutomationInterface.Micro800.Catalog
{
    /// <summary>
    /// The Micro800 controllers of the catalog: one entry for each controller that the controller
    /// collector loads (the controller information files under the install folder's
    /// ControllerToLoad), with its picture.
    /// </summary>
    [Export(typeof(IDeviceCatalogProvider))]
    public class ControllerCatalogProvider : IDeviceCatalogProvider
    {
        public IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData
        {
            var collector = new Micro800ControllerInfoCollector();
            var infos = collector.GetControllerInfo() ?? new Dictionary<string, XElement>();
            var images = collector.GetControllerImage() ?? new Dictionary<string, Image>();
            var items = new List<IDeviceData>();
            foreach (var info in infos)
            {
                foreach (var controller in info.Value.Descendants(CollectorConstants.ControllerDetailInfoNodeName).Elements(CollectorConstants.ControllerNodeName))
                {
                    Image image;
                    images.TryGetValue(info.Key, out image);
                    items.Add(new Micro800Data(controller, image));
                }
            }
            return items.OfType<T>();
        }
    }
}
