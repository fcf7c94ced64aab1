/*
 * Internal factory contract that makes a project for a solution, either new from device data or
 * opened from a name and path, with a supplied guid.
 */
using System;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Types.Interfaces
{
    interface ICcwProjectFactory
    {
        CcwProjectBase CreateCcwProject(ICcwSolution solution, IDeviceData deviceData, Guid projectGuid);

        CcwProjectBase OpenCcwProject(ICcwSolution solution, string projectName, string projectPath, Guid projectGuid);
    }
}
