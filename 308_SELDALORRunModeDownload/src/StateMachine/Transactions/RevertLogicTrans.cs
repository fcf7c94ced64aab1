/*
 * Declares the revert-logic transaction, which adds nothing to TransactionBase beyond passing the
 * state manager to its constructor. Its preconditions, execution and failure handling are
 * therefore whatever TransactionBase provides.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalveLia.ObviFen.Internal;
using ZalveLia.ObviFen;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using ZalveLia.VisualStudio.Util;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Logger;
using SELDALOR.TransactionManager;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;


namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    internal class RevertLogicTrans : TransactionBase
    {
        public RevertLogicTrans(IStateMgr stateMgr) : base(stateMgr) { }
    }
}
