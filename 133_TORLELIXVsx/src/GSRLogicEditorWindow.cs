/*
 * Hosts the active device's safety logic editor workspace as the content of a Visual Studio pane
 * that also serves as its own document data and toolbox user. The constructor looks up the
 * workspace for the active device and subscribes to the workspace's highlight changes, the active
 * model's dirty flag, the online session's online/offline actions and the device name; OnClose
 * detaches the same handlers. Dirty-flag and name changes rebuild the frame captions, and
 * highlight changes expand and select the toolbox tab for the chosen safety function lane. Toolbox
 * items are accepted only when they match the active device's catalog id and firmware revision.
 * The persistence members report success and hold only a format index, a file name and a dirty
 * flag.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TORLELIX.ContextHelper;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.View;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.View;
using TORLELIX.Utility;
using OLE = Microsoft.VisualStudio.OLE.Interop;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    /// 
    [Guid("7651a703-06e5-11d1-8ebd-00a0c90f26ea")]
    public sealed class GSRLogicEditorWindow : GSRToolWindowBase, IVsPersistDocData, IPersistFileFormat, IVsToolboxUser
    {
        /// <summary>
        /// The single format index this pane accepts: InitNew rejects any other value and
        /// GetCurFile reports this one.
        /// </summary>
        private const uint fileFormat = 0;

        #region Fields

        private string fileName;
        private bool isDirty;

        /// <summary>
        /// Shared by all instances and created on first use through the Logger property.
        /// </summary>
        private static GSRLogger logger_;

        private SafetyEditorWorkspace editorWorkspace_;

        /// <summary>
        /// True when the online session's last action was Offline; while it is set, IsSupported
        /// refuses every toolbox item.
        /// </summary>
        private bool IsToolboxDisabled { get; set; }
        #endregion
        #region Properties

        /// <summary>
        /// MethodBase.GetCurrentMethod() inside this getter has this class as its declaring type,
        /// so the logger is named after this window.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Looked up from the services provider on every access rather than cached, so it follows
        /// whatever manager is registered at that moment.
        /// </summary>
        private ISLEDataManager SLEDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }

        #endregion
        #region Constructor

        public GSRLogicEditorWindow()
            : base(null)
        {
            BitmapResourceID = 301;
            BitmapIndex = 1;
            
            IDeviceDataManager dataMgr = DeviceDataManager;
            if (dataMgr != null)
            {
                string activeDeviceID = dataMgr.ActiveDeviceId;
                // The workspace must be a SafetyEditorWorkspace registered for the active device
                // id. Otherwise the failure is logged and construction fails with an exception.
                editorWorkspace_ = SLEDataMgr.GetSafetyEditorWorkspace(
                    activeDeviceID) as SafetyEditorWorkspace;
                if (editorWorkspace_ == null)
                {
                    string message = string.Format(
                        "Failed to find safety editor workspace window for device '{0}'",
                        activeDeviceID);
                    Logger.Error(message);
                    throw new Exception(message);
                }
            }

            editorWorkspace_.HighlightTargetChangedEvent += OnHighlightTargetChanged;
            // The workspace itself becomes the pane's content, so the editor UI is the workspace
            // control.
            Content = editorWorkspace_;

            // Removing before adding keeps each handler attached only once, even if it was already
            // subscribed. The session and device name events below follow the same pattern.
            if (SLEDataMgr.ActiveModel != null)
            {
                SLEDataMgr.ActiveModel.SLEDirtyChanged -= SLEDataManager_ConfigDirtyChanged;
                SLEDataMgr.ActiveModel.SLEDirtyChanged +=
                    SLEDataManager_ConfigDirtyChanged;
            }

            if (OnlineSession != null)
            {
                OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
                OnlineSession.OnlineOfflineActionTriggered += OnlineSession_OnlineOfflineActionTriggered;
                // Seeds the toolbox flag from the session's current action, because the event
                // handler only updates it on later actions.
                IsToolboxDisabled = OnlineSession.CurrentOnlineOfflineAction == OnlineOfflineAction.Offline;
            }

            ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
            ActiveDeviceConfig.DeviceNameChanged += OnDeviceNameChanged;
        }

        /// <summary>
        /// Null when there is no active device configuration; IsOnline then reports false.
        /// </summary>
        private IOnlineSession OnlineSession
        {
            get { return ActiveDeviceConfig != null ? ActiveDeviceConfig.OnlineSession : null; }
        }

        private bool IsOnline
        {
            get
            {
                return OnlineSession != null && OnlineSession.IsOnline;
            }
        }
        /// <summary>
        /// A renamed device puts its new name into the frame caption.
        /// </summary>
        private void OnDeviceNameChanged(object sender, EventArgs args)
        {
            SetCaption(ActiveDeviceConfig.DeviceName);
        }

        /// <summary>
        /// The frame caption gets name. The editor caption is the localized suffix, with the dirty
        /// marker added when the active model is dirty and removed otherwise, and left unchanged
        /// when there is no active model. The owner caption is set to whatever the frame reports as
        /// its bitmap resource. Nothing is set when no frame service is available.
        /// </summary>
        protected override void SetCaption(string name)
        {
            string caption = GeneralRes.LogicEditorSuffixCaption;
            if (SLEDataMgr.ActiveModel != null)
            {
                if (SLEDataMgr.ActiveModel.IsSLEDirty)
                {
                    caption = DirtyFlagHelper.AddDirtyFlag(caption);
                }
                else
                {
                    caption = DirtyFlagHelper.RemoveDirtyFlag(caption);
                }
            }
            IVsWindowFrame frame = GetService(typeof(IVsWindowFrame)) as IVsWindowFrame;
            if (frame != null)
            {
                frame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, name);
                frame.SetProperty((int)__VSFPROPID.VSFPROPID_EditorCaption, caption);
                object bitmapResourceObj;
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_BitmapResource,out bitmapResourceObj);
                frame.SetProperty((int)__VSFPROPID.VSFPROPID_OwnerCaption, bitmapResourceObj);
            }
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor, so the closed pane no longer receives
        /// model, session, name or highlight events.
        /// </summary>
        public override int OnClose(ref uint pgrfSaveOptions)
        {
            base.OnClose(ref pgrfSaveOptions);

            if (ActiveDeviceConfig != null)
            {
                ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
            }

            this.editorWorkspace_.HighlightTargetChangedEvent -=
                OnHighlightTargetChanged;

            if (SLEDataMgr.ActiveModel != null)
            {
                SLEDataMgr.ActiveModel.SLEDirtyChanged -= SLEDataManager_ConfigDirtyChanged;
            }

            if (OnlineSession != null)
            {
                OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
            }

            return VSConstants.S_OK;
        }

        public override int OnShow(int fShow)
        {
            base.OnShow(fShow);
            if ((__FRAMESHOW)fShow == __FRAMESHOW.FRAMESHOW_WinShown
                || (__FRAMESHOW)fShow == __FRAMESHOW.FRAMESHOW_TabActivated)
            {
                // Without a device header view model there is no device to edit. The editor window
                // for the project's persist file (project directory plus the localized persist
                // file name) is closed, and S_FALSE is returned instead of refreshing the
                // captions.
                if (DeviceHeaderVM == null)
                {
                    string projectFileName = Path.Combine(DataMgr.GSRProjectDirectory,
                        GeneralRes.ProjectPersistFileName);

                    ShellUtils.CloseEditoryFactoryWindow(projectFileName);
                    return VSConstants.S_FALSE;
                }
                // Captions and the help keyword are refreshed each time the pane is shown or its
                // tab activated; the base call above has already restored the selection context.
                SetCaption(ActiveDeviceConfig.DeviceName);
                GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyLogicEditor);
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Null unless the device view manager exists, has an active view factory, and that
        /// factory's detail-header view model is a GSRDeviceHeaderViewModel.
        /// </summary>
        private GSRDeviceHeaderViewModel DeviceHeaderVM
        {
            get
            {
                IDeviceViewManager manager =
                    GsrServicesProvider.Instance.GetServiceProvider(
                        typeof(IDeviceViewManager)) as IDeviceViewManager;

                if (manager != null && manager.ActiveDeviceViewFactory != null)
                {
                    return manager.ActiveDeviceViewFactory.GetViewModel(Guids.CAT_DetailWinHeader)
                        as GSRDeviceHeaderViewModel;
                }

                return null;
            }
        }

        #endregion
        #region ToolBox

        /// <summary>
        /// Returns S_OK only for ToolboxItemData whose catalog id matches the active device's
        /// through EqualsOrdinal and whose firmware revision equals the device's. For example, an
        /// item with the right catalog id but a different revision gets S_FALSE. Every item is
        /// refused while the toolbox is disabled.
        /// </summary>
        int IVsToolboxUser.IsSupported(OLE.IDataObject pDO)
        {
            if (IsToolboxDisabled)
            {
                return VSConstants.S_FALSE;
            }
            OleDataObject oleDO = new OleDataObject(pDO);

            if (oleDO.GetDataPresent(typeof(ToolboxItemData)))
            {
                var toolboxItemData = (ToolboxItemData)oleDO.GetData(typeof(ToolboxItemData));
                if (toolboxItemData != null)
                {
                    string mdCatalogID = ActiveMetaData.CatalogId;
                    MajorMinorRevision mmr = ActiveMetaData.GsrFWRevision;
                    MajorMinorRevision dataMMR = new MajorMinorRevision(toolboxItemData.FWRevision);
                    if(mdCatalogID.EqualsOrdinal(toolboxItemData.CatalogID)
                        && mmr.Equals(dataMMR))
                    {
                        return VSConstants.S_OK;
                    }
                }
            }

            return VSConstants.S_FALSE;
        }
    
        /// <summary>
        /// Only draggable toolbox items are forwarded to the workspace. S_OK is returned when the
        /// workspace reports that it handled the pick, S_FALSE otherwise.
        /// </summary>
        int IVsToolboxUser.ItemPicked(OLE.IDataObject pDO)
        {
            OleDataObject oleDO = new OleDataObject(pDO);

            if (oleDO.GetDataPresent(typeof(ToolboxItemData)))
            {
                var toolboxItemData = (ToolboxItemData)oleDO.GetData(typeof(ToolboxItemData));
                if (toolboxItemData.IsDragable)
                {
                    if (editorWorkspace_.OnToolboxItemPicked(toolboxItemData))
                    {
                        return VSConstants.S_OK;
                    }
                }
            }

            return VSConstants.S_FALSE;
        }

        #endregion

        #region IPersiste

        /// <summary>
        /// Identifies the pane by the editor factory GUID; the IPersistFileFormat and
        /// IVsPersistDocData class-id queries both resolve here.
        /// </summary>
        int OLE.IPersist.GetClassID(out Guid pClassID)
        {
            pClassID = GuidList.GuidEditorFactory;
            return VSConstants.S_OK;
        }

        #endregion

        #region IPersistFileFormat members

        int IPersistFileFormat.GetClassID(out Guid pClassID)
        {
            ((OLE.IPersist)this).GetClassID(out pClassID);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reports the stored fileName together with the single supported format index.
        /// </summary>
        int IPersistFileFormat.GetCurFile(out string ppszFilename,
            out uint pnFormatIndex)
        {
            pnFormatIndex = fileFormat;
            ppszFilename = fileName;
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.GetFormatList(out string ppszFormatList)
        {
            ppszFormatList = string.Empty;
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Any index other than 0 throws ArgumentException rather than returning an error HRESULT;
        /// a new document starts clean.
        /// </summary>
        int IPersistFileFormat.InitNew(uint nFormatIndex)
        {
            if (nFormatIndex != fileFormat)
            {
                throw new ArgumentException(
                    "Unsupported file format: " + nFormatIndex);
            }

            this.isDirty = false;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Maps the bool flag to the COM convention of 1 for dirty and 0 for clean.
        /// </summary>
        int IPersistFileFormat.IsDirty(out int pfIsDirty)
        {
            if (isDirty)
            {
                pfIsDirty = 1;
            }
            else
            {
                pfIsDirty = 0;
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// No file is read. The call throws ArgumentNullException only when there is neither a file
        /// name argument nor a stored fileName; otherwise it reports success.
        /// </summary>
        int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            if (pszFilename == null)
            {
                if (fileName == null || fileName.Length == 0)
                {
                    throw new ArgumentNullException("pszFilename");
                }
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Saving writes nothing and reports success; SaveDocData likewise reports no new moniker
        /// and no cancellation.
        /// </summary>
        int IPersistFileFormat.Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            return VSConstants.S_OK;
        }


        #endregion

        #region IPersistDocData

        int IVsPersistDocData.Close()
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            return ((IPersistFileFormat)this).GetClassID(out pClassID);
        }

        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            return ((IPersistFileFormat)this).IsDirty(out pfDirty);
        }

        /// <summary>
        /// The data is reported as reloadable, and ReloadDocData then routes to Load with a null
        /// name, which succeeds only when fileName holds a value.
        /// </summary>
        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            return ((IPersistFileFormat)this).Load(pszMkDocument, 0, 0);
        }

        int IVsPersistDocData.OnRegisterDocData(uint docCookie,
            IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            return ((IPersistFileFormat)this).Load(null, grfFlags, 0);
        }

        int IVsPersistDocData.RenameDocData(uint grfAttribs,
            IVsHierarchy pHierNew, uint itemidNew,
            string pszMkDocumentNew)
        {
            return VSConstants.S_OK;
        }

        [SuppressMessage("Microsoft.Globalization",
           "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave,
            out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = null;
            pfSaveCanceled = 0;

            return VSConstants.S_OK;
        }

        /// <summary>
        /// An untitled path is treated as a new document in format 0, which resets the dirty flag.
        /// </summary>
        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            return ((IPersistFileFormat)this).InitNew(fileFormat);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Compares the previous and new lane before storing the new one, so the tab selection is
        /// forced only when the toolbox items change. For example, TwoHand to TwoHandSSRelay shares
        /// items and passes resetSelectItem false, while TwoHand to any other lane passes true. A
        /// null new lane leaves the toolbox untouched.
        /// </summary>
        private void OnHighlightTargetChanged(object sender, HighlightTargetChangedEventArgs e)
        {
            bool isUseSameToolboxTabItems = IsUseSameToolboxItems(selectedFunctionGroup_,
                e.SelectedFunctionGroup);
            selectedFunctionGroup_ = e.SelectedFunctionGroup;
            if (selectedFunctionGroup_.HasValue)
            {
                ExpandTab(selectedFunctionGroup_.Value, true, !isUseSameToolboxTabItems);
            }
        }
        #endregion

        #region Toolbox operations
        /// <summary>
        /// Updates the disabled flag from the triggered action and asks the toolbox to update its
        /// UI, so item support is checked again under the new flag.
        /// </summary>
        private void OnlineSession_OnlineOfflineActionTriggered(object sender, OnlineOfflineActionTriggeredEventArgs actionEventArgs)
        {
            IsToolboxDisabled = actionEventArgs.Action == OnlineOfflineAction.Offline;
            RefreshToolbox();
        }

        private void RefreshToolbox()
        {
            IVsToolbox svsToolbox = (IVsToolbox)GetService(typeof(SVsToolbox));
            svsToolbox.UpdateToolboxUI();
        }

        #endregion
        #region Highlite target support

        /// <summary>
        /// Last lane reported by the workspace, null until the first highlight change;
        /// OnHighlightTargetChanged reads it as the previous lane.
        /// </summary>
        private SafetyFunctionLane? selectedFunctionGroup_ = null;
       
        /// <summary>
        /// Adds the pane's selection sub-context once base creation has run; the base OnShow later
        /// hands that context to the context helper.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            // Set the user context.
            SetUserContext();
        }

        /// <summary>
        /// A null on either side counts as different, even when both are null. TwoHand and
        /// TwoHandSSRelay count as the same in either order, matching GetTabName, which maps both
        /// to one tab. Any other lanes match only when they are equal.
        /// </summary>
        private static bool IsUseSameToolboxItems(SafetyFunctionLane? first,
            SafetyFunctionLane? second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            if (first == SafetyFunctionLane.TwoHand && second == SafetyFunctionLane.TwoHandSSRelay)
            {
                return true;
            }

            if (first == SafetyFunctionLane.TwoHandSSRelay && second == SafetyFunctionLane.TwoHand)
            {
                return true;
            }

            return first == second;
        }

        /// <summary>
        /// Convenience overload that never forces the tab to be reselected.
        /// </summary>
        private void ExpandTab(SafetyFunctionLane selectedFunctionLane,
            bool isExpand)
        {
            ExpandTab(selectedFunctionLane, isExpand, false);
        }

        /// <summary>
        /// Returns quietly when the toolbox service or its IVsToolbox3 or IVsToolbox4 interface is
        /// missing, or when the lane has no tab name. The tab is expanded or collapsed according to
        /// isExpand. When expanding, the tab is also selected if resetSelectItem is set or it is
        /// not the active tab; an already active tab is otherwise left as it is.
        /// </summary>
        public void ExpandTab(SafetyFunctionLane selectedFunctionLane,
            bool isExpand, bool resetSelectItem)
        {
            IVsToolbox toolbox = (IVsToolbox)GetService(typeof(SVsToolbox));

            if (toolbox == null)
            {
                return;
            }

            var toolbox3 = toolbox as IVsToolbox3;
            var toolbox4 = toolbox3 as IVsToolbox4;
            if (toolbox3 == null || toolbox4 == null)
            {
                return;
            }

            var tabName = GetTabName(selectedFunctionLane);
            var expandTab = isExpand ? 1 : 0;

            if (!string.IsNullOrWhiteSpace(tabName))
            {
                string activeTabName;
                toolbox.GetTab(out activeTabName);

                bool tabChanged = !tabName.EqualsOrdinal(activeTabName);
                string tabId;
                toolbox3.GetIDOfTab(tabName, out tabId);
                toolbox4.ExpandTab(tabName, expandTab);
                if (isExpand)
                {
                    if (resetSelectItem || tabChanged)
                    {
                        toolbox.SelectTab(tabName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the display name of the first category whose group tag equals the lane,
        /// searching every safety group for the active firmware revision. Returns null for a null
        /// lane or when no category matches.
        /// </summary>
        private string GetTabName(SafetyFunctionLane? lane)
        {
            if (lane == null) return null;

            // TwoHandSSRelay shares the TwoHand tab.
            if (lane == SafetyFunctionLane.TwoHandSSRelay)
            {
                lane = SafetyFunctionLane.TwoHand;
            }

            foreach(ISafetyGroup group in SLEDataMgr.GetSafetyFunctionGroups(ActiveMetaData.GsrFWRevision))
            {
                foreach(ISafetyCategory category in group.Categories)
                {
                    if(category.GroupTag == lane)
                    {
                        return category.DisplayedName; 
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs when the active model's dirty flag changes, so the editor caption gains or loses
        /// its dirty marker.
        /// </summary>
        private void SLEDataManager_ConfigDirtyChanged(object sender, BoolEventArgs e)
        {
            SetCaption(ActiveDeviceConfig.DeviceName);
        }
        #endregion
    }
}
