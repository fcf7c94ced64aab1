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
