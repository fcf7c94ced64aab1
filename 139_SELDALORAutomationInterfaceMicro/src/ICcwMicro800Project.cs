/*
 * Extends a CCW project with its Micro800 configuration manager and the project version number.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.Micro800.Types
{
    public interface ICcwMicro800Project : ICcwProject
    {
        IMicro800ConfigurationManager ConfigurationManager { get; }

        int ProjectVersion { get; }
    }
}
