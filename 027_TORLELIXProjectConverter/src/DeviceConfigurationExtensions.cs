using System;
using TORLELIX.ModelInterface;
using TORLELIX.Utility;

namespace TORLELIX.ProjectConverter
{
    public static class DeviceConfigurationExtensions
    {
        #region Private Fields

        private const ushort SafetyFileInstanceChangedVersion = 8;

        private const ushort SafetyFileInstanceChangeIncrement = 256;

        #endregion

        #region Public Methods

        public static void MergeTo(this IDeviceConfiguration srcConfiguration, IDeviceConfiguration desConfiguration)
        {
            if (srcConfiguration == null || desConfiguration == null)
            {
                throw new ArgumentNullException();
            }

            foreach (var srcConfigObj in srcConfiguration.DeviceConfig)
            {
                var destConfigObj = desConfiguration.GetCIPObj(srcConfigObj.Key);
                if (destConfigObj != null)
                {
                    srcConfigObj.MergeTo(destConfigObj);
                }
            }

            // For GuardLogix A64/5570/A64m, fwRev:7, there is NO SAFETY files,
            // we need update the version and using the device configuratiion file of GuardLogix V2
            if (srcConfiguration.MetaData.GsrFWRevision.MajorRev < SafetyFileInstanceChangedVersion &&
                desConfiguration.MetaData.GsrFWRevision.MajorRev >= SafetyFileInstanceChangedVersion)
            {
                // Then need to upgrade InstanceID of SafetyConfig files for GuardLogixA64 and it is the same as GuardLogix V2. 
                foreach (var srcConfigObj in srcConfiguration.SafetyConfig)
                {
                    srcConfigObj.InstanceID += SafetyFileInstanceChangeIncrement;

                    var destConfigObj = desConfiguration.GetCIPObj(srcConfigObj.Key);
                    if (destConfigObj != null)
                    {
                        srcConfigObj.MergeTo(destConfigObj);
                    }

                    srcConfigObj.InstanceID -= SafetyFileInstanceChangeIncrement;
                }
            }
        }

        public static void UpgradeConfiguration(this IDeviceConfiguration devConfig, Action<IDeviceConfiguration> upgradeAction)
        {
            upgradeAction?.Invoke(devConfig);
        }

        public static MajorMinorRevision GetFwRevision(this IDeviceConfiguration devConfig)
        {
            return devConfig.MetaData.GsrFWRevision;
        }

        public static string GetFwRevisionString(this IDeviceConfiguration devConfig)
        {
            var ver = GetFwRevision(devConfig);
            return ver.MajorRev.ToString();
        }
        #endregion
    }
}
