/*
 * Hosts the WPF IoWiringView inside a Windows Forms ElementHost so the Visual Studio shell can
 * show it as an editor pane, and answers the shell's document persistence calls for it. The
 * constructor builds the control and a command translator; GetService hands the translator out for
 * IOleCommandTarget. Initialize passes the control the selection tracker and the resource to show,
 * and OnCreate registers an F1 help keyword. Dirty state comes from the control and is masked once
 * OnClose sets _isClosing, which Load clears. Unhandled dispatcher exceptions are reported and
 * marked handled until OnClose unsubscribes.
 */
using System;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using EnvDTE80;
using ZalveLia.Workbench.IoWiringTool.View;
using ZalveLia.Workbench.WpfUtilities;

namespace ZalveLia.Workbench.IoWiringTool.Vsx
{
    public sealed class EditorView
        : AcfVsxWindowPane, IVsWindowFrameNotify3, IVsPersistDocData, IPersistFileFormat
    {
        /// <summary>
        /// The only format index this pane accepts: InitNew rejects any other, and GetCurFile
        /// always reports this one.
        /// </summary>
        private const uint MyFormat = 0u;
        private readonly ElementHost _host;
        private readonly IoWiringView _control;
        private readonly OleCommandTargetTranslator _translator;
        private readonly IAcfTreeNode _treeNode;

        private string _filename;

        /// <summary>
        /// Set by OnClose and cleared by Load. While it is true, dirty queries report the document
        /// as clean.
        /// </summary>
        private bool _isClosing;

        /// <summary>
        /// The shell embeds this window, so returning the ElementHost is what places the WPF
        /// control in the pane.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window { get { return _host; } }

        public IHelpService HelpService { get; private set; }

        public EditorView(DTE2 dte, IAcfTreeNode treeNode) : base(null)
        {
            _treeNode = treeNode;
            _control = new IoWiringView(dte);
            _host = new ElementHost { Child = _control };

            _translator = new OleCommandTargetTranslator(_control, true);
            // Subscribed here and removed in OnClose, so dispatcher errors are caught only while
            // the pane is open.
            _control.Dispatcher.UnhandledException += DispatcherUnhandledException;
        }

        #region IVsWindowFrameNotify3 Members

        public int OnShow(int fShow)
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

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnClose(ref uint pgrfSaveOptions)
        {
            // The flag is set before shutdown so dirty queries made during close report clean. The
            // handler is removed before ShutDown, so exceptions raised while shutting down no
            // longer reach this pane's handler.
            _isClosing = true;
            _control.Dispatcher.UnhandledException -= DispatcherUnhandledException;
            _control.ShutDown();
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsPersistDocData Members

        int IVsPersistDocData.GetGuidEditorType(out Guid pClassId) { return GetClassID(out pClassId); }

        public int IsDocDataDirty(out int pfDirty)
        {
            // Example: a dirty control gives 1 while the pane is open, but 0 after OnClose, until
            // Load runs again.
            pfDirty = _control.IsDirty && !_isClosing ? 1 : 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// An untitled document is started as a new one in the single supported format; the path
        /// itself is not kept.
        /// </summary>
        public int SetUntitledDocPath(string pszDocDataPath)
        {
            return InitNew(MyFormat);
        }

        public int LoadDocData(string pszMkDocument)
        {
            return Load(pszMkDocument, 0u, 0);
        }

        public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = string.Empty;
            pfSaveCanceled = 0;
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            _filename = pszMkDocumentNew;
            return VSConstants.S_OK;
        }

        public int IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reloads under the name last passed to RenameDocData; _filename stays null until that
        /// call has happened.
        /// </summary>
        public int ReloadDocData(uint grfFlags)
        {
            return Load(_filename, grfFlags, 0);
        }

        #endregion

        #region IPersistFileFormat Members

        public int IsDirty(out int pfIsDirty)
        {
            return IsDocDataDirty(out pfIsDirty);
        }

        public int InitNew(uint nFormatIndex)
        {
            return nFormatIndex == MyFormat ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        /// <summary>
        /// Only resets the closing flag, so a pane loaded again reports dirty state again. The file
        /// name, mode and read-only flag are not used.
        /// </summary>
        public int Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            _isClosing = false;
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

        public int GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            pnFormatIndex = MyFormat;
            ppszFilename = _filename;
            return VSConstants.S_OK;
        }

        public int GetFormatList(out string ppszFormatList)
        {
            ppszFormatList = "";
            return VSConstants.S_OK;
        }

        public int GetClassID(out Guid pClassId)
        {
            pClassId = IoWiringTool.guidIoWiringToolVsxEditorFactory;
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Reports the exception under the tool's name when the ACF UI shell service can be found.
        /// Marks it handled either way, so the dispatcher keeps running instead of letting the
        /// exception end the application.
        /// </summary>
        private void DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var uiShell = GetService(typeof (SAcfUIShell)) as IAcfUIShell;
            if (uiShell != null)
                uiShell.ReportError("IoWiringTool", e.Exception, GetType());

            e.Handled = true;
        }

        /// <summary>
        /// IOleCommandTarget requests get the translator, which wraps the WPF control so shell
        /// commands reach it; every other service request goes to the base pane.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IOleCommandTarget))
                return _translator;

            return base.GetService(serviceType);
        }

        protected override void Initialize()
        {
            var track = (IVsTrackSelectionEx)GetService(typeof(STrackSelection));
            // Shows the selected resource; when the selection has none, it falls back to the first
            // resource of the selected configuration, so that list must hold at least one entry.
            _control.Init(track, _treeNode.Selection.Resource ?? _treeNode.Selection.Configuration.Resources[0]);
            base.Initialize();
        }

        protected override void OnCreate()
        {
            // Each missing step (help service, project, help link provider) ends the method
            // quietly. A provider that returns no help link still registers an F1 keyword, with an
            // empty string as its value.
            base.OnCreate();

            HelpService = (IHelpService)GetService(typeof(IHelpService));

            if (HelpService == null) return;

            var project = _treeNode.Selection.CamProject;
            if (project == null) return;

            var helpLinkProvider = project.GetService(typeof(IAcfHelpLinkProvider)) as IAcfHelpLinkProvider;
            if (helpLinkProvider == null) return;

            var helpLinkPart =
                helpLinkProvider.GetHelpLink(typeof(System.Windows.Forms.IWin32Window), "IoWiring");

            var linkUrl = (helpLinkPart == null) ?
                string.Empty : helpLinkPart.HelpLink;
            HelpService.AddContextAttribute("keyword", linkUrl, HelpKeywordType.F1Keyword);
        }
    }
}
