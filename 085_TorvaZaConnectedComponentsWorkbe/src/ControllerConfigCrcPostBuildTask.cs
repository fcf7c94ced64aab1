/*
 * After a build, regenerates the CRC entries of the miscellaneous configuration object and writes
 * the device info back. This happens only when SuperTDB.Instance reports
 * IsControllerConfigCrcSupported. Because the class is exported as a post-build task, the build
 * manager runs it only after a build with no errors.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask {
    using System.ComponentModel.Composition;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using SELDALOR.Micro800.Globalization;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

    [Export(typeof(ICCWPostBuildTask))]
    public class ControllerConfigCrcPostBuildTask : ICCWPostBuildTask
    {
        public void Execute()
        {
            if (SuperTDB.Instance.IsControllerConfigCrcSupported)
            {
                var miscObj = DeviceInfo.Instance.FindObject<MiscellaneousConfiguration>(SuperTDBConstants.GUID_MiscellaneousConfig);
                miscObj.GenerateCrcEntries(DeviceInfo.Instance);
                // Write runs after GenerateCrcEntries so that the saved device info includes the
                // new entries.
                DeviceInfo.Instance.Write();
            }
        }
    }
}
