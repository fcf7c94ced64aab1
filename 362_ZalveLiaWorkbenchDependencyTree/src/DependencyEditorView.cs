/*
 * Shows a variable's dependency tree in a Visual Studio editor pane. It hosts the WPF
 * DependencyTreeUC inside a WinForms ElementHost and also serves as its own document data.
 * IVsPersistDocData.LoadDocData stores the document moniker and then calls Load, which takes the
 * variable from the tree node's selection tag rather than from the file. ReloadDocData repeats
 * that Load with the stored moniker. The document is always reported clean, and the save calls
 * return success without writing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms.Integration;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.DependencyTree.UI;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using OLE_CONSTS = Microsoft.VisualStudio.OLE.Interop;
using System.ComponentModel.Design;

namespace ZalveLia.Workbench.DependencyTree
{
    ///<summary>
    /// Dependency tree editor
    ///</summary>
    public class DependencyEditorView : AcfVsxWindowPane, IVsWindowFrameNotify3, IVsPersistDocData, IPersistFileFormat
    {
        public const string DEVICE_VIEW = "Device";
        public const string DEVICE_VIEW_ID = "Id";

        #region Constants
        /// <summary>
        /// The only format index InitNew accepts; GetCurFile also reports index 0, matching it.
        /// </summary>
        const uint _myFormat = 0;
        #endregion

        #region Fields
        /// <summary>
        /// Tree node
        /// </summary>
        private readonly IAcfTreeNode _treeNode;

        /// <summary>
        /// Control host
        /// </summary>
        private readonly ElementHost _host;

        /// <summary>
        /// Dependency tree control.
        /// </summary>
        private DependencyTreeUC _control;

        /// <summary>
        /// Uri name
        /// </summary>
        private string _uriName;

        /// <summary>
        /// Package
        /// </summary>
        private readonly DependencyTreePackage _pakage;

        /// <summary>
        /// Fetched in OnCreate; stays null when the pane cannot supply an IHelpService, and then no
        /// F1 keyword is added.
        /// </summary>
        private IHelpService _helpservice;
        #endregion Fields

        #region .ctor
        /// <summary>
        /// The base pane gets a null service provider here. The control is created at once and only
        /// assigned here, so OnShow and Load can use _control without a null check.
        /// </summary>
        public DependencyEditorView(DependencyTreePackage pakage, IAcfTreeNode treeNode)
            : base(null)
        {
            _pakage = pakage;
            _treeNode = treeNode;

            _host = new ElementHost();
            _control = new DependencyTreeUC();
            _host.Child = _control;
        }
        #endregion

        /// <summary>
        /// The shell receives the ElementHost, a WinForms window; the WPF control is reached only
        /// as the host's Child.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get { return _host; }
        }

        #region IVsWindowFrameNotify3
        protected override void OnCreate()
        {
            base.OnCreate();
            _helpservice = (IHelpService) this.GetService(typeof(IHelpService));
            if (_helpservice != null)
                _helpservice.AddContextAttribute("keyword", "Coll_ACP_Help.vdp.variable_dependencies", HelpKeywordType.F1Keyword);
        }
        
        /// <summary>
        /// Only the hidden and shown frame states change the control's visibility; any other state,
        /// such as minimized, leaves it as it is, and S_OK is returned in every case.
        /// </summary>
        public int OnShow(int fShow)
        {
            switch ((__FRAMESHOW) fShow)
            {
                    // Window hidden.
                case __FRAMESHOW.FRAMESHOW_WinHidden:
                    _control.Visibility = System.Windows.Visibility.Hidden;
                    break;

                    // Window shown.
                case __FRAMESHOW.FRAMESHOW_WinShown:
                    _control.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This and the following frame notifications only acknowledge the event and do no work in
        /// the pane.
        /// </summary>
        public int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }
        #endregion IVsWindowFrameNotify3

        #region IVsPersistDocData
        int IVsPersistDocData.Close()
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Forwards to GetClassID, so the editor type is guidDependencyTreeFactory, the same GUID
        /// EditorFactory sets as the command UI.
        /// </summary>
        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            return ((IPersistFileFormat) this).GetClassID(out pClassID);
        }

        /// <summary>
        /// Always reports 0; IsDirty forwards here, so this view never reports unsaved changes.
        /// </summary>
        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            pfDirty = 0; // Has the data in this document been modified but not saved.
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The moniker is stored before Load so that GetCurFile and a later ReloadDocData can use
        /// it.
        /// </summary>
        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            _uriName = pszMkDocument;
            return ((IPersistFileFormat) this).Load(pszMkDocument, 0, 0);
        }

        int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Because Load re-reads the tree node's selection tag, a reload refreshes the control from
        /// the node's current variable; DependencyTreeService calls this for an editor that is
        /// already open.
        /// </summary>
        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            return ((IPersistFileFormat) this).Load(_uriName, grfFlags, 0);
        }

        int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            _uriName = pszMkDocumentNew;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reports success with an empty new name and no cancellation; nothing is written.
        /// </summary>
        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = string.Empty;
            pfSaveCanceled = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The path is not stored; InitNew(0) succeeds because 0 equals _myFormat.
        /// </summary>
        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            return ((IPersistFileFormat) this).InitNew(0);
        }
        #endregion

        #region IPersistFileFormat

        public int GetClassID(out Guid pClassId)
        {
            pClassId = DependencyVsct.guidDependencyTreeFactory;
            return VSConstants.S_OK;
        }

        public int GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            pnFormatIndex = 0;
            ppszFilename = _uriName;
            return VSConstants.S_OK;
        }

        public int GetFormatList(out string ppszFormatList)
        {
            ppszFormatList = "";
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Example: InitNew(0) returns S_OK, while InitNew(1) returns E_INVALIDARG.
        /// </summary>
        public int InitNew(uint nFormatIndex)
        {
            if (nFormatIndex != _myFormat)
            {
                return VSConstants.E_INVALIDARG;
            }
            return VSConstants.S_OK;
        }

        public int IsDirty(out int pfIsDirty)
        {
            return ((IVsPersistDocData) this).IsDocDataDirty(out pfIsDirty);
        }

        /// <summary>
        /// The file name, mode and read-only flag are ignored. If the selection tag is not an
        /// IAcfVariable, the control receives null.
        /// </summary>
        public int Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            _control.Variable = _treeNode.Selection.Tag as IAcfVariable;
            return VSConstants.S_OK;
        }

        public int Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            return VSConstants.S_OK;
        }

        public int SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }

        #endregion
    }
}
