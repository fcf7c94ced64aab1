namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Opens the document of a node in an editor and keeps the running document table in step
    /// with the node (renames, captions).
    /// </summary>
    public abstract class DocumentManager
    {
        protected DocumentManager(HierarchyNode node)
        {
            Node = node;
        }

        public HierarchyNode Node { get; private set; }

        /// <summary>Opens the node's document with the given editor and logical view.</summary>
        public abstract int OpenWithSpecific(uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView,
                                             IntPtr docDataExisting, out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction);

        /// <summary>Applies the show action to a frame that was just opened.</summary>
        protected static int ShowFrame(IVsWindowFrame frame, WindowFrameShowAction action)
        {
            if (frame == null)
            {
                return VSConstants.S_OK;
            }
            switch (action)
            {
                case WindowFrameShowAction.Show:
                case WindowFrameShowAction.Open:
                    return frame.Show();
                case WindowFrameShowAction.ShowNoActivate:
                    return frame.ShowNoActivate();
                case WindowFrameShowAction.Hide:
                    return frame.Hide();
                default:
                    return VSConstants.S_OK;
            }
        }

        /// <summary>
        /// Renames an open document in the running document table. False when the document is not
        /// open (nothing to rename).
        /// </summary>
        /// <summary>The caption of the window's owner: the caption of the hierarchy's root.</summary>
        protected virtual string GetOwnerCaption()
        {
            return Node.ManagerNode != null ? Node.ManagerNode.HierarchyRoot.Caption : null;
        }

        /// <summary>The moniker under which the document of the node is opened.</summary>
        protected virtual string GetUriForDocument()
        {
            return Node.GetMkDocument();
        }

        /// <summary>Closes the window of the node's document when one is open; S_OK when none is.</summary>
        public virtual int Close(__FRAMECLOSE closeFlag)
        {
            IVsUIShellOpenDocument openDocument = Node.ManagerNode == null ? null
                : Node.ManagerNode.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            if (openDocument == null)
            {
                return VSConstants.S_OK;
            }
            Guid logicalView = Guid.Empty;
            IVsUIHierarchy hierarchy;
            uint[] itemId = new uint[1];
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider provider;
            IVsWindowFrame frame;
            int open;
            ErrorHandler.ThrowOnFailure(openDocument.IsDocumentOpen(null, 0, GetUriForDocument(), ref logicalView,
                (uint)__VSIDOFLAGS.IDO_IgnoreLogicalView, out hierarchy, itemId, out frame, out open));
            return open != 0 && frame != null ? frame.CloseFrame((uint)closeFlag) : VSConstants.S_OK;
        }

        /// <summary>Saves the node's open document; with saveIfDirty only when it has changes.</summary>
        public virtual void Save(bool saveIfDirty)
        {
            IVsSolution solution = Node.ManagerNode == null ? null : Node.ManagerNode.GetService(typeof(SVsSolution)) as IVsSolution;
            if (solution != null && Node.DocCookie != 0)
            {
                __VSSLNSAVEOPTIONS options = saveIfDirty ? __VSSLNSAVEOPTIONS.SLNSAVEOPT_SaveIfDirty : __VSSLNSAVEOPTIONS.SLNSAVEOPT_ForceSave;
                ErrorHandler.ThrowOnFailure(solution.SaveSolutionElement((uint)options, Node.ManagerNode, Node.DocCookie));
            }
        }

        /// <summary>Closes a window frame that failed to open fully, and forgets it.</summary>
        protected static void CloseWindowFrame(ref IVsWindowFrame windowFrame)
        {
            if (windowFrame != null)
            {
                try
                {
                    windowFrame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave);
                }
                finally
                {
                    windowFrame = null;
                }
            }
        }

        public static bool RenameDocument(IServiceProvider site, string oldName, string newName, uint itemId)
        {
            IVsRunningDocumentTable rdt = site != null ? site.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable : null;
            if (rdt == null || string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName) || oldName == newName)
            {
                return false;
            }
            IVsHierarchy hierarchy;
            uint id;
            IntPtr docData;
            uint cookie;
            ErrorHandler.ThrowOnFailure(rdt.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, oldName, out hierarchy, out id, out docData, out cookie));
            if (docData == IntPtr.Zero)
            {
                return false;
            }
            try
            {
                IntPtr hierarchyPtr = Marshal.GetIUnknownForObject(hierarchy);
                try
                {
                    ErrorHandler.ThrowOnFailure(rdt.RenameDocument(oldName, newName, hierarchyPtr, itemId));
                }
                finally
                {
                    Marshal.Release(hierarchyPtr);
                }
            }
            finally
            {
                Marshal.Release(docData);
            }
            return true;
        }

        /// <summary>Sets the caption of the windows that show a document.</summary>
        public static void UpdateCaption(IServiceProvider site, string caption, IntPtr docData)
        {
            IVsUIShell shell = site != null ? site.GetService(typeof(SVsUIShell)) as IVsUIShell : null;
            if (shell == null || docData == IntPtr.Zero)
            {
                return;
            }
            IEnumWindowFrames frames;
            ErrorHandler.ThrowOnFailure(shell.GetDocumentWindowEnum(out frames));
            IVsWindowFrame[] frame = new IVsWindowFrame[1];
            uint fetched;
            object data = Marshal.GetObjectForIUnknown(docData);
            while (frames.Next(1, frame, out fetched) == VSConstants.S_OK && fetched == 1)
            {
                object frameData;
                frame[0].GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out frameData);
                if (ReferenceEquals(frameData, data))
                {
                    frame[0].SetProperty((int)__VSFPROPID.VSFPROPID_OwnerCaption, caption);
                }
            }
        }
    }
}
