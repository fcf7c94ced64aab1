/*
 * Clears memory-module data in the shared device info when a universal-port module whose physical
 * ID passes the memory-module check is removed. Adding such a module does nothing. Removal clears
 * the status file's memory-module data first, then the memory module object's own data. Each step
 * is skipped if its object is not found.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using InfoModelBase;
    using Micro800DeviceDetailsMetadata;

    internal class UPMemoryModuleCIPCreator : IUPCIPCreator
    {
        public bool VerifyCondition(IUPModule upModule)
        {
            return PPICDConstants.IsUPMMOrMMRTC((ushort)upModule.PhysicalID);
        }

        public void AddCIPObject(IUPModule upModule, int slot)
        {
            //do noting
        }
		
        public void RemoveCIPObject(IUPModule upModule, int slot)
        {
            if (VerifyCondition(upModule))
            {
                ClearSystemStatus();
                ClearMemoryModule();
            }
        }

        private void ClearMemoryModule()
        {
            MemoryModule moduleInfo = GetDeviceInfo().FindObject<MemoryModule>(SuperTDBConstants.GUID_MemoryModule);
            if (moduleInfo != null)
            {
                moduleInfo.ClearMMData();
            }
        }

        private void ClearSystemStatus()
        {
            SystemStatus systemStatus = GetDeviceInfo().FindObject<SystemStatus>(SuperTDBConstants.GUID_StatusFile);
            if (systemStatus != null)
            {
                systemStatus.ClearDataForMM();
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply another IDeviceInfo in place of the DeviceInfo
        /// singleton that both clear steps search.
        /// </summary>
        protected virtual IDeviceInfo GetDeviceInfo()
        {
            IDeviceInfo deviceInfo = DeviceInfo.Instance;
            return deviceInfo;
        }
    }
}
