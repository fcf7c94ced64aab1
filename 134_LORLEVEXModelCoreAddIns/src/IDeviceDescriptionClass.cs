using System.Runtime.InteropServices;

namespace LORLEVEX.Model.Core.AddIns
{
    /// <summary>
    /// Module data holding the device description read from the device catalog; the catalog data
    /// is looked up through this type (see IDeviceDescriptionCatalogData).
    /// </summary>
    [Guid(DeviceDescriptionClass.IDeviceDescriptionClassGuid)]
    public interface IDeviceDescriptionClass : IModuleData
    {
    }
}
