using ZalveLia.ObviFen.Internal.Control;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// The transaction to check
    /// 
    /// </summary>
    class CrcMatchTransaction : ProjSynchupTransaction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stateMgr"></param>
        public CrcMatchTransaction(IStateMgr stateMgr) : base(stateMgr) { }

        /// <summary>
        /// Check if the project content matches between the project & controller.
        /// 
        /// </summary>
        protected virtual bool IsCrcMatchWithController()
        {
            // Compares the previous, compiled and running images; a match lets run mode change go
            // ahead without a sync.
            return RmdUtilities.IsCrcMatchWithController(PreviousImageInfo, CompiledImageInfo, RunningImageInfo);
        }

        /// <summary>
        /// Overridden so that ProjSynchupTransaction offers its sync dialog only when the images
        /// differ.
        /// </summary>
        protected override bool IsRmcAvailable
        {
            get
            {
                return IsCrcMatchWithController();
            }
        }
    }
}
