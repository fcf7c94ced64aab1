/*
 * Contract for checking whether a project can be upgraded and running that upgrade.
 */
using TORLELIX.ModelInterface;

namespace TORLELIX.ProjectConverter
{
    public interface IProjectUpgrader
    {
        bool CanDoUpgrade(IDeviceConfiguration srcConfiguration, bool showMsg = true);
        bool Upgrade();
    }
}
