/*
 * An LLB-lane pass-through node: an LLBFunctionBlockVM that builds its own toolbox data from the
 * active device metadata, and removes itself once it has no input or output lines left.
 */
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    public class LLBPassThroughVM : LLBFunctionBlockVM
    {
        #region Attributes

        private const byte PassThroughFunctionType = 4;

        private static ISLEDataManager SLEDataMgr
        {
            get 
            { 
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; 
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the ToolboxItemData from the device catalog id, the firmware revision and the
        /// LLB definition chosen by PassThroughFunctionType, so callers only supply an instance id
        /// and a parent.
        /// </summary>
        public LLBPassThroughVM(int instanceID, VMBase parent)
            : base(new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId, GSRActiveDeviceMetaData.GsrFWRevision, FunctionDefs.GetLLBDefinition(PassThroughFunctionType)), instanceID, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Responds only when sender is a ConnectLineVM with this block at either end. It then
        /// calls Delete only when both OutputLines and InputLines are empty, so a pass-through that
        /// still has any line is kept.
        /// </summary>
        public void OnConnectLineDelete(VMBase sender)
        {
            ConnectLineVM tempVm = sender as ConnectLineVM;
            if (tempVm != null)
            {
                if (((tempVm.VMOutput.VMParent).VMID == VMID) || ((tempVm.VMInput.VMParent).VMID == VMID))
                {
                    if (OutputLines.Count == 0 && InputLines.Count == 0)
                    {
                        Delete();
                    }
                }
            }
        }

        #endregion

    }
}
