/*
 * Creates device view editors for the shell. After SetSite wraps the shell's service provider,
 * CreateEditorInstance reads the tree node stored on the hierarchy item and checks that it has a
 * selected configuration. It then returns one EditorView, bound to the owning package, that serves
 * as both document view and document data. Only the primary logical view is supported.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DeviceView.Vsx
{
    [Guid("beee4c1a-32d2-4a3b-84eb-b5276e0634d8")]
    public sealed class EditorFactory : IVsEditorFactory, IDisposable
    {
        /// <summary>
        /// Hierarchy property read to obtain the tree node behind the item being opened.
        /// </summary>
        private const int TreeNodePropertyId = 0x8001;

        private readonly DeviceViewPackage _editorPackage;
        /// <summary>
        /// Set by SetSite and disposed in Dispose; it stays null until the shell sites the factory.
        /// </summary>
        private ServiceProvider _sp;
    
        public EditorFactory(DeviceViewPackage package)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));
            // The package is handed to each EditorView, which reads option settings and
            // per-project state from it.
            this._editorPackage = package;
        }

        public void Dispose()
        {
            if (_sp != null)
            {
                _sp.Dispose();
            }
        }

        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            this._sp = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }


        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            pbstrPhysicalView = null;
            if (VSConstants.LOGVIEWID_Primary == rguidLogicalView)
            {
                // primary view uses NULL as pbstrPhysicalView
                return VSConstants.S_OK;
            }
            else
            {
                // you must return E_NOTIMPL for any unrecognized rguidLogicalView values
                return VSConstants.E_NOTIMPL;
            }
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public int CreateEditorInstance(
            uint grfCreateDoc,
            string pszMkDocument,
            string pszPhysicalView,
            IVsHierarchy pvHier,
            uint itemid,
            IntPtr punkDocDataExisting,
            out IntPtr ppunkDocView,
            out IntPtr ppunkDocData,
            out string pbstrEditorCaption,
            out Guid pguidCmdUI,
            out int pgrfCDW)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering {0} CreateEditorInstace()", this.ToString()));

            // Initialize to null
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            // The command UI guid and the other out values are set before validation, so callers
            // receive defined values even when an error is returned.
            pguidCmdUI = DeviceViewVsx.guidDeviceViewVsxEditorFactory;
            pgrfCDW = 0;
            pbstrEditorCaption = null;

            // Validate inputs
            if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (punkDocDataExisting != IntPtr.Zero)
            {
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
            }

            object obj = null;
            // The returned HRESULT is not checked; a missing property, or one that is not a tree
            // node, leaves treeNode null and leads to E_INVALIDARG below.
            pvHier.GetProperty(itemid, TreeNodePropertyId, out obj);
            ZalveLia.Acf.Core.Authoring.IAcfTreeNode treeNode  = obj as ZalveLia.Acf.Core.Authoring.IAcfTreeNode;

            if (treeNode == null ||
                treeNode.Selection.Configuration == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            // create the editor
            EditorView view = new EditorView(_editorPackage, treeNode);
            // The same object is returned twice, so the view is its own document data and answers
            // the persistence calls; the caption is left empty.
            ppunkDocView = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(view);
            ppunkDocData = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(view);
            pbstrEditorCaption = "";
            return VSConstants.S_OK;
        }
    }
}
