/*
 * Declares a device configuration check that matches offline against online modules under a task
 * token.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public interface ISignatureCrcVerification : IDeviceConfiguration
    {
        bool Match(TaskToken token, IModule offlineModule, IModule onlineModule);
    }
}
