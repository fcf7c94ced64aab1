/*
 * Read-only view of a device's catalog entry, implemented by DeviceData and used both to create
 * projects and to filter catalog queries.
 */
using System.Drawing;

namespace SELDALOR.AutomationInterface.Types.DeviceInfo
{
    public interface IDeviceData
    {
        string Category { get; }
        string SubCategory { get; }
        string CatalogId { get; }
        string Description { get; }
        Image DeviceImage { get; }
        string AdditionalDescription { get; }
    }
}
