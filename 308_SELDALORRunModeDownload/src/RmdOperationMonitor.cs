/*
 * Keeps four process-wide flags in a singleton: whether an upload/download was started by entering
 * RMC, whether accept/cancel is running, and whether RMC has untested changes or uncommitted
 * changes. The fields are volatile, so a write on one thread is visible to reads on others.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload
{
    public class RmdOperationMonitor : IRmdOperationMonitor
    {
        public static RmdOperationMonitor Instance { get; private set; }

        private volatile bool _isExecuteUploadDownloadByEnterRmc;

        public bool IsExecuteUploadDownlodByEnterRmc
        {
            get { return _isExecuteUploadDownloadByEnterRmc; }
            set { _isExecuteUploadDownloadByEnterRmc = value; }
        }

        private volatile bool _isExecutingZalveliaAcceptCancel;

        public bool IsExecutingZalveliaAcceptCancel
        {
            get { return _isExecutingZalveliaAcceptCancel; }
            set { _isExecutingZalveliaAcceptCancel = value; }
        }

        /// <summary>
        /// Clears only the two operation flags. The change flags are kept, and
        /// RmdFacade.RefreshUntestUncommittedChangesCache sets or clears those.
        /// </summary>
        public void Reset()
        {
            _isExecuteUploadDownloadByEnterRmc = false;
            _isExecutingZalveliaAcceptCancel = false;
        }

        public void ResetIsExecuteUploadDownlodByEnterRmc()
        {
            _isExecuteUploadDownloadByEnterRmc = false;
        }


        static RmdOperationMonitor()
        {
            Instance = new RmdOperationMonitor();
        }

        private RmdOperationMonitor()
        {
        }

        /// <summary>
        /// RmdFacade.RefreshUntestUncommittedChangesCache sets this flag, and
        /// RmdStatusQuerier.IsTestLogicAvailable reads it.
        /// </summary>
        private volatile bool _hasUntestChangesInRmc;
        public bool HasUntestChangesInRmc
        {
            get { return _hasUntestChangesInRmc; }
            set { _hasUntestChangesInRmc = value; }
        }

        private volatile bool _hasUncommittedChangesInRmc;
        public bool HasUncommittedChangesInRmc
        {
            get { return _hasUncommittedChangesInRmc; }
            set { _hasUncommittedChangesInRmc = value; }
        }
    }
}
