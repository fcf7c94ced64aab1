/*
 * Creates the editor the Visual Studio shell asks for when an item of this tool is opened. The
 * shell calls SetSite first, which wraps the OLE service provider; CreateEditorInstance later uses
 * it to fetch the DTE automation object. CreateEditorInstance reads the item's IAcfTreeNode from
 * the hierarchy and builds one EditorView around it. That one view is returned as both the
 * document view and the document data. Dispose releases the wrapped provider.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using EnvDTE80;

namespace ZalveLia.Workbench.IoWiringTool.Vsx
{
    [Guid(IoWiringTool.guidIoWiringToolVsxEditorFactoryString)]
    public sealed class EditorFactory : IVsEditorFactory, IDisposable
    {
        /// <summary>
        /// Set only by SetSite. CreateEditorInstance dereferences it, so SetSite must run before
        /// any editor is created.
        /// </summary>
        private ServiceProvider _vsServiceProvider;

        public EditorFactory()
        {
            System.Diagnostics.Trace.WriteLine(String.Format("Entering {0} constructor", this));
        }

        #region IVsEditorFactory Members

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView,
                                        IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting, out IntPtr ppunkDocView,
                                        out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUi, out int pgrfCdw)
        {
            System.Diagnostics.Trace.WriteLine(String.Format("Entering {0} CreateEditorInstance", this));

            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            pguidCmdUi = IoWiringTool.guidIoWiringToolVsxEditorFactory;
            pgrfCdw = 0;
            pbstrEditorCaption = null;

            // Validate inputs.  
            if ((grfCreateDoc & VSConstants.CEF_OPENFILE) == 0 && (grfCreateDoc & VSConstants.CEF_SILENT) == 0)
                return VSConstants.E_INVALIDARG;

            // The editor always supplies its own EditorView as document data, so any existing
            // document data offered by the caller is refused.
            if (punkDocDataExisting != IntPtr.Zero)
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;

            object prop;
            // The property returned for this item id must be an IAcfTreeNode; any other object, or
            // null, makes the call fail with E_INVALIDARG.
            pvHier.GetProperty(itemid, 32769, out prop);
            var treeNode = prop as IAcfTreeNode;
            if (treeNode == null)
                return VSConstants.E_INVALIDARG;

            var dte = _vsServiceProvider.GetService(typeof(SDTE)) as DTE2;

            var editorView = new EditorView(dte, treeNode);

            // The same object is returned as both view and data, which is why EditorView
            // implements the pane and the persistence interfaces. Each GetIUnknownForObject call
            // adds a COM reference that passes to the shell.
            ppunkDocView = Marshal.GetIUnknownForObject(editorView);
            ppunkDocData = Marshal.GetIUnknownForObject(editorView);
            pbstrEditorCaption = string.Empty;

            return VSConstants.S_OK;
        }

        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            _vsServiceProvider = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            pbstrPhysicalView = null;

            // Only the primary logical view is supported, and it maps to a null physical view
            // name; every other view returns E_NOTIMPL.
            if (rguidLogicalView == VSConstants.LOGVIEWID_Primary)
                return VSConstants.S_OK;

            return VSConstants.E_NOTIMPL;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_vsServiceProvider != null)
                _vsServiceProvider.Dispose();
        }

        #endregion
    }
}
