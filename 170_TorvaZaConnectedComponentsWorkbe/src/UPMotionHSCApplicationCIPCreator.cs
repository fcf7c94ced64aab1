/*
 * Keeps the motion/HSC application CIP object, and on controllers that support it the HSC
 * instruction CIP object, in step with HSC modules placed in universal-port slots. Adding a module
 * picks a working mode from controller capabilities, creates each needed object in the device info
 * on first use, then registers the slot as an axis. Removal runs only when VerifyCondition passes,
 * and drops the slot's axis from whichever objects exist. Both objects are found by fixed GUIDs
 * through an overridable device-info accessor.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using InfoModelBase;
    using Micro800DeviceDetailsMetadata;

    internal class UPMotionHSCApplicationCIPCreator : IUPCIPCreator
    {
        /// <summary>
        /// Both conditions must hold: the physical ID must be an HSC type and the controller must
        /// support the HSC configuration page. Otherwise RemoveCIPObject returns without removing
        /// anything.
        /// </summary>
        public bool VerifyCondition(IUPModule upModule)
        {
            bool verifySucceed = PPICDConstants.IsUPHSC((ushort)upModule.PhysicalID) &&
                 SuperTDB.Instance.IsHSCConfigPageSupported;

            return verifySucceed;
        }

        public void AddCIPObject(IUPModule iUp, int slot)
        {
            //if the motion configuration object is not extist, create a object and add it to device.
            eMotionHscMode motionMode;
            // Mode is chosen in this order: instruction-mode controllers get HSCCounting and also
            // an axis in the instruction object; other non-Micro820 controllers get FBMotion;
            // Micro820 gets Identification. Only the first case touches HSCInstructionsCIP.
            if (SuperTDB.Instance.IsHscInstructionModeSupported)
            {
                motionMode = eMotionHscMode.HSCCounting;
                HSCInstructionsCIP hscInstructionsCip = GetHSCInstructionCIPObject();
                if (hscInstructionsCip == null)
                {
                    hscInstructionsCip = new HSCInstructionsCIP();
                    GetDeviceInfo().SetObject(hscInstructionsCip);
                }

                hscInstructionsCip.AddHscAxis(slot, motionMode);
            }
            else if (!SuperTDB.Instance.IsMicro820)
            {
                motionMode = eMotionHscMode.FBMotion;
            }
            else
            {
                motionMode = eMotionHscMode.Identification;
            }
                
            // Every mode also registers the slot in the application object, which is stored on
            // first use so later lookups by GUID find it.
            MotionHSCApplicationCIP motionConfigCip = GetMotionHSCApplicationCIPObject();
            if (motionConfigCip == null)
            {
                motionConfigCip = new MotionHSCApplicationCIP();
                GetDeviceInfo().SetObject(motionConfigCip);
            }                  
            motionConfigCip.AddHscAxis(slot, motionMode);
        }
        public void RemoveCIPObject(IUPModule iUp, int slot)
        {
            if (!VerifyCondition(iUp))
            {
                return;
            }

            RemoveHSCAxis(slot);
        }

        protected virtual IDeviceInfo GetDeviceInfo()
        {
            IDeviceInfo deviceInfo = DeviceInfo.Instance;
            return deviceInfo;
        }

        /// <summary>
        /// Removes the slot from both objects regardless of which mode added it; a missing object
        /// is skipped.
        /// </summary>
        protected virtual void RemoveHSCAxis(int slot)
        {
            MotionHSCApplicationCIP motionConfigCip = GetMotionHSCApplicationCIPObject();

            if (motionConfigCip != null)
            {
                motionConfigCip.RemoveHscAxis(slot);
            }

            HSCInstructionsCIP hscInstructionCip = GetHSCInstructionCIPObject();
            if (hscInstructionCip != null)
            {
                hscInstructionCip.RemoveHscAxis(slot);
            }
        }

        private MotionHSCApplicationCIP GetMotionHSCApplicationCIPObject()
        {
            return GetDeviceInfo().FindObject<MotionHSCApplicationCIP>(SuperTDBConstants.GUID_MotionHSCApplicationCIP);          
        }

        private HSCInstructionsCIP GetHSCInstructionCIPObject()
        {
            return GetDeviceInfo().FindObject<HSCInstructionsCIP>(SuperTDBConstants.GUID_HSCInstructionCIP);          
        }
    }
}
