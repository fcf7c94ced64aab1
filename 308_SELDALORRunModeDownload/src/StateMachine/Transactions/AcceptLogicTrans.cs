using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalveLia.ZalveLia5.Internal;
using ZalveLia.ZalveLia5;
using ZalveLia.ZalveLia5.Aam;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Service;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Aam;
using ZalveLia.Acf.SolutionTree.Aam;
using ZalveLia.JALRITO.ClientBase.ActivationManager;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using ZalveLia.VisualStudio.Util;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Logger;
using SELDALOR.TransactionManager;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// Transaction for the accept-logic user action. It adds nothing to TransactionBase; the base
    /// class does all the work.
    /// </summary>
    internal class AcceptLogicTrans : TransactionBase
    {
        /// <summary>
        /// The state manager is passed on so the base class can drive state changes.
        /// </summary>
        public AcceptLogicTrans(IStateMgr stateMgr) : base(stateMgr) { }
    }
}
