/*
 * Abstract base holding a device's catalog data. Category and catalog id are fixed at
 * construction, and only subclasses can set the subcategory; the other fields can be assigned
 * freely.
 */
using System.Drawing;

namespace SELDALOR.AutomationInterface.Types.DeviceInfo
{
    public abstract class DeviceData : IDeviceData
    {
        protected DeviceData(string category, string catalogId)
        {
            Category = category;
            CatalogId = catalogId;
        }

        public string Category { get; }

        public virtual string SubCategory { get; protected set; }

        public string CatalogId { get; }

        public string Description { get; set; }

        public Image DeviceImage { get; set; }

        public string AdditionalDescription { get; set; }
    }
}
