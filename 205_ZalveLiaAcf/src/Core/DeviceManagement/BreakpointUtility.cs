/*
 * Brings a breakpoint into view in the shell. DisplayBreakpoint finds the breakpoint's enclosing
 * POU and its solution tree node, then takes one of two routes. A function block is shown only
 * through its variable context, via DisplayVariableBreakpoint, which finds or opens a specific
 * editor view on the node's hierarchy. Any other POU goes through DisplayPouBreakpoint, which
 * looks its document up in the running document table and opens it through its project. Both
 * routes hand back a window frame and an IAcfEditorDocument through out parameters, and the caller
 * shows the frame before asking the document to show the breakpoint.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Utility;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Acf.Core.DeviceManagement
{
    public static class BreakpointUtility
    {
        /// <summary>
        /// Same as the two-argument overload with highlight set to false.
        /// </summary>
        public static bool DisplayBreakpoint(IAcfBreakpoint breakpoint)
        {
            return DisplayBreakpoint(breakpoint, false);
        }

        /// <summary>
        /// Returns true only when an editor document was obtained and its Show call reported
        /// success. A missing service, tree node or editor gives false, while a null breakpoint
        /// throws.
        /// </summary>
        public static bool DisplayBreakpoint(IAcfBreakpoint breakpoint, bool highlight)
        {
            if (breakpoint == null)
                throw new ArgumentNullException("breakpoint");

            bool result = false;
            // The running document table is only checked for presence here; the lookups that use
            // it happen inside DisplayPouBreakpoint through Utilities.
            var rdt = Package.GetGlobalService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            var solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            // Walks up from the breakpoint's language container to the enclosing POU, or yields
            // null if there is none.
            var pou = AcfUtility.SearchInParent<IAcfPou>(breakpoint.LanguageContainer);

            if (breakpoint.LanguageContainer == null || pou == null || solution == null || rdt == null)
                return result;

            // A POU that has no node in the solution tree cannot be opened, so the method stops
            // with false.
            var node = (AcfTreeNode)solution.FindTreeNode(pou);

            if (node == null)
                return result;

            IVsWindowFrame windowFrame = null;
            IAcfEditorDocument editorDoc = null;
            IAcfVariable variable = null;

            if (breakpoint.Context is IAcfVariable)
                variable = breakpoint.Context as IAcfVariable;

            // A function block can only be shown through a variable context; a breakpoint without
            // a variable context returns false.
            if (pou is IAcfFunctionBlock)
            {
                if (variable != null)
                    result = DisplayVariableBreakpoint(solution, variable, out windowFrame, out editorDoc);
                else
                    return result;//FB containers are not saved in any VSX native format (IIRC)
            }
            else
            {
                result = DisplayPouBreakpoint(solution, pou, out windowFrame, out editorDoc);
            }


            // The frame is shown before the editor document is asked to display the breakpoint.
            if (result)
            {
                if (windowFrame != null)
                {
                    windowFrame.Show();
                }
                if (editorDoc != null)
                {

                    // The final result is Show's return value, so a window that opened but failed
                    // to show the breakpoint still gives false.
                    result = editorDoc.Show(breakpoint, highlight);
                }
            }

            return result;
        }

        /// <summary>
        /// Activates/Opens up a Window displaying a POU's editor
        /// </summary>
        /// <param name="pou"></param>
        /// <returns></returns>
        private static bool DisplayPouBreakpoint(IAcfSolution solution, IAcfPou pou, out IVsWindowFrame windowFrame, out IAcfEditorDocument editorDoc)
        {
            bool result = false;

            editorDoc = null;
            windowFrame = null;

            var shell = Package.GetGlobalService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;

            if (shell != null)
            {
                var node = (AcfTreeNode)solution.FindTreeNode(pou);

                if (node == null)
                    return result;

                Guid createdView = VSConstants.LOGVIEWID_Primary;
                // The same node-derived moniker is used both to open the document and to look it
                // up again in the running document table.
                string moniker = Utilities.GetVsRdtIdentifier(node);
                IntPtr viewPtr = IntPtr.Zero;

                try
                {
                    // Returns a COM interface pointer for the open document, or IntPtr.Zero; any
                    // pointer obtained is released in the finally block.
                    viewPtr = Utilities.BrowseVsRdtForDocument(node);

                    if (viewPtr == IntPtr.Zero)
                    {
                        IServiceProvider provider;
                        IVsUIHierarchy hierarchy;
                        uint itemId;

                        //document is not opened by acf
                        if (ErrorHandler.Failed(shell.OpenDocumentViaProject(moniker, ref createdView, out provider, out hierarchy, out itemId, out windowFrame)))
                            return result;

                        // After the document is opened, the table is searched again by moniker to
                        // get the pointer that the first search missed.
                        viewPtr = Utilities.BrowseVsRdtForDocument(moniker);
                    }
                    else
                    {
                        //the document was already open.  We just need its WindowFrame
                        IServiceProvider provider;
                        IVsUIHierarchy hierarchy;
                        uint itemId;
                        // The HRESULT is ignored here, so windowFrame may stay null; the caller
                        // then skips showing the frame but still shows the document.
                        shell.OpenDocumentViaProject(moniker,
                                                     ref createdView,
                                                     out provider,
                                                     out hierarchy,
                                                     out itemId,
                                                     out windowFrame);
                    }

                    if (viewPtr != IntPtr.Zero)
                    {
                        // The managed wrapper keeps the object reachable; the raw pointer is still
                        // released below to balance the reference that BrowseVsRdtForDocument
                        // returned.
                        editorDoc = Marshal.GetObjectForIUnknown(viewPtr) as IAcfEditorDocument;

                        if (editorDoc == null)
                            return result;

                        result = true;
                    }
                }
                finally
                {
                    if (viewPtr != IntPtr.Zero)
                        Marshal.Release(viewPtr);
                }
            }

            return result;
        }

        /// <summary>
        /// Displays the editor window associated with a variable.
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        private static bool DisplayVariableBreakpoint(IAcfSolution solution, IAcfVariable variable, out IVsWindowFrame windowFrame, out IAcfEditorDocument editorDoc)
        {
            bool result = false;

            editorDoc = null;
            windowFrame = null;

            if (variable == null)
                return result;

            var node = (AcfTreeNode)solution.FindTreeNode(variable);

            if (node == null)
                return result;

            // The document manager comes from the node's hierarchy node; without one no editor can
            // be opened for the variable.
            var hierNode = (HierarchyNode)node.HierarchyNode;
            var manager = hierNode.GetDocumentManager();

            if (manager == null)
                return result;

            var logicalViewGuid = new Guid("6b932c85-608f-452e-a7ab-3abf6fa93225");
            var openLogicalView = Guid.Empty;
            const uint saveFlags = 0x0;
            string physicalView = "E7B55759-CDE7-4a25-A6EB-7B5F803D7E23";
            IntPtr viewPtr = IntPtr.Zero;
            // The variable's FullName serves as the document moniker, and its Name serves as the
            // window caption when the editor is opened.
            string temporaryFileName = variable.FullName;
            var shellService = node.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;

            if (logicalViewGuid == Guid.Empty || shellService == null)
                return result;

            IVsUIHierarchy hierarchy = node.Hierarchy as IVsUIHierarchy;

            int openEditor;
            uint itemId;
            IVsUIHierarchy ppHier;
            // Checks whether this exact logical and physical view is already open; if it is,
            // windowFrame is filled and openEditor is nonzero.
            if (ErrorHandler.Failed(shellService.IsSpecificDocumentViewOpen(hierarchy, 0u, temporaryFileName, ref logicalViewGuid, physicalView, saveFlags, out ppHier, out itemId, out windowFrame, out openEditor)))
                return result;

            // Only when no matching view exists is a new editor opened, using the node's item id
            // in its hierarchy.
            if (openEditor == 0)
            {
                IServiceProvider serviceProvider = node.GetService(typeof(IServiceProvider)) as IServiceProvider;

                string ownerCaption = variable.Name;
                if (ErrorHandler.Failed(shellService.OpenSpecificEditor(saveFlags, temporaryFileName, ref logicalViewGuid, physicalView, ref openLogicalView, ownerCaption, hierarchy, node.ItemId, viewPtr, serviceProvider, out windowFrame)))
                    return result;
            }

            if (windowFrame != null)
            {
                object document;
                // The frame's document data is the editor document; if that object is not an
                // IAcfEditorDocument, the method returns false.
                windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out document);

                if (document != null)
                {
                    editorDoc = document as IAcfEditorDocument;

                    if (editorDoc == null)
                        return result;

                    result = true;
                }
            }

            return result;
        }
    }
}
