namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Shell;

    /// <summary>
    /// Follows the shell's selection: keeps the last one as <see cref="CurrentSelection"/> for the
    /// packages, and raises <see cref="SelectionChanged"/> with the selected nodes of our own
    /// hierarchies.
    /// </summary>
    public class SelectionNodeListener : IVsSelectionEvents, IDisposable
    {
        private static AcfMultiSelection _currentSelection = new AcfMultiSelection();
        private readonly IVsMonitorSelection _monitor;
        private uint _cookie;

        public SelectionNodeListener(IServiceProvider serviceProvider)
        {
            _monitor = serviceProvider != null ? serviceProvider.GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection : null;
            if (_monitor != null)
            {
                ErrorHandler.ThrowOnFailure(_monitor.AdviseSelectionEvents(this, out _cookie));
            }
        }

        /// <summary>The last selection of the shell (empty before the first change).</summary>
        public static AcfMultiSelection CurrentSelection
        {
            get { return _currentSelection; }
        }

        public event Action<HierarchyNode[]> SelectionChanged;

        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld,
                                      IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
        {
            _currentSelection = new AcfMultiSelection(pHierOld, itemidOld, pMISOld, pSCOld, pHierNew, itemidNew, pMISNew, pSCNew);
            Action<HierarchyNode[]> handler = SelectionChanged;
            if (handler != null)
            {
                handler(SelectedNodes(pHierNew, itemidNew, pMISNew));
            }
            return VSConstants.S_OK;
        }

        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            return VSConstants.S_OK;
        }

        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        public void Dispose()
        {
            if (_monitor != null && _cookie != 0)
            {
                _monitor.UnadviseSelectionEvents(_cookie);
                _cookie = 0;
            }
        }

        private static HierarchyNode[] SelectedNodes(IVsHierarchy hierarchy, uint itemId, IVsMultiItemSelect multiSelect)
        {
            List<HierarchyNode> nodes = new List<HierarchyNode>();
            if (multiSelect != null)
            {
                uint count;
                int single;
                if (ErrorHandler.Succeeded(multiSelect.GetSelectionInfo(out count, out single)) && count > 0)
                {
                    VSITEMSELECTION[] items = new VSITEMSELECTION[count];
                    ErrorHandler.ThrowOnFailure(multiSelect.GetSelectedItems(0, count, items));
                    foreach (VSITEMSELECTION item in items)
                    {
                        AddNode(nodes, item.pHier ?? hierarchy, item.itemid);
                    }
                }
            }
            else
            {
                AddNode(nodes, hierarchy, itemId);
            }
            return nodes.ToArray();
        }

        private static void AddNode(List<HierarchyNode> nodes, IVsHierarchy hierarchy, uint itemId)
        {
            HierarchyManager manager = hierarchy as HierarchyManager;
            HierarchyNode node = manager != null ? manager.NodeFromItemId(itemId) : null;
            if (node != null)
            {
                nodes.Add(node);
            }
        }
    }
}
