namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    public abstract partial class HierarchyNode
    {
        private UIHierarchyNode _uiNode;

        /// <summary>The node as the shell's hierarchy windows show it.</summary>
        public UIHierarchyNode UINode
        {
            get { return _uiNode ?? (_uiNode = new UIHierarchyNode(this)); }
        }

        /// <summary>Whether the tree shows only the children that are visible.</summary>
        public bool ShowVisibleChilder { get; set; }

        /// <summary>True when the solution explorer shows this node selected.</summary>
        public bool IsSelected
        {
            get
            {
                IVsUIHierarchyWindow window = UIHierarchyNode.GetSolutionExplorer(ManagerNode);
                uint state;
                return window != null
                    && window.GetItemState(ManagerNode, (uint)HierarchyId, (uint)__VSHIERARCHYITEMSTATE.HIS_Selected, out state) == VSConstants.S_OK
                    && state != 0;
            }
        }

        /// <summary>Selects this node in the solution explorer.</summary>
        public void SelectNode()
        {
            IVsUIHierarchyWindow window = UIHierarchyNode.GetSolutionExplorer(ManagerNode);
            if (window != null)
            {
                ErrorHandler.ThrowOnFailure(window.ExpandItem(ManagerNode, (uint)HierarchyId, EXPANDFLAGS.EXPF_SelectItem));
            }
        }
    }

    /// <summary>
    /// Tells the shell's hierarchy windows that a node was added or deleted, or must be redrawn.
    /// </summary>
    public class UIHierarchyNode
    {
        private readonly HierarchyNode _node;

        internal UIHierarchyNode(HierarchyNode node)
        {
            _node = node;
        }

        public void RaiseAddedEvent()
        {
            HierarchyManager manager = _node.ManagerNode;
            HierarchyNode parent = _node.ParentNode;
            if (manager != null && parent != null)
            {
                int index = parent.Children.IndexOf(_node);
                manager.OnItemAdded(parent, index > 0 ? parent.Children[index - 1] : null, _node);
            }
        }

        public void RaiseDeleteEvent()
        {
            if (_node.ManagerNode != null)
            {
                _node.ManagerNode.OnItemDeleted(_node);
            }
        }

        public void Invalidate()
        {
            if (_node.ManagerNode != null)
            {
                _node.ManagerNode.OnInvalidateItems(_node);
            }
        }

        internal static IVsUIHierarchyWindow GetSolutionExplorer(HierarchyManager manager)
        {
            IVsUIShell shell = manager == null ? null : manager.GetService(typeof(SVsUIShell)) as IVsUIShell;
            IVsWindowFrame frame;
            Guid solutionExplorer = new Guid(ToolWindowGuids80.SolutionExplorer);
            if (shell == null || shell.FindToolWindow(0, ref solutionExplorer, out frame) != VSConstants.S_OK || frame == null)
            {
                return null;
            }
            object view;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out view);
            return view as IVsUIHierarchyWindow;
        }
    }
}
