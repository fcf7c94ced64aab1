namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using IOleDataObject = Microsoft.VisualStudio.OLE.Interop.IDataObject;
    using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

    /// <summary>
    /// The items of a project as the shell handles them: documents (open, reopen, add), deletes,
    /// drags from and drops onto nodes and the start of a debug session. Each step asks a virtual hook that the
    /// concrete project overrides; by default items are neither added, deleted, dragged nor dropped.
    /// </summary>
    public abstract partial class ProjectManager : IVsProject3, IVsHierarchyDeleteHandler, IVsHierarchyDropDataTarget, IVsHierarchyDropDataSource2
    {
        private IOleDataObject _dragData;

        #region hooks

        /// <summary>The state of the Delete command for the selected nodes; disabled by default.</summary>
        protected virtual void QueryDelete(HierarchyNode node, NodeMenuCommand command)
        {
            command.Enabled = false;
        }

        [QueryCommand(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Delete)]
        private void DeleteQuery(HierarchyNode node, NodeMenuCommand command)
        {
            QueryDelete(node, command);
        }

        /// <summary>Fills the data of a drag that starts at the nodes; false when they can't be dragged.</summary>
        protected virtual bool GetDropDataObjectInfo(DataObject dataObject, IList<HierarchyNode> nodes)
        {
            return false;
        }

        /// <summary>Sets the effect of a drag over a node; none by default.</summary>
        protected virtual void OnDragOver(DataObject dataObject, HierarchyNode node, uint grfKeyState, ref uint pdwEffect)
        {
            pdwEffect = 0;
        }

        /// <summary>Takes the data dropped onto a node; nothing by default.</summary>
        protected virtual void OnDragDrop(DataObject dataObject, HierarchyNode node, uint grfKeyState, ref uint pdwEffect)
        {
            pdwEffect = 0;
        }

        /// <summary>Whether a debug session may start for this project.</summary>
        public virtual bool QueryDebugLaunch()
        {
            return true;
        }

        public virtual int OnBeforeDebugLaunch()
        {
            return VSConstants.S_OK;
        }

        /// <summary>Starts the debug session of this project; nothing to start by default.</summary>
        public virtual int OnDebugLauch()
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>Fills the images of the node icons.</summary>
        protected virtual void InitImages(ImageList list)
        {
        }

        #endregion

        private ImageList _images;

        /// <summary>The images of the node icons (IconIndex values index it).</summary>
        public ImageList ImageList
        {
            get
            {
                if (_images == null)
                {
                    _images = new ImageList();
                    InitImages(_images);
                }
                return _images;
            }
        }

        public override int GetProperty(uint itemid, int propid, out object pvar)
        {
            if (itemid == VSConstants.VSITEMID_ROOT && propid == (int)__VSHPROPID.VSHPROPID_IconImgList)
            {
                pvar = unchecked((int)ImageList.Handle);
                return VSConstants.S_OK;
            }
            return base.GetProperty(itemid, propid, out pvar);
        }

        #region IVsProject3

        public virtual int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid)
        {
            uint id;
            pfFound = ErrorHandler.Succeeded(ParseCanonicalName(pszMkDocument, out id)) ? 1 : 0;
            pitemid = pfFound != 0 ? id : VSConstants.VSITEMID_NIL;
            if (pdwPriority != null && pdwPriority.Length > 0)
            {
                pdwPriority[0] = pfFound != 0 ? VSDOCUMENTPRIORITY.DP_Standard : VSDOCUMENTPRIORITY.DP_Unsupported;
            }
            return VSConstants.S_OK;
        }

        public virtual int GetMkDocument(uint itemid, out string pbstrMkDocument)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pbstrMkDocument = node != null ? node.GetMkDocument() : null;
            return pbstrMkDocument != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        public virtual int OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            ppWindowFrame = null;
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            node.OpenEditor(ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame);
            return VSConstants.S_OK;
        }

        public virtual int OpenItemWithSpecific(uint itemid, uint grfEditorFlags, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            ppWindowFrame = null;
            HierarchyNode node = NodeFromItemId(itemid);
            DocumentManager manager = node != null ? node.GetDocumentManager() : null;
            if (manager == null)
            {
                return VSConstants.E_NOTIMPL;
            }
            return manager.OpenWithSpecific(grfEditorFlags, ref rguidEditorType, pszPhysicalView, ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame, WindowFrameShowAction.Show);
        }

        public virtual int ReopenItem(uint itemid, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            return OpenItemWithSpecific(itemid, 0, ref rguidEditorType, pszPhysicalView, ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame);
        }

        public virtual int GetItemContext(uint itemid, out IOleServiceProvider ppSP)
        {
            ppSP = null;
            return VSConstants.S_OK;
        }

        public virtual int GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName)
        {
            pbstrItemName = null;
            HierarchyNode node = NodeFromItemId(itemidLoc);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            node.GenerateUniqueItemName(pszExt, pszSuggestedRoot, out pbstrItemName);
            return VSConstants.S_OK;
        }

        /// <summary>Adds items (files) to a node; a concrete project decides how. Not supported by default.</summary>
        public virtual int AddItem(uint itemIdLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult)
        {
            if (pResult != null && pResult.Length > 0)
            {
                pResult[0] = VSADDRESULT.ADDRESULT_Failure;
            }
            return VSConstants.E_NOTIMPL;
        }

        public virtual int AddItemWithSpecific(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, uint grfEditorFlags, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, VSADDRESULT[] pResult)
        {
            return AddItem(itemidLoc, dwAddItemOperation, pszItemName, cFilesToOpen, rgpszFilesToOpen, hwndDlgOwner, pResult);
        }

        public virtual int RemoveItem(uint dwReserved, uint itemid, out int pfResult)
        {
            pfResult = 0;
            return DeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject, itemid);
        }

        public virtual int TransferItem(string pszMkDocumentOld, string pszMkDocumentNew, IVsWindowFrame punkWindowFrame)
        {
            return VSConstants.E_NOTIMPL;
        }

        #endregion

        #region IVsHierarchyDeleteHandler

        /// <summary>Whether the node of the item id may be deleted; not by default.</summary>
        public virtual int QueryDeleteItem(uint dwDelItemOp, uint itemid, out int pfCanDelete)
        {
            pfCanDelete = 0;
            return VSConstants.S_OK;
        }

        /// <summary>Takes the node of the item id out of the project.</summary>
        public virtual int DeleteItem(uint dwDelItemOp, uint itemid)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || node.ParentNode == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            node.ParentNode.RemoveChild(node, true);
            SetDirty();
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsHierarchyDropDataSource2

        /// <summary>Starts a drag of the selected nodes when the project fills data for them.</summary>
        public int GetDropInfo(out uint pdwOKEffects, out IOleDataObject ppDataObject, out IDropSource ppDropSource)
        {
            pdwOKEffects = 0;
            ppDataObject = null;
            ppDropSource = null;
            IList<HierarchyNode> nodes = GetSelectedNodes();
            DataObject data = new DataObject();
            if (nodes.Count == 0 || !GetDropDataObjectInfo(data, nodes))
            {
                return VSConstants.E_NOTIMPL;
            }
            const uint copyOrMove = 1 | 2;
            pdwOKEffects = copyOrMove;
            ppDataObject = new OleDataObject(data);
            return VSConstants.S_OK;
        }

        public int OnDropNotify(int fDropped, uint dwEffects)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeDropNotify(IOleDataObject o, uint dwEffect, out int pfCancelDrop)
        {
            pfCancelDrop = 0;
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>The data of a drag: the project's own data object when the drag started in this process.</summary>
        private static DataObject ToDataObject(IOleDataObject data)
        {
            OleDataObject own = data as OleDataObject;
            return own != null ? own.Data : new DataObject(data);
        }

        #region IVsHierarchyDropDataTarget

        public int DragEnter(IOleDataObject pDataObject, uint grfKeyState, uint itemid, ref uint pdwEffect)
        {
            _dragData = pDataObject;
            return DragOver(grfKeyState, itemid, ref pdwEffect);
        }

        public int DragOver(uint grfKeyState, uint itemid, ref uint pdwEffect)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || _dragData == null)
            {
                pdwEffect = 0;
                return VSConstants.S_OK;
            }
            OnDragOver(ToDataObject(_dragData), node, grfKeyState, ref pdwEffect);
            return VSConstants.S_OK;
        }

        public int DragLeave()
        {
            _dragData = null;
            return VSConstants.S_OK;
        }

        public int Drop(IOleDataObject pDataObject, uint grfKeyState, uint itemid, ref uint pdwEffect)
        {
            _dragData = null;
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || pDataObject == null)
            {
                pdwEffect = 0;
                return VSConstants.S_OK;
            }
            OnDragDrop(ToDataObject(pDataObject), node, grfKeyState, ref pdwEffect);
            return VSConstants.S_OK;
        }

        #endregion
    }
}
