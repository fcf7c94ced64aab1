using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Diagnostics;
using System.Globalization;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using OleConstants = Microsoft.VisualStudio.OLE.Interop.Constants;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.DependencyTree
{
    /// <summary>
    /// Represents a class that creates instances of the dependency tree view. 
    /// </summary>
    [Guid("98260959-eebb-49c4-a143-91696f4ce283")]
    public sealed class EditorFactory : IVsEditorFactory, IDisposable
    {
        /// <summary>
        /// The package is passed to every editor view this factory creates.
        /// </summary>
        private readonly DependencyTreePackage _editorPackage;

        /// <summary>
        /// Set by SetSite and released in Dispose; the factory never reads it itself.
        /// </summary>
        private ServiceProvider _sp;

        public EditorFactory(DependencyTreePackage package)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));
            _editorPackage = package;
        }

        #region IVsEditorFactory

        /// <summary>
        /// Since this editor supports only the primary view, this method implementation always returns Ok.
        /// </summary>
        /// <param name="rguidLogicalView">A GUID representing the physical view.</param>
        /// <param name="pbstrPhysicalView">The name of the physical view.</param>
        /// <returns>Ok if the method succeeds, otherwise an error code is sent.</returns>
        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            pbstrPhysicalView = null;

            // Only the primary logical view is supported, and it maps to a null physical view
            // name.
            if (VSConstants.LOGVIEWID_Primary == rguidLogicalView)
                // primary view uses NULL as pbstrPhysicalView
                return VSConstants.S_OK;
            
            // you must return E_NOTIMPL for any unrecognized rguidLogicalView values
            return VSConstants.E_NOTIMPL;
        }

        // This method is called by the environment when it wants to create a new instance of an editor previously 
        // registered through the ProvideEditorExtension attributes on the package class.


        /// <summary>
        /// This method creates an instance of the editor if any was registered, in our case,
        /// for the .dependencyTree file extension. The registration is done by detecting the presence of the 
        /// ProvideEditorExtensionAttribute attribute.
        /// </summary>
        /// <param name="grfCreateDoc">Flags determining when to create the editor. Only open and silent flags
        /// are valid</param>
        /// <param name="pszMkDocument">null terminated string holding the file name of the document to be opened</param>
        /// <param name="pszPhysicalView">Name of the physical view.</param>
        /// <param name="pvHier">pointer to the IVsHierarchy interface</param>
        /// <param name="itemid">Item identifier for pvHier</param>
        /// <param name="punkDocDataExisting">This parameter is used to determine if a document buffer 
        /// (DocData object) has already been created. 
        /// </param>
        /// <param name="ppunkDocView">pointer to the IUnknown interface for the DocView object</param>
        /// <param name="ppunkDocData">pointer to the IUnknown interface for the DocData object</param>
        /// <param name="pbstrEditorCaption">string with the caption for the window frame. If null Visual Studio provides a default caption
        /// that is filename(dirty flag)</param>
        /// <param name="pguidCmdUI">The command UI identifier which is associated with the editor type being created</param>
        /// <param name="pgrfCDW">In case this method succeeds it must specify on output if the created window frame is initially visible.</param>
        /// <returns>If the method succeeds, it returns S_OK; otherwise, it returns an error code. </returns>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public int CreateEditorInstance(uint grfCreateDoc,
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
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering {0} CreateEditorInstace()", this.ToString()));
            
            // Initialize to nulls the out parameters
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            // Assigned before validation, so the command UI GUID is set even on the error returns.
            pguidCmdUI = DependencyVsct.guidDependencyTreeFactory;
            pgrfCDW = 0;
            pbstrEditorCaption = null;
            
            // Validate inputs
            if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
            {
                return VSConstants.E_INVALIDARG;
            }
            
            // Existing doc data cannot be reused, because the view is its own doc data; the shell
            // is told the data is incompatible.
            if (punkDocDataExisting != IntPtr.Zero)
            {
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
            }

            // Get tree node
            object pItem = null;
            // 32769 is passed as the hierarchy property ID, and the result is expected to be the
            // IAcfTreeNode behind itemid.
            pvHier.GetProperty(itemid, 32769, out pItem);
            
            // Return if a tree node is not found.
            var selection = pItem as IAcfTreeNode;
            // A node without a tag has no variable to show, so no view is created.
            if ((selection == null) || (selection.Selection.Tag == null))
            {
                return VSConstants.E_INVALIDARG;
            }
            
            // Create editor view
            var editorControl = new DependencyEditorView(_editorPackage, selection);

            // Set output params
            ppunkDocView = Marshal.GetIUnknownForObject(editorControl);
            // The same object serves as both doc view and doc data, which is why it implements
            // IVsPersistDocData.
            ppunkDocData = Marshal.GetIUnknownForObject(editorControl);
            // An empty caption instead of null, so the shell does not build its default caption
            // from the file name.
            pbstrEditorCaption = "";

            return VSConstants.S_OK;
        }

        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            _sp = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }
        #endregion

        public void Dispose()
        {
            if (_sp != null) _sp.Dispose();
        }
    }
}
