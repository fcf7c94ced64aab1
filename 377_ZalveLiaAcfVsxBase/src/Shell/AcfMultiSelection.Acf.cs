namespace ZalveLia.Acf.VsxBase.Shell
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Hierarchy;
    using ZalveLia.Acf.VsxBase.Utility;

    /// <summary>
    /// A selection change of the shell read in ACF terms: the selected objects of the new
    /// selection container (<see cref="NewSelection"/>), the ACF selections of the selected tree
    /// items (<see cref="NewHierarchy"/>), and both split by the controller project they belong to
    /// (<see cref="SelectionByProject"/>).
    /// </summary>
    public class AcfMultiSelection
    {
        /// <summary>Hierarchy property that hands out the ACF tree node of an item.</summary>
        private const int AcfNodePropertyId = 0x8001;

        private readonly List<object> _newSelection;
        private readonly List<IAcfSelection> _newHierarchy;
        private Dictionary<IAcfCamProject, AcfMultiSelection> _byProject;

        /// <summary>An empty selection.</summary>
        public AcfMultiSelection()
            : this(new List<object>(), new List<IAcfSelection>())
        {
        }

        /// <summary>The selection as the shell reports it (IVsSelectionEvents.OnSelectionChanged).</summary>
        public AcfMultiSelection(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMisOld, ISelectionContainer pScOld,
                                 IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMisNew, ISelectionContainer pScNew)
            : this(new List<object>(CurrentSelection.GetObjects(pScNew)), ReadHierarchy(pHierNew, itemidNew, pMisNew))
        {
        }

        private AcfMultiSelection(List<object> newSelection, List<IAcfSelection> newHierarchy)
        {
            _newSelection = newSelection;
            _newHierarchy = newHierarchy;
        }

        public ReadOnlyCollection<object> NewSelection
        {
            get { return _newSelection.AsReadOnly(); }
        }

        public ReadOnlyCollection<IAcfSelection> NewHierarchy
        {
            get { return _newHierarchy.AsReadOnly(); }
        }

        /// <summary>The selected tree items grouped by their controller project; items of no project are left out.</summary>
        public IDictionary<IAcfCamProject, AcfMultiSelection> SelectionByProject
        {
            get
            {
                if (_byProject == null)
                {
                    _byProject = new Dictionary<IAcfCamProject, AcfMultiSelection>();
                    foreach (IAcfSelection selection in _newHierarchy)
                    {
                        if (selection.CamProject == null)
                        {
                            continue;
                        }
                        AcfMultiSelection part;
                        if (!_byProject.TryGetValue(selection.CamProject, out part))
                        {
                            part = new AcfMultiSelection();
                            _byProject.Add(selection.CamProject, part);
                        }
                        part._newHierarchy.Add(selection);
                        if (selection.Element != null)
                        {
                            part._newSelection.Add(selection.Element);
                        }
                    }
                }
                return _byProject;
            }
        }

        /// <summary>The selection of a window: its hierarchy item and what its view shows as selected.</summary>
        public static AcfMultiSelection GetWindowFrameSelection(IVsWindowFrame frame)
        {
            if (frame == null)
            {
                return new AcfMultiSelection();
            }
            object hierarchy, itemId, view;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_Hierarchy, out hierarchy);
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_ItemID, out itemId);
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out view);
            uint item = HierarchyId.FromVariant(itemId);
            return new AcfMultiSelection(new List<object>(CurrentSelection.GetObjects(view as ISelectionContainer)),
                                         ReadHierarchy(hierarchy as IVsHierarchy, item, null));
        }

        private static List<IAcfSelection> ReadHierarchy(IVsHierarchy hierarchy, uint itemId, IVsMultiItemSelect multiSelect)
        {
            List<IAcfSelection> result = new List<IAcfSelection>();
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
                        AddSelection(result, item.pHier ?? hierarchy, item.itemid);
                    }
                }
                return result;
            }
            if (itemId != VSConstants.VSITEMID_NIL && itemId != VSConstants.VSITEMID_SELECTION)
            {
                AddSelection(result, hierarchy, itemId);
            }
            return result;
        }

        private static void AddSelection(List<IAcfSelection> result, IVsHierarchy hierarchy, uint itemId)
        {
            if (hierarchy == null)
            {
                return;
            }
            IAcfSelection selection = null;
            HierarchyManager manager = hierarchy as HierarchyManager;
            HierarchyNode node = manager != null ? manager.NodeFromItemId(itemId) : null;
            if (node != null)
            {
                selection = node.GetSelectedNode();
            }
            else
            {
                object treeNode;
                if (ErrorHandler.Succeeded(hierarchy.GetProperty(itemId, AcfNodePropertyId, out treeNode)) && treeNode is IAcfTreeNode)
                {
                    selection = ((IAcfTreeNode)treeNode).Selection;
                }
            }
            if (selection != null)
            {
                result.Add(selection);
            }
        }
    }
}
