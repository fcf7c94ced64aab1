/*
 * Adds and removes per-channel trim pot entries in the device's single TrimPot CIP object for a
 * plug-in slot. Adding reads the module again from SuperTDB by vendor, physical ID and revision.
 * It does nothing unless that lookup yields an IUPTrimPot and the TrimPot object exists.
 */
using System;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    class UPTrimPotCIPCreator : IUPCIPCreator
    {
        public bool VerifyCondition(IUPModule upModule)
        {
            return PPICDConstants.IsUPTrimPot((UInt16) upModule.PhysicalID);
        }

        public void AddCIPObject(IUPModule upModule, int slot)
        {
            var upTrimPot = GetUPTrimPotObject(upModule);
            var cipObject = GetTrimPortCipObject();
            AddTrimPotData(slot, cipObject, upTrimPot);
        }

        private void AddTrimPotData(int slot, TrimPot trimPotCip, IUPTrimPot upTrimPot)
        {
            if (trimPotCip!=null && upTrimPot!=null)
            {
                // One entry is added per input channel. For example, a module with 2 input
                // channels in slot 1 adds (1, 0) and (1, 1).
                for (int i = 0; i < upTrimPot.NumInputChan; i++)
                {
                    trimPotCip.AddNewTrimPotData((ushort) slot, (ushort) i);
                }
            }
            
        }

        private IUPTrimPot GetUPTrimPotObject(IUPModule upModule)
        {
            return GetUPModule((ushort) upModule.VendorID, (ushort) upModule.PhysicalID, (ushort) upModule.ModuleRev) as IUPTrimPot;
        }

        /// <summary>
        /// Virtual so that a subclass can replace the catalog lookup.
        /// </summary>
        protected virtual IUPModule GetUPModule(UInt16 venderID, UInt16 physicalID, UInt16 revision)
        {
            return SuperTDB.Instance.GetUPModule(venderID, physicalID, revision);
        }

        private TrimPot GetTrimPortCipObject()
        {
            return GetDeviceInfo().FindObject<TrimPot>(i => i.GetGuid() == SuperTDBConstants.GUID_TrimPot);
        }

        protected virtual IDeviceInfo GetDeviceInfo()
        {
            return DeviceInfo.Instance;
        }

        public void RemoveCIPObject(IUPModule iUP, int slot)
        {
            var trimPotObj = GetTrimPortCipObject();
            if (trimPotObj != null)
            {
                // Removes all of the slot's entries without checking the module type, because the
                // manager passes every deletion to every creator.
                trimPotObj.RemoveTrimPotData(slot);                
            }
        }
    }
}
