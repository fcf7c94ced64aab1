/*
 * Handles the real-time clock plug-in. Adding creates no CIP object, and removing an RTC module
 * clears the device's RealTimeClock object, which is found by the RTC file GUID.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    class UPRTCCIPCreator : IUPCIPCreator
    {
        public bool VerifyCondition(IUPModule iUP)
        {
            return PPICDConstants.IsUPRealTimeClock((ushort) iUP.PhysicalID);
        }

        public void AddCIPObject(IUPModule iUP, int slot)
        {
            return;
        }

        public void RemoveCIPObject(IUPModule iUP, int slot)
        {
            // This check is needed because the manager offers every removal to every creator.
            // Without it, removing any module would clear the clock.
            if (VerifyCondition(iUP))
            {
                RemoveRTC();
            }
        }

        protected virtual void RemoveRTC()
        {
            var cipObj = GetDeviceInfo().FindObject<RealTimeClock>(i => i.GetGuid() == SuperTDBConstants.GUID_RTCFile);
            if (cipObj != null)
            {           
                cipObj.Clear();
            }
        }

        private IDeviceInfo GetDeviceInfo()
        {
            return DeviceInfo.Instance;
        }
    }
}
