/*
 * Hosts the screen editor control inside a Visual Studio document window. It serves as the shell's
 * document data, file-persistence object, command target, toolbox drop target and screen-editor
 * service. The constructor creates the ScreenEditor and subscribes to tag, security, panel-device,
 * validation and communication-setting events, each of which invalidates editor data, toggles the
 * window or removes email buttons. OnClose removes those subscriptions and deletes the editor.
 * Most service and command methods forward to the editor or its current screen. Loading asks the
 * editor to initialize its screens, and saving hands the document to the shell's SaveDocDataToFile
 * after the edit/save query.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

// Visual Studio interop namespaces
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using SelectionContainer = Microsoft.VisualStudio.Shell.SelectionContainer;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.CommandBars;

// EnvDTE namespaces
using EnvDTE;
using EnvDTE80;
using EnvDTE90a;

//pvc namespace

using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.PVcSettingsPackage;
using JALROTIX.PVcReportViewerLibrary;

namespace JALROTIX.PVcScreenEditorPackage

{
    /// <summary>
    /// This class implements the IPersistFileFormat interface by encapsulating the IPersistFileFormat
    /// implementation available from the Editor, and by implementing the remaining methods needed
    /// to support opening and saving files in this Editor Type.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ComVisible(true)]
    public sealed class EditorPane : WindowPane, IVsPersistDocData, IPersistFileFormat, IPersist, IVsFileChangeEvents, IVsDocDataFileChangeControl, IVsToolboxUser, IScreenEditorService, IOleCommandTarget, IVsWindowFrameNotify3
    {
        /// <summary>
        /// Format index reported by GetCurFile. GetFormatList advertises one format entry, so index
        /// 0 is the only value handed out.
        /// </summary>
        private const uint FORMAT =0;
        // file extension for the type of file this editor supports
        private const string EXTENSION = ".cha";
        /// <summary>
        /// Starts empty, and within this class it changes only when Save As or Save Copy As appends
        /// the extension. GetCurFile, the save paths and ReloadDocData all read it.
        /// </summary>
        private string m_FileName = string.Empty;
        /// <summary>
        /// Owning package. Used to find the UDO tool window and to get the package GUID for
        /// resource lookup.
        /// </summary>
        private PVcScreenEditorPkgPackage m_Package = null;
        /// <summary>
        /// Editor control behind the pane. Window returns it, and nearly every service and command
        /// method forwards to it or to its CurrentScreen. Many public methods test it for null and
        /// return false or do nothing when it is null.
        /// </summary>
        private ScreenEditor m_ScreenEditor = null;
        // A container of this window to encapsulate the selection logic.
        private SelectionContainer m_SelContainer = null;
        // Track the selection of our window.
        private ITrackSelection m_TrackSel = null;
        /// <summary>
        /// Kept in a field so OnClose can unsubscribe OnProtocolChanged from the same service
        /// instance, and so UpdateColVisible can read the current driver name.
        /// </summary>
        private ISettingsService m_settingSvc = null;
        /// <summary>
        /// Cached result of the command-bar lookup done in OnShow. It stays null until a lookup
        /// succeeds and is reset to null whenever OnShow catches an exception, which forces a fresh
        /// lookup on the next show.
        /// </summary>
        private CommandBar _screenLayoutToolbar = null;

        /// <summary>
        /// Passes a null service provider to WindowPane. Every service lookup made through
        /// GetService in this class therefore relies on the provider the shell supplies when it
        /// sites the pane.
        /// </summary>
        public EditorPane(PVcScreenEditorPkgPackage package)
        : base(null)
        {
            // This is the constructor for the WindowPane class.
            PrivateInit(package);
        }

        #region Overridden WindowPane Implementation
        /// <summary>
        /// The shell hosts whatever this returns. The cast requires ScreenEditor to implement
        /// IWin32Window; a null m_ScreenEditor, as left by Dispose, yields null.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                return (System.Windows.Forms.IWin32Window)m_ScreenEditor;
            }
        }


        #endregion
        /// <summary>
        /// A private initialization method used by the constructor.
        /// </summary>
        private void PrivateInit(PVcScreenEditorPkgPackage package)
        {
            // We can keep a reference to our package.
            m_Package = package;
            // Cleared so the TrackSelection property fetches ITrackSelection lazily on first use
            // instead of at construction time.
            m_TrackSel = null;
            //CheckForIllegalCrossThreadCalls should not be used in release build
            Control.CheckForIllegalCrossThreadCalls = false;

            // The selection container deals with pushing selection to
            // Visual Studio.
            m_SelContainer = new SelectionContainer(true, false);
            // Created before any event subscription. The handlers below dereference m_ScreenEditor
            // without a null check, so it must exist before the first event can arrive.
            m_ScreenEditor = new ScreenEditor(this);

            // The bridge service is looked up through the global provider and cast with 'as'. If
            // the service is missing or does not implement IPVcEventPublisher, evtPub is null and
            // none of the five subscriptions below are made.
            IPVcEventPublisher evtPub = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;

            if (evtPub != null)
            {
                //subscribe for project tag event
                EventHandler<EventArgs> taglistChangedHandler = new EventHandler<EventArgs>(OnTagListChanged);
                // A tag list change marks the panel-device meta objects as stale through
                // OnTagListChanged.
                evtPub.SubscribePVcTagManagerEvent<EventArgs>(PVcTagManagerEventType.TagListChanged, taglistChangedHandler);

                //subscribe for project roles event
                EventHandler<EventArgs> rightListChangedHandler = new EventHandler<EventArgs>(OnRightListChanged);
                evtPub.SubscribePVcSecurityManagerEvent<EventArgs>(PVcSecurityManagerEventType.RightListChanged, rightListChangedHandler);

                // Trend-location changes, panel-device deletion and panel-device renames all use
                // the same handler, OnTrendChanged. Three separate delegates are made, one per
                // event type, and OnClose mirrors each subscription one for one.
                EventHandler<NameEventArgs> onTrendDirAdd = new EventHandler<NameEventArgs>(OnTrendChanged);
                evtPub.SubscribePVcPanelDevicesEvent<NameEventArgs>(PVcPanelDevicesEventType.TrendFileLocationChanged, onTrendDirAdd);

                EventHandler<NameEventArgs> onTrendDirDelete = new EventHandler<NameEventArgs>(OnTrendChanged);
                evtPub.SubscribePVcPanelDevicesEvent<NameEventArgs>(PVcPanelDevicesEventType.PannelDeviceDeleted, onTrendDirDelete);

                EventHandler<NameEventArgs> onTrendDirRename = new EventHandler<NameEventArgs>(OnTrendChanged);
                evtPub.SubscribePVcPanelDevicesEvent<NameEventArgs>(PVcPanelDevicesEventType.PannelDeviceNameChanged,onTrendDirRename );
            }

            // This lookup uses the global service provider, like the lookups used for the bridge
            // and the settings service.
            IValidationUIService validationService = Package.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;
            // Validation start and completion disable and then re-enable the editor window. The
            // subscription is skipped when the validation service cannot be resolved.
            if (validationService != null)
            {
                //subscirbe for vvalidation started event
                EventHandler<EventArgs> ValidationStartedHandler = new EventHandler<EventArgs>(OnValidationStarted);
                validationService.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, ValidationStartedHandler);

                //subscribe for validation complete event
                EventHandler<EventArgs> ValidationCompleteHandler = new EventHandler<EventArgs>(OnValidationComplete);
                validationService.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, ValidationCompleteHandler);
            } 

            // subscribe for protocol changed event
            m_settingSvc = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            // Passed as a method group, so the delegate targets this instance's OnProtocolChanged.
            // OnClose removes it the same way.
            m_settingSvc.SubscribePVcCommSettingEvent<EventArgs>(PVcCommSettingEventType.CommProtocolChangedEvent, OnProtocolChanged);
            // Applies the rule once at construction, so a driver already selected before the
            // editor opens takes effect without waiting for a change event.
            UpdateColVisible();
        } // end of method PrivateInit

        /// <summary>
        /// Re-applies the driver-dependent rule whenever the communication protocol setting
        /// changes.
        /// </summary>
        private void OnProtocolChanged(object sender, EventArgs args)
        {
            UpdateColVisible();
        }

        /// <summary>
        /// Removes the email button from the screens when the current driver name equals one
        /// specific protocol string.
        /// </summary>
        private void UpdateColVisible()
        {
            string strProtocol = m_settingSvc.GetCurrentCHMIDriverName();
            // String.Equals here is ordinal and case-sensitive, so only an exact match of the
            // driver name triggers removal. Any other driver leaves the screens unchanged; nothing
            // here restores buttons that were already removed.
            if (strProtocol.Equals("Allen-Bradley CompactLogix") )
            {
                DeleteEmailButton();
            }
        }

        #region Public Members
        /// <summary>
        /// Return the filename being edited by this editor.
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
        }


        /// <summary>
        /// Used to track tree selection.
        /// </summary>
        private ITrackSelection TrackSelection
        {
            get
            {
                // Resolved on first access and cached. If GetService returns null, the lookup is
                // simply repeated on the next access.
                if (m_TrackSel == null)
                {
                    m_TrackSel = (ITrackSelection)GetService(typeof(ITrackSelection));
                }

                return (m_TrackSel);
            }
        }


        #endregion
        #region IDispose Implementation
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_ScreenEditor")]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The reference is dropped only on the explicit-dispose path. On the finalizer
                // path (disposing false), only the base class runs.
                if (disposing)
                {
                    // Explicitly release our element from our design surface.  Not explicitly
                    // releasing this can cause a crash (particularly in the case where you
                    // were to have multiple windows and moved between them before closing them).
                    // It may not be truly required, but its safer this way.
                    if (m_ScreenEditor != null)
                    {
                        // Drops the reference without calling Dispose on the editor. After this,
                        // the null checks in the service methods make them return false or do
                        // nothing.
                        m_ScreenEditor = null;
                    }

                    // Suppresses finalization of this pane once managed cleanup has run.
                    GC.SuppressFinalize(this);
                }
            }
            finally
            {
                // Make sure the base class always gets called.
                base.Dispose(disposing);
            }
        }
        #endregion
        #region IPersistFileFormat Implementation

        /// <summary>
        /// This CLSID is also the value returned by IPersistFileFormat.GetClassID and
        /// IVsPersistDocData.GetGuidEditorType, since both delegate here.
        /// </summary>
        int IPersist.GetClassID(out Guid pClassID)
        {
            // Called by Visual Studio to ask for our CLSID.  We pass the CLSID
            // that was used to register this editor type.
            pClassID = new Guid("3A1CA32A-9CF9-4054-AACC-9D4D6CE28112");
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Always S_OK; no state is updated after a save.
        /// </summary>
        int IPersistFileFormat.SaveCompleted(string pszFilename)
        {
            // Nothing to do
            return VSConstants.S_OK;
        }

        /// <summary>
        /// m_FileName is returned as it stands, which is an empty string unless Save As or Save
        /// Copy As has appended the extension.
        /// </summary>
        int IPersistFileFormat.GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            // This is called by the document loading code so we can tell it what file
            // extensions we support.
            pnFormatIndex = FORMAT;
            ppszFilename = m_FileName;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns S_OK without touching the editor. SetUntitledDocPath routes here with format
        /// index 0.
        /// </summary>
        int IPersistFileFormat.InitNew(uint nFormatIndex)
        {
            // Called by Visual Studio to create a new file.
            return VSConstants.S_OK;


        }

        /// <summary>
        /// ThrowOnFailure converts a failed HRESULT into an exception. The IPersist implementation
        /// always returns S_OK, so this path always reaches the final return.
        /// </summary>
        int IPersistFileFormat.GetClassID(out Guid pClassID)
        {
            // Returns the class id of the editor
            ErrorHandler.ThrowOnFailure(((IPersist)this).GetClassID(out pClassID));

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returned as is; the format list holds a single entry, which matches FORMAT.
        /// </summary>
        int IPersistFileFormat.GetFormatList(out string ppszFormatList)
        {
            // a list of the formats that this editor supports
            ppszFormatList = "\n";
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Entry point for LoadDocData and ReloadDocData. Only a null path is rejected. Otherwise
        /// the path, mode and read-only flag are not used, and loading means asking the editor to
        /// build its screens.
        /// </summary>
        int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            if (pszFilename == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            // The E_FAIL start value is overwritten before the return. If InitializeScreens
            // throws, the exception propagates to the caller instead of producing E_FAIL.
            int iRes = VSConstants.E_FAIL;

            m_ScreenEditor.InitializeScreens();

            iRes = VSConstants.S_OK;
            return iRes;
        }

        /// <summary>
        /// Always reports not dirty. IsDocDataDirty forwards here, so the shell's dirty checks for
        /// this document see 0.
        /// </summary>
        int IPersistFileFormat.IsDirty(out int pfIsDirty)
        {
            pfIsDirty = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns S_OK for every file name and format, without touching the editor.
        /// </summary>
        int IPersistFileFormat.Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            // called by the shell when the document is saved.  We ignore all parameters
            // as we want to save in the original format
            return VSConstants.S_OK;
        }


        #endregion
        #region IVsPersistDocData Members
        /// <summary>
        /// Dirty state is decided in a single place, IPersistFileFormat.IsDirty.
        /// </summary>
        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            // called by the project on close and QueryStatus to determine if this file is dirty.
            return ((IPersistFileFormat)this).IsDirty(out pfDirty);
        }


        /// <summary>
        /// Save and SilentSave first ask SVsQueryEditQuerySave whether the file may be written,
        /// then act on the answer. Save As and Save Copy As make sure the name carries the
        /// extension and then go straight to the shell. In both branches, the actual write is
        /// performed by IVsUIShell.SaveDocDataToFile, with this object as the document data.
        /// </summary>
        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            // The shell calls this in either a Save or SaveAs
            // scenario.  For our sample it is the same in both cases
            // and we always save in the same file.
            pbstrMkDocumentNew = null;
            pfSaveCanceled = 0;
            int iRes = VSConstants.S_OK;

            switch (dwSave)
            {
                case VSSAVEFLAGS.VSSAVE_Save:
                case VSSAVEFLAGS.VSSAVE_SilentSave:
                    // The service cast is direct, so a service that is missing or of the wrong
                    // type throws here instead of returning an HRESULT.
                    IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)GetService(typeof(SVsQueryEditQuerySave));

                    // Call QueryEditQuerySave
                    uint result = 0;
                    // Passes only the document path, with no attribute array. A failed HRESULT is
                    // returned to the shell unchanged.
                    iRes = queryEditQuerySave.QuerySaveFile(
                        m_FileName,   // full path to document
                        0,            // reserved flags
                        null,         // array of flags returned from GetFileAttribute
                        out result);  // result of the checkout

                    if (ErrorHandler.Failed(iRes))
                        return iRes;

                    // Process according to result from QuerySave
                    switch ((tagVSQuerySaveResult)result)
                    {
                        case tagVSQuerySaveResult.QSR_NoSave_Continue:
                            // In this case there is nothing to do.
                            break;

                        // Any nonzero value tells the caller the save was canceled.
                        // pbstrMkDocumentNew stays null.
                        case tagVSQuerySaveResult.QSR_NoSave_Cancel:
                            // The user canceled the save.
                            pfSaveCanceled = -1;
                            break;

                        // When a forced Save As is requested, the shell is asked to save with the
                        // VSSAVE_SaveAs flag under the current file name.
                        case tagVSQuerySaveResult.QSR_ForceSaveAs:
                            // In this case (Save) we have no UI to give the user (because we are typically
                            // being called by save all on exit, so we will mimic a "Save As"), so we will use the
                            // SaveDocDataToFile function on this interface, passing the grfSaveOpt as Save As
                            IVsUIShell uishell = (IVsUIShell)GetService(typeof(SVsUIShell));

                            iRes = uishell.SaveDocDataToFile(VSSAVEFLAGS.VSSAVE_SaveAs, this, m_FileName,
                                            out pbstrMkDocumentNew,
                                            out pfSaveCanceled);

                            if (ErrorHandler.Failed(iRes))
                                return iRes;

                            break;

                        // The original flag, either Save or SilentSave, is passed through, so the
                        // shell performs the same kind of save that was requested.
                        case tagVSQuerySaveResult.QSR_SaveOK:
                            // Call the shell to do save.

                            // This uses the SaveDocDataToFile that does not provide UI
                            IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
                            iRes = uiShell.SaveDocDataToFile(dwSave, this, m_FileName,
                                                out pbstrMkDocumentNew,
                                                out pfSaveCanceled);

                            if (ErrorHandler.Failed(iRes))
                                return iRes;

                            break;


                        // An unrecognized query-save result throws instead of returning an
                        // HRESULT.
                        default:
                            throw new NotSupportedException("Unsupported result from QEQS");
                    }
                    break;

                case VSSAVEFLAGS.VSSAVE_SaveAs:
                case VSSAVEFLAGS.VSSAVE_SaveCopyAs:
                    {
                        // Compared case-insensitively. "Main.CHA" is left as is, "Main.txt"
                        // becomes "Main.txt.cha", and an empty name becomes ".cha" because
                        // Path.GetExtension("") returns "". The appended name persists in
                        // m_FileName for later GetCurFile and save calls.
                        if (String.Compare(EXTENSION, Path.GetExtension(m_FileName), true, CultureInfo.CurrentCulture) != 0)
                        {
                            m_FileName += EXTENSION;
                        }
                        // Make sure the file name as the right extension


                        // This is were we would have to provide UI for the user to pick the path
                        IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));

                        // pass the request on to the shell
                        iRes = uiShell.SaveDocDataToFile(dwSave, this, m_FileName, out pbstrMkDocumentNew, out pfSaveCanceled);

                        // A failure from the shell is returned as is. On success, the new moniker
                        // the shell reports comes back through pbstrMkDocumentNew.
                        if (ErrorHandler.Failed(iRes))
                        {
                            return iRes;
                        }

                        break;
                    }
                // Flags other than the four handled above throw ArgumentException.
                default:
                    throw new System.ArgumentException("Unsupported Save flag");
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Read mode and read-only flag are both passed as 0; Load does not use either of them.
        /// </summary>
        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            return ((IPersistFileFormat)this).Load(pszMkDocument, 0, 0);
        }

        /// <summary>
        /// The untitled path is not stored; only InitNew runs.
        /// </summary>
        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            return ((IPersistFileFormat)this).InitNew(0);
        }


        /// <summary>
        /// Returns the same fixed CLSID as IPersist.GetClassID.
        /// </summary>
        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            // This is asking for an editor CLSID mainly used for creating and opening new files from the
            // File New and File Open dialog.
            return ((IPersistFileFormat)this).GetClassID(out pClassID);

        }

        /// <summary>
        /// Always S_OK. Teardown of the editor happens in the pane's OnClose override, not here.
        /// </summary>
        int IVsPersistDocData.Close()
        {
            // Not required by our sample
            return VSConstants.S_OK;
        }

        /// <summary>
        /// A value of 1 reports the document as reloadable. A reload calls Load again, which
        /// re-initializes the screens.
        /// </summary>
        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            // Tell the caller that we are reloadable.
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns S_OK without saving and without updating m_FileName, so GetCurFile keeps
        /// reporting the old name.
        /// </summary>
        int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            // Not required for our sample.  SDocData can return E_NOTIMPL, else
            // it should be the same as SaveDocData as we want to save our contents
            // under the new file name.
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The reload flags are passed as Load's mode argument, which Load ignores. m_FileName is
        /// an empty string rather than null, so it passes Load's null check.
        /// </summary>
        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            return ((IPersistFileFormat)this).Load(m_FileName, grfFlags, 0);
        }

        int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            // Nothing to do
            return VSConstants.S_OK;
        }

        #endregion
        #region IVsFileChangeEvents Members

        /// <summary>
        /// Always S_OK; file and directory change notifications have no effect on the editor.
        /// </summary>
        int IVsFileChangeEvents.FilesChanged(uint cChanges, string[] rgpszFile, uint[] rggrfChange)
        {
            // Nothing to do
            return VSConstants.S_OK;
        }

        int IVsFileChangeEvents.DirectoryChanged(string pszDirectory)
        {
            // Nothing to do
            return VSConstants.S_OK;
        }

        #endregion
        #region IVsDocDataFileChangeControl Members

        /// <summary>
        /// Always S_OK; the ignore flag is not recorded.
        /// </summary>
        int IVsDocDataFileChangeControl.IgnoreFileChanges(int fIgnore)
        {
            // Nothing to do
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Loads a string from the resources of the package.
        /// </summary>
        internal string GetResourceString(string resourceName)
        {
            string resourceValue;
            // Resolved from the pane's site. A missing service throws, so this method can only be
            // used after the pane has been sited.
            IVsResourceManager resourceManager = (IVsResourceManager)GetService(typeof(SVsResourceManager));
            if (resourceManager == null)
            {
                throw new InvalidOperationException("Could not get SVsResourceManager service. Make sure the package is Sited before calling this method");
            }
            // The package's type GUID identifies which package's resources to search.
            Guid packageGuid = m_Package.GetType().GUID;
            int hr = resourceManager.LoadResourceString(ref packageGuid, -1, resourceName, out resourceValue);
            // A failed load throws instead of returning a null string.
            ErrorHandler.ThrowOnFailure(hr);
            return resourceValue;
        }

        /// <summary>
        /// Gets called when the ExtensibilityModel is disposed.
        /// </summary>
        protected override void OnClose()
        {
            //unsubscribe project tags changed event
            IPVcEventPublisher evtPub = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;

            // Each delegate built here wraps the same instance and method as the one built in
            // PrivateInit. Delegates with equal target and method compare equal, so the publisher
            // can match and remove the original subscription.
            if (evtPub != null)
            {
                EventHandler<EventArgs> taglistChangedHandler = new EventHandler<EventArgs>(OnTagListChanged);
                evtPub.UnsubscribePVcTagManagerEvent<EventArgs>(PVcTagManagerEventType.TagListChanged, taglistChangedHandler);

                //unsubscribe for project roles event
                EventHandler<EventArgs> rightListChangedHandler = new EventHandler<EventArgs>(OnRightListChanged);
                evtPub.UnsubscribePVcSecurityManagerEvent<EventArgs>(PVcSecurityManagerEventType.RightListChanged, rightListChangedHandler);

                EventHandler<NameEventArgs> onTrendDirAdd = new EventHandler<NameEventArgs>(OnTrendChanged);
                evtPub.UnsubscribePVcPanelDevicesEvent<NameEventArgs>(PVcPanelDevicesEventType.TrendFileLocationChanged, onTrendDirAdd);

                EventHandler<NameEventArgs> onTrendDirDelete = new EventHandler<NameEventArgs>(OnTrendChanged);
                evtPub.UnsubscribePVcPanelDevicesEvent<NameEventArgs>(PVcPanelDevicesEventType.PannelDeviceDeleted, onTrendDirDelete);

                EventHandler<NameEventArgs> onTrendDirRename = new EventHandler<NameEventArgs>(OnTrendChanged);
                evtPub.UnsubscribePVcPanelDevicesEvent<NameEventArgs>(PVcPanelDevicesEventType.PannelDeviceNameChanged, onTrendDirRename);
            }

            IValidationUIService validationService = Package.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;
            if (validationService != null)
            {
                //unsubscribe for validation started event
                EventHandler<EventArgs> ValidationStartedHandler = new EventHandler<EventArgs>(OnValidationStarted);
                validationService.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, ValidationStartedHandler);

                //unsubscribe for validation complete event
                EventHandler<EventArgs> ValidationCompleteHandler = new EventHandler<EventArgs>(OnValidationComplete);
                validationService.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, ValidationCompleteHandler);
            } 
            // Guarded because PrivateInit stores whatever the settings-service lookup returned.
            if (m_settingSvc != null)
            {
                m_settingSvc.UnSubscribePVcCommSettingEvent<EventArgs>(PVcCommSettingEventType.CommProtocolChangedEvent, OnProtocolChanged);
            }
            // Deletes the editor after all event subscriptions are removed, so no handler runs
            // against a deleted editor. base.OnClose is called last.
            m_ScreenEditor.Delete();

            base.OnClose();
        }

        /// <summary>
        /// Disables the editor window while validation runs. OnValidationComplete re-enables it.
        /// </summary>
        private void OnValidationStarted(object sender, EventArgs args)
        {
            m_ScreenEditor.EnableWindow(false);
        }

        private void OnValidationComplete(object sender, EventArgs args)
        {
            m_ScreenEditor.EnableWindow(true);
        }
        /// <summary>
        ///  handler (listener) for tag list changed event
        /// </summary>
        private void OnTagListChanged(object sender, EventArgs args)
        {
            // The tag list feeds panel-device meta objects, so only those are invalidated. Screen
            // meta objects are left alone.
            m_ScreenEditor.InvalidatePanelDeviceMetaObjects();
        }

        /// <summary>
        ///  handler (listener) for trend changed events
        /// </summary>
        public void OnTrendChanged(object sender, NameEventArgs args)
        {
            // Public, unlike the other handlers. Trend-location, device-delete and device-rename
            // events all arrive here and get the same panel-device invalidation.
            m_ScreenEditor.InvalidatePanelDeviceMetaObjects();
        }

        /// <summary>
        ///  handler (listener) for right list changed event
        /// </summary>
        private void OnRightListChanged(object sender, EventArgs args)
        {
            // Security rights affect screen meta objects, so those are invalidated rather than the
            // panel-device ones.
            m_ScreenEditor.InvalidateScreenMetaObjects();
        }

        //handle IVsToolboxUser
        int IVsToolboxUser.IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            // Returns 0 (S_OK) when the data object carries a PanelDeviceInfo, which marks the
            // item as accepted. Returns 1 (S_FALSE) otherwise.
            OleDataObject olePDO = new OleDataObject(pDO);
            if (olePDO.GetDataPresent(typeof(PanelDeviceInfo)))
            {
                return 0;
            }
            return 1;           
        }

        /// <summary>
        /// A picked single-point device is placed at position 0,0 on the current screen, then
        /// selected, and focus moves to this pane. Multi-point devices and data without a
        /// PanelDeviceInfo are ignored. The method returns 0 in every case, including when
        /// CheckDeviceInfo rejects the device.
        /// </summary>
        int IVsToolboxUser.ItemPicked(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            OleDataObject olePDO = new OleDataObject(pDO);
            if(olePDO.GetDataPresent(typeof(PanelDeviceInfo)))
            {
                PanelDeviceInfo info = (PanelDeviceInfo)olePDO.GetData(typeof(PanelDeviceInfo));
                if (!info.MultiPointDevice)
                {
                    PanelDevice device = null;
                    if (m_ScreenEditor.CurrentScreen.CheckDeviceInfo(info))
                    {
                        // Position and size arguments are all zero, so placement and sizing of the
                        // new device are left to CreatePanelDevice.
                        device = m_ScreenEditor.CurrentScreen.CreatePanelDevice(info.DeviceEnum,0, 0, 0, 0, null,0, true);
                    }

                    if (device != null)
                    {
                        // Deselects everything first, so the new device ends up as the only
                        // selected device.
                        m_ScreenEditor.CurrentScreen.DeselectAllPanelDevices();
                        m_ScreenEditor.CurrentScreen.SelectDevice(device);

                        this.SetFocus();

                        IVsToolbox2 toolbox = (IVsToolbox2)this.GetService(typeof(SVsToolbox));
                        if (toolbox != null)
                        {
                            // Passing null clears the toolbox's selected item once the device has
                            // been placed.
                            toolbox.SelectItem(null);
                        }
                    }
                }
            }
            return 0;
        }

        public IVsWindowFrame GetFrame()
        {
            // Returns null when the frame service is unavailable. SetFocus checks for that case.
            IVsWindowFrame frame = (IVsWindowFrame)this.GetService(typeof(SVsWindowFrame));
            return frame;
        }

        /// <summary>
        /// Shows the frame, if there is one, and then focuses the current screen. The screen focus
        /// is applied even when no frame was found.
        /// </summary>
        public void SetFocus()
        {
            IVsWindowFrame frame = GetFrame();
            if (frame != null)
            {
                frame.Show();
            }

            m_ScreenEditor.CurrentScreen.Focus();
        }

        #region IScreenEditorService

        /// <summary>
        /// Forwards to the editor. Returns false when there is no editor; otherwise returns the
        /// editor's own result.
        /// </summary>
        public bool ShowScreen(int screenNum)
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.ShowScreen(screenNum);
            }
            return false;
        }

        public bool DeleteScreen(int screenNum)
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.DeleteScreen(screenNum);
            }
            return false;
        }

        public bool SetScreenName(int screenNum, string screenName)
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.SetScreenName(screenNum, screenName);
            }
            return false;
        }

        /// <summary>
        /// Toggles the grid rather than only showing it, so two calls restore the original state.
        /// IsGridVisible reports the resulting state.
        /// </summary>
        public void ShowGrid()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.ToggleGrid();
            }
        }

        public bool IsGridVisible()
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.IsGridVisible;
            }
            return false;
        }

        /// <summary>
        /// Returns true even when there is no editor. The align, distribute, order and zoom methods
        /// below follow the same pattern, so callers should check CanAlign, CanDistribute,
        /// CanReOrder or CanZoomIn/CanZoomOut first.
        /// </summary>
        public bool AlignLeft()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.AlignLeft();                
            }
            return true;
        }

        public bool AlignRight()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.AlignRight();
            }
            return true;
        }

        public bool AlignTop()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.AlignTop();
            }
            return true;
        }

        public bool AlignBottom()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.AlignBottom();
            }
            return true;
        }

        public bool AlignCenters()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.AlignCenters();
            }
            return true;
        }

        public bool AlignMiddles()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.AlignMiddles();
            }
            return true;
        }

        /// <summary>
        /// Requires at least two selected devices. For example, 1 selected gives false and 2
        /// selected gives true.
        /// </summary>
        public bool CanAlign()
        {
            if (m_ScreenEditor != null)
            {
                if (m_ScreenEditor.GetSelectedPanelDeviceCount() < 2)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public bool DistributeHorizontally()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.DistributeHorizontally();
            }
            return true;
        }

        public bool DistributeVertically()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.DistributeVertically();
            }
            return true;
        }

        /// <summary>
        /// Requires at least three selected devices. For example, 2 selected gives false and 3
        /// selected gives true.
        /// </summary>
        public bool CanDistribute()
        {
            if (m_ScreenEditor != null)
            {
                if (m_ScreenEditor.GetSelectedPanelDeviceCount() < 3)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public bool BringToFront()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.BringDevicesToFront();
            }
            return true;

        }

        public bool SendToBack()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.SendDevicesToBack();
            }
            return true;

        }

        public bool BringForward()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.BringDevicesForward();
            }
            return true;
        }

        public bool SendBackward()
        {
            if(m_ScreenEditor !=null)
            {
                m_ScreenEditor.CurrentScreen.SendDevicesBackward();
            }
            return true;
        }

        /// <summary>
        /// True only when exactly one device is selected and the screen holds more than that one
        /// device. For example, 1 selected of 4 gives true, 1 of 1 gives false, and 2 of 4 gives
        /// false.
        /// </summary>
        public bool CanReOrder()
        {
            if (m_ScreenEditor != null)
            {
                if (m_ScreenEditor.GetSelectedPanelDeviceCount() == 1
                    &&m_ScreenEditor.GetSelectedPanelDeviceCount()!=m_ScreenEditor.GetPanelDeviceCount())
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public bool ZoomIn()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.ZoomIn();
            }
            return true;
        }

        public bool ZoomOut()
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.ZoomOut();
            }
            return true;
        }


        /// <summary>
        /// Returns false when there is no editor; otherwise the editor decides.
        /// </summary>
        public bool CanZoomIn()
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.CanZoomIn();
            }
            return false;
        }

        public bool CanZoomOut()
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.CanZoomOut();
            }
            return false;
        }

        /// <summary>
        /// The create flag passed to FindToolWindow is bShow. Showing creates the window if needed,
        /// while hiding returns false when the window does not exist yet.
        /// </summary>
        public bool ShowUDOLib(bool bShow)
        {
            //find the tool window 
            UserDefinedObjectToolWindow window = m_Package.FindToolWindow(typeof(UserDefinedObjectToolWindow), 0, bShow) as UserDefinedObjectToolWindow;
            if ((null == window) || (null == window.Frame))
            {
                return false;
            }

            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            // Bring the tool window to the front and give it focus. 
            if (bShow)
            {
                // After the window is shown, it is pointed at the screen node of the project
                // hierarchy, when the project-organization service is available.
                ErrorHandler.ThrowOnFailure(windowFrame.Show());

                IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                //if it is not sample page
                if (service != null)
                {
                    IVsHierarchy hierarchy = null;
                    uint itemId = 0;

                    // Fills in the hierarchy and item id of the screen node. The tool window
                    // tracks that node through TrackNodeSelection.
                    service.GetNodeHierarchy(PVcNodeHierarchy.PVcScreenNodeHierarchy, out hierarchy, out itemId);
                    window.TrackNodeSelection(hierarchy, itemId);
                }
            }
                // Hide it. 
            else
            {
                // Hiding keeps the tool window instance, so a later call to show can reuse it.
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());
            }

            return true;
        }

        public bool RefreshUDOLib()
        {
            //find the tool window 
            UserDefinedObjectToolWindow window = m_Package.FindToolWindow(typeof(UserDefinedObjectToolWindow), 0, true) as UserDefinedObjectToolWindow;
            if ((null == window) || (null == window.Frame))
            {
                return false;
            }

            UDOWindowControl userDefined = window.Window as UDOWindowControl;
            if (userDefined != null)
            {
                userDefined.InitializeEditor();
            }

            return true;
        }

        public bool AddUDOToLibrary()
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.CurrentScreen.AddUDOToLibrary();
            }
            return false;
        }

        public int GetSelectedPanelDeviceCount()
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.GetSelectedPanelDeviceCount();
            }
            return 0;
        }

        /// <summary>
        /// Clears the selection, then creates the user-defined object with the given id at position
        /// 0,0 on the current screen and moves focus to this pane. The creation result is returned.
        /// </summary>
        public bool CreateUDO(int udoId)
        {
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.CurrentScreen.DeselectAllPanelDevices();
                bool bCreateDevice = m_ScreenEditor.CurrentScreen.CreateUDO(udoId, 0, 0);
                SetFocus();
                return bCreateDevice;
            }

            return false;
        }

        public UDOCreateMode GetUDOCreateMode()
        {
            // When there is no window, frame or UDO control, the mode falls back to
            // IgnoreUnknownTags.
            UserDefinedObjectToolWindow window = m_Package.FindToolWindow(typeof(UserDefinedObjectToolWindow), 0, true) as UserDefinedObjectToolWindow;
            if ((null == window) || (null == window.Frame))
            {
                return UDOCreateMode.IgnoreUnknownTags;
            }

            UDOWindowControl userDefined = window.Window as UDOWindowControl;
            if (userDefined == null)
            {
                return UDOCreateMode.IgnoreUnknownTags;
            }
            return userDefined.GetUDOCreateMode();

        }

        public void GetScreenReportData(out List<ScreenReportData> listScreenData)
        {
            // Set to null first, so callers receive null when there is no editor.
            listScreenData = null;
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.GetScreenReportData(out listScreenData);
            }
            
        }

        #endregion
        #region IScreenEditorService Private Methods


#pragma warning disable 67, 169
        /// <summary>
        /// All classes capable to send the event for the specified event type
        /// must have this method.
        /// </summary>
        /// <param name="eventType">The event type, for when an external client
        /// wants to subscribe for an event from this instance of PVcScreenEditorService.</param>
        /// <param name="handler">The handler delegate</param>
        /// <typeparam name="T">The type of the EventArgs that this handler handles.
        /// It must be a type derived from EventArgs</typeparam>
        public void SubscribePVcScreenEditorEvent<T>(PVcScreenEditorEventType eventType,
            EventHandler<T> handler) where T : EventArgs
        {
        }

        /// <summary>
        /// Used to unsubscribe the delegates that have been subscribed earlier
        /// through the Subscribe....() method. 
        /// All classes capable to send the event for the specified event type
        /// must have this method defined.
        /// </summary>
        /// <param name="eventType">The event type</param>
        /// <param name="handler">The handler delegate</param>
        /// <typeparam name="T">The type of the EventArgs that this handler handles.
        /// It must be a type derived from EventArgs</typeparam>
        public void UnsubscribePVcScreenEditorEvent<T>(PVcScreenEditorEventType eventType,
            EventHandler<T> handler) where T : EventArgs
        {
        }

        public void FirePanelDeviceSelectionChangedEvent()
        {
        }
#pragma warning restore 67, 169


        /// <summary>
        /// No null check on the editor, unlike most service methods; the current screen's Flash is
        /// called directly.
        /// </summary>
        public void FlashDevice(int deviceId)
        {
            m_ScreenEditor.CurrentScreen.Flash(deviceId);
        }

        #endregion

        #region IOLeCommandTaget Implementation

        /// <summary>
        /// Handles only the standard 97 command set. Undo and MultiLevelUndo both perform a single
        /// DoUndo, and Redo and MultiLevelRedo both perform a single DoRedo. The execution options
        /// and in/out arguments are ignored.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {                   
                    case VSConstants.VSStd97CmdID.Copy:
                        {
                            m_ScreenEditor.DoCopy();
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Cut:
                        {
                            m_ScreenEditor.DoCut();
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Paste:
                        {
                            // Paste is invoked with the argument false.
                            m_ScreenEditor.DoPaste(false);
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.SelectAll:
                        {
                            m_ScreenEditor.DoSelectAll();
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Delete:
                        {
                            m_ScreenEditor.DoDelete();
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Undo:
                        {
                            m_ScreenEditor.DoUndo();
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Redo:
                        {
                            m_ScreenEditor.DoRedo();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.MultiLevelUndo:
                        {
                            m_ScreenEditor.DoUndo();
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.MultiLevelRedo:
                        {
                            m_ScreenEditor.DoRedo();
                            return VSConstants.S_OK;
                        }

                }
                // A command in the standard set that is not listed above is reported as not
                // supported, so the shell can route it to another handler.
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            // Commands from any other group return UNKNOWNGROUP.
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// Only prgCmds[0] is read and updated. SUPPORTED is always set for the listed commands,
        /// and ENABLED is added when the editor's matching Can* check passes.
        /// </summary>
        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (prgCmds == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)prgCmds[0].cmdID)
                {
                    // Cut is enabled by the same CanCopy check as Copy.
                    case VSConstants.VSStd97CmdID.Cut:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanCopy())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Copy:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanCopy())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Paste:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanPaste())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }

                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.SelectAll:
                        {
                            // Select All is reported as enabled regardless of editor state.
                            prgCmds[0].cmdf = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED);
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Delete:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanDelete())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Undo:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanUndo())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }

                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.Redo:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanRedo())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.MultiLevelUndo:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanUndo())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }

                            return VSConstants.S_OK;
                        }

                    case VSConstants.VSStd97CmdID.MultiLevelRedo:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (m_ScreenEditor.CanRedo())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }

                }
                // Listed commands answer above; the rest of the set is reported as not supported.
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Publishes the given hierarchy item as the shell's current selection. A null hierarchy,
        /// or no IVsTrackSelectionEx service, means nothing happens.
        /// </summary>
        public void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
            if (hierarchy != null)
            {
                IVsTrackSelectionEx trackSel;
                trackSel = GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;

                if (trackSel != null)
                {
                    IntPtr hier = IntPtr.Zero;
                    try
                    {
                        // GetComInterfaceForObject returns an interface pointer that holds a COM
                        // reference. The finally block releases it, even when OnSelectChangeEx
                        // throws.
                        hier = Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                        // SELCONTAINER_DONTCHANGE keeps the current selection container and
                        // changes only the selected hierarchy item.
                        trackSel.OnSelectChangeEx(hier, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
                    }
                    finally
                    {
                        if (hier != IntPtr.Zero)
                        {
                            Marshal.Release(hier);
                        }
                    }
                }
            }
        }
        
        #endregion


        //API to be used by PerformanceCalLib Package
        public bool GetPannelDeviceMetaObjectFromScreen(out List<PanelDeviceLibrary.MetaObjects.MetaObject> metaObject,
            out List<string> screenNamList)
        {
            // Both out lists start as null and stay null when there is no editor. The method still
            // returns true in that case.
            metaObject = null;

            screenNamList = null;
            if (m_ScreenEditor != null)
            {
                m_ScreenEditor.GetPannelDeviceMetaObjectFromScreen(out metaObject, out screenNamList);
            }
            return true;
        }

        /// <summary>
        /// Returns false when there is no editor; otherwise returns the editor's result.
        /// </summary>
        public bool OpenAllScreens()
        {
            if (m_ScreenEditor != null)
            {
                return m_ScreenEditor.OpenAllScreens();
            }
            return false;
        }

        /// <summary>
        /// set value of ScreenMetaObject list
        /// </summary>
        /// <param name="outList"></param>
        /// <returns>
        /// always true
        /// </returns>
        public bool GetScreens(out List<PanelDeviceLibrary.MetaObjects.ScreenMetaObject> outList)
        {
            // The editor fills this list. Each device's m_ScreenMetaObject is then copied into a
            // new list, in the same order.
            List<ScreenDevice> screenDeviceList;
            m_ScreenEditor.GetScreenDevices(out screenDeviceList);
            outList = new List<PanelDeviceLibrary.MetaObjects.ScreenMetaObject>();
            foreach (ScreenDevice device in screenDeviceList )
            {
                outList.Add(device.m_ScreenMetaObject);
            }
            return true;
        }

        /// <summary>
        /// Called from UpdateColVisible at construction and on every protocol change.
        /// OpenAllScreens runs first, so the editor's email-button removal runs with all screens
        /// opened.
        /// </summary>
        public void DeleteEmailButton()
        {
            if (m_ScreenEditor == null)
                return;

            OpenAllScreens();

            m_ScreenEditor.DeleteEmailButton();
        }

        #region IVsWindowFrameNotify3 implementation

        /// <summary>
        /// Returns S_OK without changing the save options.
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

        /// <summary>
        /// Shows the screen layout toolbar when this frame is shown, maximized or its tab is
        /// activated, and hides it for every other show state.
        /// </summary>
        public int OnShow(int fShow)
        {
            try
            {
                // The lookup is retried on each OnShow until it succeeds. The result is then
                // cached.
                if (_screenLayoutToolbar == null)
                {
                    DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                    _screenLayoutToolbar = FindCommandBar(GuidList.guidPVcScreenEditorPkgCmdSet, 1);
                }

                // If the command bar cannot be found, the call returns S_OK without changing
                // toolbar visibility.
                if (_screenLayoutToolbar == null)
                {
                    return VSConstants.S_OK;
                }

                switch ((__FRAMESHOW)fShow)
                {
                    case __FRAMESHOW.FRAMESHOW_WinShown:
                    case __FRAMESHOW.FRAMESHOW_WinMaximized:
                    case __FRAMESHOW.FRAMESHOW_TabActivated:
                        {
                            _screenLayoutToolbar.Visible = true;
                        }
                        break;
                    default:
                        {
                            _screenLayoutToolbar.Visible = false;
                        };
                        break;
                }

            }
            catch
            {
                // Any exception during lookup or the visibility change clears the cache, so the
                // next OnShow looks the toolbar up again. The caller still receives S_OK.
                _screenLayoutToolbar = null;
            }
            return VSConstants.S_OK;
        }


        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Uses the DTE object as an OLE service provider to obtain IVsProfferCommands, then asks
        /// it for the command bar with the given command-set GUID and menu id.
        /// </summary>
        private CommandBar FindCommandBar(Guid guidCmdGroup, uint menuID)
        {
            // Get the DTE as the root automation object.
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));

            // We need to access some functionality from the profferred service
            IOleServiceProvider oleServiceProvider = (IOleServiceProvider)dte;
            Guid guidService = typeof(IVsProfferCommands).GUID;
            object objService = null;
            // The same GUID serves as both the service id and the interface id.
            int hr = oleServiceProvider.QueryService(ref guidService, ref guidService, out objService);
            // Any HRESULT other than S_OK yields null. The 'as' cast also yields null when the
            // returned object is not a CommandBar.
            if (hr == VSConstants.S_OK)
            {
                IVsProfferCommands psProfferCommands = (IVsProfferCommands)objService;

                return psProfferCommands.FindCommandBar(IntPtr.Zero, ref guidCmdGroup, menuID) as CommandBar;

            }
            return null;
        }
    }
}
