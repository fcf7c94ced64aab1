using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Utility;
using System.Diagnostics;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace ZalveLia.Acf.ProjectType.Nodes
{
    /// <summary>
    /// Take care of the opening, closing and deleting of the document.
    /// </summary>
    public class VirtualDocumentManager : DocumentManager
    {
        /// <summary>
        /// All work goes through the base DocumentManager, which holds the wrapped node.
        /// </summary>
        public VirtualDocumentManager(HierarchyNodeWrapper node) : base(node)
        {
        }

        /// <summary>
        /// Opens a file using a specific editor.
        /// </summary>
        /// <param name="editorFlags">Either 0 or one of _VSRDTFLAGS.</param>
        /// <param name="editorType">Guid for the General editor.</param>
        /// <param name="physicalView">Must be null, if LogicalView is Primary.</param>
        /// <param name="logicalView">Guid of the logical view to open.</param>
        /// <param name="docDataExisting">null</param>
        /// <param name="windowFrame">out windowFrame out param.</param>
        /// <param name="windowFrameAction">An action to perform on the windowFrame onces it is created.</param>
        /// <returns>HRESULT</returns>
        public override int OpenWithSpecific(uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            // Passes straight to the private overload, so specific and default editors share one
            // opening path.
            return Open(editorFlags, ref editorType, physicalView, ref logicalView, docDataExisting, out windowFrame, windowFrameAction);
        }

        /// <summary>
        /// Opens a file using a specific editor.
        /// </summary>
        /// <param name="editorType">Guid for the editor.</param>
        /// <param name="windowFrameAction">WindowFrame Show action to peform.</param>
        /// <returns>HRESULT</returns>
        public int Open(Guid editorType, WindowFrameShowAction windowFrameAction)
        {
            // An empty logical view lets the shell choose the primary view of the editor.
            Guid GuidLogicalView = Guid.Empty;
            IVsWindowFrame frame;

            return this.Open(editorType, GuidLogicalView ,out frame, windowFrameAction);
        }

        /// <summary>
        /// Opens a file that already exists within the project.
        /// </summary>
        /// <param name="editorType">Guid for the editor.</param>
        /// <param name="windowFrameAction">Window frame action.</param>
        /// <param name="logicalView">Logical view.</param>
        /// <param name="frame">frame.</param>
        /// <returns>HRESULT</returns>
        public int Open(Guid editorType, Guid logicalView, out IVsWindowFrame frame, WindowFrameShowAction windowFrameAction)
        {
            frame = null;

            // The running document table is needed to find the document's existing doc data;
            // without it nothing can be opened, so the call fails with E_FAIL.
            IVsRunningDocumentTable rdt = Node.ManagerNode.Site.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            if (rdt == null)
            {
                return VSConstants.E_FAIL;
            }

            // RDT_NoLock looks the document up without taking a lock, so no matching unlock call
            // is needed afterwards.
            const _VSRDTFLAGS lockFlags = _VSRDTFLAGS.RDT_NoLock;
            IVsHierarchy hier;
            uint docCookie, itemid;
            IntPtr docData = IntPtr.Zero, docView = IntPtr.Zero;
            string path = this.GetUriForDocument();
            int hr = VSConstants.S_OK;

            try
            {
                // A failed lookup or open becomes a COMException here and is turned back into an
                // HRESULT by the catch below.
                ErrorHandler.ThrowOnFailure(rdt.FindAndLockDocument((uint)lockFlags, path, out hier, out docCookie,
                         out docData, out itemid));
                ErrorHandler.ThrowOnFailure(this.Open(ref editorType, ref logicalView, docData, out frame, windowFrameAction));

                // Some editors return no frame. The document's view is then looked up by path, and
                // its window frame is taken from there.
                if (frame == null)
                {

                    docView = Utilities.BrowseVsRdtForDocument(path);

                    if (docView != IntPtr.Zero)
                    {

                        frame = Marshal.GetObjectForIUnknown(docView) as IVsWindowFrame;
                    }
                }
            }
            catch (COMException e)
            {
                Trace.WriteLine("Exception :" + e.Message);
                hr = e.ErrorCode;
            }
            finally
            {
                // Both pointers carry a COM reference held by this method. They are released on
                // every path, including failure, and only when they were set.
                if (docData != IntPtr.Zero)
                {
                    Marshal.Release(docData);
                }
                if (docView != IntPtr.Zero)
                {
                    Marshal.Release(docView);
                }
            }
            return hr;
        }

        /// <summary>
        /// Opens a file that already exists within the project.
        /// </summary>
        /// <param name="editorType">Guid for the editor.</param>
        /// <param name="logicalView">Guid of the logical view.</param>
        /// <param name="docDataExisting">The docDataExisting.</param>
        /// <param name="windowFrame">The windowFrame we are trying to open.</param>
        /// <param name="windowFrameAction">The WindowFrameShowAction.</param>
        /// <returns>HRESULT</returns>
        public virtual int Open(ref Guid editorType, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            // A null physical view asks for the editor's primary physical view.
            string physicalView = null;
            return Open(0, ref editorType, physicalView, ref logicalView, docDataExisting, out windowFrame, windowFrameAction);
        }

        /// <summary>
        /// Opens a file that already exists within the project.
        /// </summary>
        /// <param name="editorFlags">Either 0 or one of _VSRDTFLAGS.</param>
        /// <param name="editorType">Guid for the editor.</param>
        /// <param name="physicalView">The name of the physical view if the type is not primary.</param>
        /// <param name="logicalView">Guid of the logical view.</param>
        /// <param name="docDataExisting">The docDataExisting.</param>
        /// <param name="windowFrame">The windowFrame we are trying to open.</param>
        /// <param name="windowFrameAction">The WindowFrameShowAction.</param>
        /// <returns>HRESULT</returns>
        private int Open(uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            // Make sure that we have the parent node. If we have a wrapper,
            // then we don't have a parent and we cannot show the windowFrame.
            if (Node == null || Node.ManagerNode == null || Node.ManagerNode.IsClosed)
            {
                return VSConstants.E_FAIL;
            }

            int hr = VSConstants.S_OK;

            string caption = this.GetOwnerCaption();
            string documentToOpen = this.GetUriForDocument();

            // Get UIShell interface of let package to call OpenStandardEditor to open a WindowFrame to associate with our 
            // project node.
            IVsUIShellOpenDocument shell = Node.ManagerNode.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            IServiceProvider site = Node.ManagerNode.Site.GetService(typeof(IServiceProvider)) as IServiceProvider;

            try
            {
                int ret = VSConstants.E_FAIL;

                // An empty editor guid means "no specific editor", so the shell's best standard
                // editor is chosen instead.
                if (editorType != Guid.Empty)
                {
                    ret = shell.OpenSpecificEditor(editorFlags,
                    documentToOpen, ref editorType, physicalView, ref logicalView, caption, (IVsUIHierarchy)this.Node.ManagerNode, (uint)this.Node.HierarchyId, docDataExisting, site, out windowFrame);

                }
                else
                {
                    // Only open if editorType is not specified
                    ret = shell.OpenStandardEditor((uint)__VSOSEFLAGS.OSE_ChooseBestStdEditor,
                            documentToOpen, ref logicalView, caption, (IVsUIHierarchy)Node.ManagerNode, (uint)Node.HierarchyId, docDataExisting, site, out windowFrame);
                }

                // S_FALSE and a cancelled save prompt are not failures: the user may have
                // cancelled, and windowFrame may then be null.
                if (ret != VSConstants.S_OK && ret != VSConstants.S_FALSE && ret != VSConstants.OLE_E_PROMPTSAVECANCELLED)
                {
                    ErrorHandler.ThrowOnFailure(ret);
                }

                if (windowFrame != null)
                {
                    object o;
                    windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_pszMkDocument, out o);

                    // Get Doc Cookie for save events.
                    object var;
                    // The doc cookie is kept on the node so that later save events can be matched
                    // to this document.
                    ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocCookie, out var));
                    // The property comes back boxed as int; unboxing it straight to uint would
                    // throw, so it goes through int first.
                    Node.DocCookie = (uint)(int)var;
                    // Any other show action leaves the frame in whatever state the editor created
                    // it in.
                    if (windowFrameAction == WindowFrameShowAction.Show)
                    {
                        ErrorHandler.ThrowOnFailure(windowFrame.Show());
                    }
                    else if (windowFrameAction == WindowFrameShowAction.ShowNoActivate)
                    {
                        ErrorHandler.ThrowOnFailure(windowFrame.ShowNoActivate());
                    }
                    else if (windowFrameAction == WindowFrameShowAction.Hide)
                    {
                        ErrorHandler.ThrowOnFailure(windowFrame.Hide());
                    }
                }
            }
            catch (COMException e)
            {
                // The full exception text is shown to the user as well as traced, so opening
                // failures are visible in the IDE.
                System.Windows.Forms.MessageBox.Show(e.ToString(), "COMException");
                Trace.WriteLine("Exception e:" + e.Message);
                hr = e.ErrorCode;
                // A frame that was created before the failure is closed, so a half-opened window
                // is not left behind.
                CloseWindowFrame(ref windowFrame);
            }
            return hr;
        }

        /// <summary>
        /// Opens a specific view of the file using the specified editor.
        /// </summary>
        /// <param name="editorFlags">Editor flags.</param>
        /// <param name="editorType">Guid of the editor</param>
        /// <param name="physicalView">Physical view</param>
        /// <param name="logicalView">Logical view</param>
        /// <param name="docDataExisting">null</param>
        /// <param name="frame">output window frame</param>
        /// <param name="windowFrameAction">action to preform after the window is created.</param>
        /// <returns>HRESULT</returns>
        public int OpenWithSpecificParent(uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame frame, WindowFrameShowAction windowFrameAction)
        {
            frame = null;
            // Make sure that we have the parent node. If we have a wrapper,
            // then we don't have a parent and we cannot show the windowFrame.
            if (Node == null || Node.ManagerNode == null || Node.ManagerNode.IsClosed)
            {
                return VSConstants.E_FAIL;
            }

            IVsUIShellOpenDocument shell = Node.ManagerNode.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            IServiceProvider site = Node.ManagerNode.Site.GetService(typeof(IServiceProvider)) as IServiceProvider;
            // If either service is missing, nothing is opened, yet S_OK is still returned.
            if (site != null && shell != null)
            {
                // The file name comes from the project manager, not the node's document URI, so
                // the project file is opened under the parent hierarchy.
                string filename = ((ProjectManager)(object)Node.ManagerNode).FileName;
                string caption = this.GetOwnerCaption();

                object projectObject;
                Node.GetProperty((PropertyId)__VSHPROPID.VSHPROPID_ParentHierarchy, out projectObject);
                IVsUIHierarchy hier = projectObject as IVsUIHierarchy;

                Node.GetProperty((PropertyId)__VSHPROPID.VSHPROPID_ParentHierarchyItemid, out projectObject);
                // The parent item id comes back as an IntPtr. ToInt32 throws on a 64-bit value
                // that does not fit, and the cast to uint keeps the bit pattern of negative ids.
                IntPtr ptr = (IntPtr)projectObject;
                uint itemId = (uint)ptr.ToInt32();

                int hr = shell.OpenSpecificEditor(editorFlags, filename, ref editorType, physicalView, ref logicalView, caption, hier, itemId, docDataExisting, site, out frame);
                // Unlike the other open paths, every failure here escapes as a COMException
                // instead of being returned as an HRESULT.
                ErrorHandler.ThrowOnFailure(hr);

                // Only Show is honoured here; ShowNoActivate and Hide leave the frame untouched.
                if (frame != null && (windowFrameAction == WindowFrameShowAction.Show))
                {
                    ErrorHandler.ThrowOnFailure(frame.Show());
                }
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Opens a file using a specific editor.
        /// </summary>
        /// <param name="windowFrameShowAction">WindowFrame Show action to peform.</param>
        /// <returns>HRESULT</returns>
        internal int OpenWith(WindowFrameShowAction windowFrameShowAction)
        {
            // LOGVIEWID_UserChooseView together with OSE_UseOpenWithDialog lets the user pick both
            // the editor and the view.
            Guid GuidLogicalView = VSConstants.LOGVIEWID_UserChooseView;
            IVsWindowFrame frame;
            // No existing doc data is passed, so the shell loads the document itself.
            IntPtr docData = IntPtr.Zero;

            // Make sure that we have the parent node. If we have a wrapper,
            // then we don't have a parent and we cannot show the windowFrame.
            if (Node == null || Node.ManagerNode == null || Node.ManagerNode.IsClosed)
            {
                return VSConstants.E_FAIL;
            }

            IVsUIShellOpenDocument shell = Node.ManagerNode.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            IServiceProvider site = Node.ManagerNode.Site.GetService(typeof(IServiceProvider)) as IServiceProvider;
            if (site != null && shell != null)
            {
                string guidString = this.GetOwnerCaption();
                string url = this.GetUriForDocument();

                const __VSOSEFLAGS flags = __VSOSEFLAGS.OSE_UseOpenWithDialog;
                int hr = shell.OpenStandardEditor((uint)flags, url, ref GuidLogicalView, guidString, (IVsUIHierarchy)Node.ManagerNode, (uint)Node.HierarchyId, docData, site, out frame);
                // A cancelled dialog or save prompt is not treated as an error. Any other failure
                // throws out of this method.
                if (hr != VSConstants.OLE_E_PROMPTSAVECANCELLED)
                {
                    ErrorHandler.ThrowOnFailure(hr);
                }

                if (frame != null && (windowFrameShowAction == WindowFrameShowAction.Show))
                {
                    ErrorHandler.ThrowOnFailure(frame.Show());
                }
            }
            return VSConstants.S_OK;
        }
    }
}
