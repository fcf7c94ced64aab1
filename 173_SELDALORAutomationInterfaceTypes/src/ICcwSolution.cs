/*
 * Disposable solution contract that lists its projects as CcwProjectBase and exposes a device
 * catalog. Its Closing event is what CcwProjectBase subscribes to in its constructor, so projects
 * save on close by default.
 */
using System;
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;

namespace SELDALOR.AutomationInterface.Types
{
    public interface ICcwSolution : IDisposable
    {
        string SolutionName { get; }
        string SolutionPath { get; }
        IList<CcwProjectBase> Projects { get; }
        IDeviceCatalogProvider DeviceCatalogProvider { get; }
        event EventHandler Closing;
        void Close();
        void Save();
        CcwProjectBase CreateCcwProject(IDeviceData catalogData);
    }
}
