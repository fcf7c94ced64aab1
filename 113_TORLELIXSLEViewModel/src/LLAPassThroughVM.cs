using System.Linq;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;


namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Pass-through block defined by the fixed LLA definition ID below; it removes itself from the
    /// canvas once its last connecting line is gone.
    /// </summary>
    public class LLAPassThroughVM : LLAFunctionBlockVM
    {

        /// <summary>
        /// Key passed to FunctionDefs.GetLLADefinition to select this block's definition.
        /// </summary>
        private const byte PassThroughUniqueID = 4;

        private static ISLEDataManager SLEDataMgr
        {
            get
            {
                // Resolved on every access, so a service registered or replaced later is picked
                // up; the result is null when no ISLEDataManager is registered.
                ISLEDataManager retDataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
                return retDataMgr;
            }
        }

        /// <summary>
        /// LLAPassThroughVM Constructor
        /// </summary>
        /// <param name="instanceID"></param>
        /// <param name="parent"></param>
        public LLAPassThroughVM(int instanceID, VMBase parent)
            : base(new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId, GSRActiveDeviceMetaData.GsrFWRevision, FunctionDefs.GetLLADefinition(PassThroughUniqueID)), instanceID, parent)
        {
        }

        public int Index { get; set; }

        /// <summary>
        /// Reset the LLA.
        /// </summary>
        /// <param name="sender">"Sender of the event". Not necessary for this specific case. May be neede later.</param>
        public void OnConnectLineDelete(VMBase sender)
        {

            var mglLine = sender as ConnectLineVM;

            if (mglLine != null)
            {
                // Only lines that started or ended on this block matter; deletions elsewhere on
                // the canvas are ignored.
                if (mglLine.VMOutput.VMParent.VMID == this.VMID || mglLine.VMInput.VMParent.VMID == this.VMID)
                {
                    // if there are no connected lines
                    if (OutputLines.Count == 0 && InputLines.Count == 0)
                    {
                        // Delete this Function Block from Canvas.
                        this.Delete();
                    }
                }
            }
        }
    }
}
