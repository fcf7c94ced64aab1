/*
 * A navigation link that acts like a double-click on a solution tree node: GoToLink selects Node
 * and then sends the hierarchy window's double-click command for the node's item id.
 */
using System;

using System.Linq.Expressions;

using EnvDTE;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DeviceView.Navigation
{
    public class DoubleClickLink : NavigationLink
    {
        #region Fields

        IAcfTreeNode _node;

        #endregion

        #region Properties

        public IAcfTreeNode Node
        {
            get
            {
                return _node;
            }
            set
            {
                if (_node != value)
                {
                    _node = value;
                    NotifyPropertyChanged(() => Node);
                }
            }
        }

        #endregion

        #region Methods

        public override void GoToLink()
        {
            Node.Select();
            // Node must be set before GoToLink runs; this command group holds the hierarchy window
            // command ids used below.
            Guid cmdGroup = VSConstants.GUID_VsUIHierarchyWindowCmds;
            var hierarchy = Node.Hierarchy as IVsUIHierarchy;
            // When the node's hierarchy does not implement IVsUIHierarchy, the command is skipped
            // and only the selection takes effect.
            if (hierarchy != null)
            {
                hierarchy.ExecCommand(Node.ItemId, ref cmdGroup, (uint)VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_DoubleClick, 0, IntPtr.Zero, IntPtr.Zero);
            }
        }

        #endregion
    }
}
