/*
 * Enum of four choices for project synchronization: download, upload, cancel, none.
 */
using System.Windows.Forms;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    internal enum ProjOutSynchOption { DownloadProject, UploadProject, Cancel, None }
}
