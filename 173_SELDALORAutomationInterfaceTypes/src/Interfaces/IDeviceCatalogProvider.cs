/*
 * Returns the catalog's device entries of a given IDeviceData type.
 */
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Types.Interfaces
{
    public interface IDeviceCatalogProvider
    {
        IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData;
    }
}
