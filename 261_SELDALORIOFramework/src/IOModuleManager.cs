/*
 * Resolves I/O modules from a module catalog and a host-supplied module keeper, decides whether
 * each module may be used with the current controller, and hands out editor controls and
 * configuration page managers for them. A single instance is built by the static constructor, and
 * the keeper is attached later through CreateIOModuleManager or AttachToModuleKeeper. Catalog
 * selection and drag events are raised again as this class's own events. Keeper events such as
 * download, upload, project and online changes are passed on to the one active module editor. A
 * module counts as usable only if it passes, in order, a null check, a CCW version check, a
 * firmware version check and a controller family check. Page managers come from one of three
 * sources: a XAML profile, a generic profile folder, or a class loaded by reflection from an
 * assembly named in the catalog.
 */
#region Using

using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using SELDALOR.MSP.ModuleProfileLoader;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.MSP.Validation.Base;

using log4net;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

using System.Runtime.InteropServices;
using System.Reflection.Emit;
using SELDALOR.DataAccessor;
using SELDALOR.Micro800.Globalization;
using LORLEVEX.Comm;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.IOFramework.Globalization;

#endregion

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// The constructor is private, so the only reachable object is Instance. The keeper, the
    /// catalog manager and the active editor are therefore shared by every caller in the process.
    /// </summary>
    public class IOModuleManager : IIOModuleManager, IDisposable
    {
        #region Private members

        // 
        // ModuleCatalogManager contains Mudule Profile metadata
        // 
        IModuleCatalogManager moduleCatalogManager;

        /// <summary>
        /// Stays null until a keeper is attached. Members that read controller data fall back to
        /// false, null or a default while it is null. Because CheckControllerFamily fails without a
        /// keeper, no catalog module passes CheckModuleUsability until one is attached.
        /// </summary>
        IModuleKeeper moduleKeeper;

        /// <summary>
        /// At most one editor is tracked at a time. Replacing it through ActiveModuleEditor
        /// force-closes the previous editor, and the editor's EditorClosed event clears this field.
        /// </summary>
        ModuleEditorControl activeModuleEditor_;

        /// <summary>
        /// Set by the first Dispose call, so later calls change nothing.
        /// </summary>
        private bool disposed = false;

        #endregion // Private members

        #region Static

        /// <summary>
        /// Created in the static constructor before Instance, so the logger already exists when the
        /// instance and its methods run.
        /// </summary>
        private static log4net.ILog logger_;

        public static IIOModuleManager Instance { get; private set; }
        /// <summary>
        /// Order matters here: logger_ is assigned first, then the instance is constructed.
        /// Construction asks GetModuleCatalogMgr for the catalog manager.
        /// </summary>
        static  IOModuleManager()
        {
            // GetCurrentMethod().DeclaringType is IOModuleManager itself, so log entries are
            // grouped under this class's name.
            logger_ = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
            Instance = new IOModuleManager();
        }

        /// <summary>
        /// Creates nothing new. It passes the keeper to the existing singleton and returns that
        /// same object.
        /// </summary>
        internal static IIOModuleManager CreateIOModuleManager(IModuleKeeper keeper)
        {
            Instance.AttachToModuleKeeper(keeper);
            return Instance;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter acts only when a different reference is assigned. Assigning the current
        /// editor again does nothing, so that editor is not force-closed.
        /// </summary>
        ModuleEditorControl ActiveModuleEditor
        {
            get
            {
                return activeModuleEditor_;
            }
            set
            {
                // Reference comparison, so a separate editor object is always treated as a
                // replacement even if it edits the same module.
                if (!Object.ReferenceEquals(activeModuleEditor_, value))
                {
                    if (activeModuleEditor_ != null)
                    {
                        // Force editor close
                        activeModuleEditor_.ForceToClose();
                    }
                    activeModuleEditor_ = value;
                }
            }
        }

        #endregion // Properties

        /// <summary>
        /// Default constructor
        /// </summary>
        IOModuleManager()
        {
            // Until a keeper is attached, GetIOModule(byte) returns null and IsOnline reports
            // false.
            moduleKeeper = null; //hook up in usercontrolHost.AttachModuleKeeper()

            // The catalog manager is fixed for the lifetime of the instance. Every catalog lookup
            // below goes through it.
            moduleCatalogManager = GetModuleCatalogMgr();
        }

        /// <summary>
        /// Returns the shared ModuleCatalogManager singleton. The method is virtual so a subclass
        /// can supply a different catalog manager.
        /// </summary>
        protected virtual IModuleCatalogManager GetModuleCatalogMgr()
        {
            return ModuleCatalogManager.Instance;
        }

        /// <summary>
        /// Returns true only when all of these hold: the Visual Studio shell service is available,
        /// the I/O tree tool window frame is found, IsOnScreen succeeds, and it reports a non-zero
        /// value. Every other path returns false.
        /// </summary>
        protected bool IsModuleSelectedAllowed()
        {
            // The module selection, i.e. the device catalog, is popped up only if I/O tree is visible.

            IVsUIShell shell = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell != null)
            {
                // Find the I/O Tree Tooeal Window
                Guid guid_treeTool = new Guid("78188AE3-316D-4a6b-8AD1-D985B7B8D0ED");
                IVsWindowFrame treeToolWindow = null;
                // Without the force-create flag, a tool window that has not been created leaves
                // treeToolWindow null, and the method then returns false.
                shell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guid_treeTool, out treeToolWindow);

                if (treeToolWindow != null)
                {
                    // Is I/O Tree on screen?
                    int onScreen = 0;
                    int hr = treeToolWindow.IsOnScreen(out onScreen);

                    // Any HRESULT other than S_OK counts as not visible, including success codes
                    // such as S_FALSE.
                    if (hr != 0)
                    {
                        return false;
                    }
                    return (onScreen != 0);
                }
            }
            return false;
        }

        #region IIOModuleManager Methods

        #region Catalog Events
        /// <summary>
        /// Each handler is removed before it is added. Binding the same catalog twice therefore
        /// leaves exactly one subscription per event. A null catalog is ignored.
        /// </summary>
        public void BindToDeviceCatalog(CCWModuleCatalog catalog)
        {
            if (catalog != null)
            {
                catalog.ModuleSeleted -= new EventHandler<ModuleSelectedEventArgs>(CatalogView_ModuleSelected);
                catalog.ModuleBeginDrag -= new EventHandler<ModuleDragAndDropEventArgs>(CatalogView_ModuleBeginDrag);
                catalog.ModuleEndDrag -= new EventHandler<ModuleDragAndDropEventArgs>(CatalogView_ModuleEndDrag);

                catalog.ModuleSeleted += new EventHandler<ModuleSelectedEventArgs>(CatalogView_ModuleSelected);
                catalog.ModuleBeginDrag += new EventHandler<ModuleDragAndDropEventArgs>(CatalogView_ModuleBeginDrag);
                catalog.ModuleEndDrag += new EventHandler<ModuleDragAndDropEventArgs>(CatalogView_ModuleEndDrag);
            }
        }
        #endregion // Catalog Events

        #region Get Module & Module Profile

        /// <summary>
        /// Passes the query straight to the keeper. With no keeper it returns false and leaves the
        /// caller's ref values exactly as the caller set them.
        /// </summary>
        bool GetModuleInfoFromCCW(byte moduleID, ref ushort? upModuleID, ref ushort vendorID, ref ushort prodType, ref ushort prodCode, ref ushort revision, ref IConfigDataAccessor dataAccessor)
        {
            if (moduleKeeper == null)
            {
                return false;
            }

            return moduleKeeper.GetModuleInfoFromCCW(moduleID, ref upModuleID, ref vendorID, ref prodType, ref prodCode, ref revision, ref dataAccessor);
        }

        /// <summary>
        /// Resolves a slot number to a usable module. It returns null when there is no keeper, when
        /// the keeper reports the slot empty, when the keeper has no identity for the slot, when
        /// the catalog has no match, or when the match fails CheckModuleUsability. Callers such as
        /// GetModuleEditorControl treat null as a cue to show the unknown-module page.
        /// </summary>
        IIOModule GetIOModule(byte moduleID)
        {
            if (moduleKeeper == null)
            {
                return null;
            }
            if (moduleKeeper.IsEmptySlot(moduleID))
            {
                // Slot is empty
                return null;
            }

            ushort? upModuleID = null;
            ushort vendorID = 0;
            ushort prodType = 0;
            ushort prodCode = 0;
            ushort revision = 0;
            IConfigDataAccessor dataAccessor = null;
            if (GetModuleInfoFromCCW(moduleID, ref upModuleID, ref vendorID, ref prodType, ref prodCode, ref revision, ref dataAccessor))
            {
                // Unlike the public identity lookups, this one passes the keeper's data accessor
                // to the catalog manager along with the identity values.
                IIOModule module = moduleCatalogManager.GetIOModule(upModuleID, vendorID, prodType, prodCode, revision, dataAccessor);
                if (module == null)
                {
                    return null;
                }
                // If the module does not implement IIOModuleEx, exModule is null.
                // CheckModuleUsability rejects null, so UpdateModuleID is reached only with a
                // non-null cast.
                IIOModuleEx exModule = module as IIOModuleEx;
                if (CheckModuleUsability(exModule))
                {
                    // Stamps the slot number on the module object that the catalog returned before
                    // handing it to the caller.
                    exModule.UpdateModuleID(moduleID);
                    return module;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }
        #endregion

        #region Module Selected from View UI Events

        /// <summary>
        /// The three catalog handlers raise the matching event of this class with the manager as
        /// sender, so subscribers never see the catalog view directly.
        /// </summary>
        private void CatalogView_ModuleSelected(object sender, ModuleSelectedEventArgs e)
        {
            OnModuleSelected(e);
        }

        private void CatalogView_ModuleBeginDrag(object sender, ModuleDragAndDropEventArgs e)
        {
            OnModuleBeginDrag(e);
        }

        private void CatalogView_ModuleEndDrag(object sender, ModuleDragAndDropEventArgs e)
        {
            OnModuleEndDrag(e);
        }

        #endregion // Module Selected from Catalog

        #region Module Editor Events

        /// <summary>
        /// Writes the field directly instead of using the property. This avoids calling
        /// ForceToClose on an editor that is already closing.
        /// </summary>
        private void ModuleEditor_EditorClosed(object sender, EventArgs e)
        {
            activeModuleEditor_ = null;
        }

        /// <summary>
        /// A revision change made inside the editor reaches subscribers as ModuleSeleted, the same
        /// event raised when a module is picked in the catalog.
        /// </summary>
        private void ModuleEditor_ModuleRevisionChanged(object sender, ModuleSelectedEventArgs e)
        {
            OnModuleSelected(e);
        }

        /// <summary>
        /// Interlocked.CompareExchange with null for both values reads the delegate atomically and
        /// never changes it. Invoking the local copy keeps the call valid even if the last
        /// subscriber leaves between the check and the call.
        /// </summary>
        public void ModuleEditor_ModuleConfigChanged(object sender, ModuleConfigChangedEventArgs e)
        {
            EventHandler<ModuleConfigChangedEventArgs> configChanged = Interlocked.CompareExchange(ref IOModuleConfigChanged, null, null);
            if (configChanged != null)
            {
                configChanged(this, e);
            }
        }
        
        #endregion

        #region ModuleKeeper Events
        /// <summary>
        /// Every keeper handler below calls the matching On method, which passes the event on to
        /// the active editor if a live one exists.
        /// </summary>
        void ModuleKeeper_AfterDownload(object sender, EventArgs e)
        {
            OnAfterDownload(e);
        }

        void ModuleKeeper_AfterUpload(object sender, EventArgs e)
        {
            OnAfterUpload(e);
        }

        void ModuleKeeper_BeforeDownload(object sender, EventArgs e)
        {
            OnBeforeDownload(e);
        }

        void ModuleKeeper_BeforeUpload(object sender, EventArgs e)
        {
            OnBeforeUpload(e);
        }

        void ModuleKeeper_ControllerStateChanged(object sender, ControllerStateChangedEventArgs e)
        {
            OnControllerStateChanged(e);
        }

        void ModuleKeeper_OnlineStateChanged(object sender, OnlineStateChangeEventArgs e)
        {
            OnIsOnlineChanged(e);
        }

        void ModuleKeeper_ProjectClosed(object sender, EventArgs e)
        {
            OnProjectClosed(e);
        }

        void ModuleKeeper_ProjectExported(object sender, EventArgs e)
        {
            OnProjectExported(e);
        }

        void ModuleKeeper_ProjectImported(object sender, EventArgs e)
        {
            // Routes the keeper's ProjectImproted event to OnProjectImproted; both names are used
            // as they are declared.
            OnProjectImproted(e);
        }

        void ModuleKeeper_ProjectOpen(object sender, EventArgs e)
        {
            OnProjectOpen(e);
        }

        void ModuleKeeper_ConfigDataRefreshed(object sender, EventArgs e)
        {
            OnConfigDataRefreshed(e);
        }

        void ModuleKeeper_CIPObjectDataChanged(object sender, EventArgs e)
        {
            OnCIPObjectDataChanged(e);
        }

        void ModuleKeeper_StartBuild(object sender, EventArgs e)
        {
            OnStartBuild(e);
        }

        #endregion // ModuleKeeper Events

        #region Dispose

        /// <summary>
        /// Dispose(true) only sets the disposed flag. It does not remove keeper subscriptions or
        /// close the active editor.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDisposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        #endregion // Dispose methods        

        /// <summary>
        /// Obtain Acitve IO module editor.
        /// </summary>
        /// <returns></returns>
        UserControl GetAcitveModuleEditor()
        {
            // Returns the tracked editor only if it has not been disposed. An editor that was
            // disposed without raising EditorClosed stays in the field, but this method hides it
            // by returning null.
            UserControl userCtrl = activeModuleEditor_;
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                return userCtrl;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True only when the catalog holds this exact revision and the module passes the CCW,
        /// firmware and controller family checks.
        /// </summary>
        public bool IsModuleSupported(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            IIOModule module = this.GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
            if (module != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty, unknown or unusable slot gives a null module. CreateModuleProfileInstance then
        /// returns null as well.
        /// </summary>
        protected IModuleConfigPageMgr GetModuleProfileInstance(byte moduleID)
        {
            IIOModule module = this.GetIOModule(moduleID);

            return CreateModuleProfileInstance(module);
        }

        /// <summary>
        /// Return a reference to a module configuration page.
        /// 
        /// This method is needed by the CCW 'Online Properties' dialog box.
        /// 
        /// Note that the object returned from this method IS NOT 
        /// attached to any real-time or persistent data changes.  
        /// Any changes made to the reference or it's internal data 
        /// WILL NOT be saved in/to the project file.
        /// 
        /// Instead, this object is used as input to the 
        /// page initialization method that loads the UserControl
        /// for a page and allows the user to make changes to a 
        /// data values.  
        /// 
        /// Do NOT modify either the object or the method!
        /// </summary>
        /// <param name="module"></param>
        /// <param name="pageID"></param>
        /// <returns></returns>
        public IConfigPage FindConfigPage(IIOModule module, Guid pageID)
        {
            // Only the two version checks run here; the controller family check is not part of
            // this path.
            if (module == null) return null;
            if (DoVersionCheck(module) == false) return null;

            IConfigPage configPage = null;

            IModuleConfigPageMgr configMgr = CreateModuleProfileInstance(module);

            // The keeper supplies the controller catalog name and firmware version for
            // GetConfigPage. Without a keeper, no page is returned.
            if (moduleKeeper == null) 
                return null;

            if (configMgr != null)
            {
                // The page manager receives the page GUID together with the controller's catalog
                // name and firmware version, read from the keeper at the moment of the call.
                configPage = configMgr.GetConfigPage(
                    pageID,
                    moduleKeeper.GetControllerCatalogName(),
                    moduleKeeper.GetControllerFWOSVersion());
            }
            else
            {
                logger_.ErrorFormat("IOModuleManager.FindConfigPage: Failed to create IModuleConfigPageMgr object");
            }

            return configPage;
        }

        #region IOModuleManager Event Methods

        /// <summary>
        /// Each On method follows the same pattern: GetAcitveModuleEditor filters out a null or
        /// disposed editor, and the call then goes to the editor through the activeModuleEditor_
        /// field. When no editor is open, keeper events are dropped.
        /// </summary>
        private void OnProjectOpen(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnProjectOpen(e);
            }
        }

        private void OnProjectClosed(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnProjectClosed(e);
            }
        }

        private void OnProjectImproted(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnProjectImproted(e);
            }
        }

        private void OnProjectExported(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnProjectExported(e);
            }
        }

        private void OnBeforeDownload(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnBeforeDownload(e);
            }
        }

        private void OnAfterDownload(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnAfterDownload(e);
            }
        }

        private void OnBeforeUpload(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnBeforeUpload(e);
            }
        }

        private void OnAfterUpload(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnAfterUpload(e);
            }
        }

        private void OnConfigDataRefreshed(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnConfigDataRefreshed(e);
            }
        }

        private void OnCIPObjectDataChanged(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnCIPObjectDataChanged(e);
            }
        }

        private void OnStartBuild(EventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnStartBuild(e);
            }
        }

        private void OnIsOnlineChanged(OnlineStateChangeEventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnIsOnlineChanged(e);
            }
        }

        private void OnControllerStateChanged(ControllerStateChangedEventArgs e)
        {
            UserControl userCtrl = GetAcitveModuleEditor();
            if ((userCtrl != null) && (!userCtrl.IsDisposed))
            {
                activeModuleEditor_.OnControllerStateChanged(e);
            }
        }
        #endregion # IOModuleManager Event Methods

        #region IIOModuleManager Events
        #region IOModuleConfigChanged
        /// <summary>
        /// Raised only from ModuleEditor_ModuleConfigChanged, with this manager as sender and the
        /// editor's event args passed through unchanged.
        /// </summary>
        public event EventHandler<ModuleConfigChangedEventArgs> IOModuleConfigChanged;
        #endregion // IOModuleConfigChanged

        #region ModuleSelected
        /// <summary>
        /// Raised by three sources: a catalog selection, a revision change inside an editor, and
        /// FireModuleSelectedForChangeRevision.
        /// </summary>
        public event EventHandler<ModuleSelectedEventArgs> ModuleSeleted;
        void OnModuleSelected(ModuleSelectedEventArgs e)
        {
            // Takes the same atomic snapshot of the delegate as ModuleEditor_ModuleConfigChanged,
            // so a concurrent unsubscribe cannot leave a null to invoke.
            EventHandler<ModuleSelectedEventArgs> selected = Interlocked.CompareExchange(ref ModuleSeleted, null, null);
            if (selected != null)
            {
                selected(this, e);
            }
        }

        /// <summary>
        /// Lets outside code raise ModuleSeleted directly, with the manager as sender.
        /// </summary>
        public void FireModuleSelectedForChangeRevision(ModuleSelectedEventArgs e)
        {
            OnModuleSelected(e);
        }
        #endregion // ModuleSelected

        #region ModuleBeginDrag
        /// <summary>
        /// Raised when a drag starts in the bound catalog, with this manager as sender.
        /// </summary>
        public event EventHandler<ModuleDragAndDropEventArgs> ModuleBeginDrag;
        void OnModuleBeginDrag(ModuleDragAndDropEventArgs e)
        {
            EventHandler<ModuleDragAndDropEventArgs> beginDrag = Interlocked.CompareExchange(ref ModuleBeginDrag, null, null);
            if (beginDrag != null)
            {
                beginDrag(this, e);
            }
        }

        #endregion // ModuleBeginDrag

        #region ModuleEndDrag

        /// <summary>
        /// Raised when a drag ends in the bound catalog, paired with ModuleBeginDrag.
        /// </summary>
        public event EventHandler<ModuleDragAndDropEventArgs> ModuleEndDrag;
        void OnModuleEndDrag(ModuleDragAndDropEventArgs e)
        {
            EventHandler<ModuleDragAndDropEventArgs> endDrag = Interlocked.CompareExchange(ref ModuleEndDrag, null, null);
            if (endDrag != null)
            {
                endDrag(this, e);
            }
        }

        #endregion // ModuleEndDrag

        #endregion // IIOModuleManager Events

        #region IIOModuleManager Properties

        /// <summary>
        /// False whenever no keeper is attached. Otherwise it reports the keeper's value.
        /// </summary>
        public bool IsOnline
        {
            get 
            {
                return moduleKeeper != null && moduleKeeper.IsOnline;
            }
        }


        /// <summary>
        /// A null module from GetIOModule(byte) covers more than an unregistered module. It also
        /// covers modules that fail the version or controller family checks, and all of these go to
        /// the unknown-module page.
        /// </summary>
        public UserControl GetModuleEditorControl(byte moduleID, Guid pageIdentifier)
        {
            IIOModule module = GetIOModule(moduleID);
            if (module != null)
            {
                // Module exist in the slot
                return GetModuleEditorControl(module, pageIdentifier);
            }
            else
            {
                // .The slot is empty. So, eventhough the module in the slot is not registered in CCW catalog.
                // .Unknown module Kit is created to cover this case.
                return GetUnknownMoudlePage(moduleID, pageIdentifier);
            }
        }

        /// <summary>
        /// Builds the unknown-module control from the identity values the keeper reports. It
        /// returns null without a keeper or when the keeper has no information. The tracked editor
        /// is left untouched.
        /// </summary>
        private UserControl GetUnknownMoudlePage(byte moduleID, System.Guid pageIdentifier)
        {
            ushort? upModuleID = null;
            ushort vendorID = 0;
            ushort prodType = 0;
            ushort prodCode = 0;
            ushort revision = 0;
            IConfigDataAccessor dataAccessor = null;
            if (GetModuleInfoFromCCW(moduleID, ref upModuleID, ref vendorID, ref prodType, ref prodCode, ref revision, ref dataAccessor))
            {
                return new UnknownModuleUserControl(vendorID, prodType, prodCode, revision);
            }
            return null;
        }

        /// <summary>
        /// If the active editor already edits the same module type, ShowEditor points it at this
        /// module and page, and the same control is returned. Otherwise a new editor becomes
        /// active. A null module returns null and changes nothing.
        /// </summary>
        public UserControl GetModuleEditorControl(IIOModule module, Guid pageIdentifier)
        {
            if (module != null)
            {
                if (ActiveModuleEditor != null)
                {
                    IIOModuleEx exModule = (IIOModuleEx)ActiveModuleEditor.GetEditingModuleType();
                    if ((exModule != null) && (exModule.ModuleTypeEquals(module)))
                    {
                        // Active editor is for this module type.
                        ActiveModuleEditor.ShowEditor(module, pageIdentifier);
                        return ActiveModuleEditor;
                    }
                }
                // Assigning through the property force-closes the previous editor before the new
                // one is stored.
                ActiveModuleEditor = GetActiveModuleEditorControl(module, pageIdentifier);

                return ActiveModuleEditor;
            }
            return null;
        }

        /// <summary>
        /// Builds a new editor on every call and subscribes the manager to its config-change, close
        /// and revision-change events. It does not set ActiveModuleEditor itself. Only
        /// GetModuleEditorControl makes the new editor the tracked one, though EditorClosed from
        /// any editor built here clears the field.
        /// </summary>
        public ModuleEditorControl GetActiveModuleEditorControl(IIOModule module, Guid pageIdentifier)
        {
            ModuleEditorControl mEditor = new ModuleEditorControl(module, this, pageIdentifier);
            // The three events are subscribed through the IModuleEditorContainer interface rather
            // than through the control type.
            IModuleEditorContainer container = (IModuleEditorContainer)mEditor;
            container.ModuleConfigChanged += new EventHandler<ModuleConfigChangedEventArgs>(ModuleEditor_ModuleConfigChanged);
            container.EditorClosed += new EventHandler(ModuleEditor_EditorClosed);
            container.ModuleRevisionChanged += new EventHandler<ModuleSelectedEventArgs>(ModuleEditor_ModuleRevisionChanged);
            return mEditor as ModuleEditorControl;
        }

        /// <summary>
        /// (R) Create UserControl for the 'Online Properties' dialog box
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public IModuleConfigPageMgr CreateModuleProfileInstance(IIOModule module)
        {
            // The type tests run in order: XAMLIOModule first, then IGenericIOModule, and anything
            // else goes to the assembly-loading path. A module that matches both interfaces takes
            // the XAML path.
            if (module == null) return null;

            if (module is XAMLIOModule)
                return CreateXMLBasedModuleProfileInstance(module);
            else if (module is IGenericIOModule)
                return CreateGenericBasedModuleProfileInstance(module);

            return CreateDllBasedModuleProfileInstance(module);
        }

        IModuleConfigPageMgr CreateXMLBasedModuleProfileInstance(IIOModule module)
        {
            // The XAML profile location comes from the catalog, looked up by the module's full
            // five-part identity.
            string profilePath = moduleCatalogManager.GetModuleProfilePath(module.UpModuleID, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision);
           
            return new XAMLPageMgr(profilePath, this, module);
        }

        IModuleConfigPageMgr CreateGenericBasedModuleProfileInstance(IIOModule module)
        {
            // The generic path takes its folder straight from the module and does no catalog
            // lookup.
            string profilePath = (module as IGenericIOModule).ProfileFolderPath;            

            return new GenericPageMgr(profilePath, this, module);
        }

        /// <summary>
        /// Reads the assembly path and class name from the catalog, loads the assembly, finds the
        /// type, and builds it with the manager and the module as constructor arguments. If loading
        /// fails, or one of the listed exceptions is caught, the failure is logged and the method
        /// returns null.
        /// </summary>
        IModuleConfigPageMgr CreateDllBasedModuleProfileInstance(IIOModule module)
        {
            IModuleConfigPageMgr configMgr = null;

            string assemblyPath = moduleCatalogManager.GetAssemblyValue(module.UpModuleID, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision);
            string className = moduleCatalogManager.GetClassValue(module.UpModuleID, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision);

            // The doubled backslashes put the literal characters \r\n into the log text, not a
            // line break. The placeholder {0} receives the detail of the failure.
            string errorMsg = "IOModuleManager.CreateModuleProfileInstance: Failed to create instance of IModuleConfigPageMgr, \\r\\n{0}";
            // Activator.CreateInstance picks a public constructor whose two parameters accept
            // these arguments, in this order: the manager, then the module.
            object[] args = { this, module };
            Assembly assembly = null;
            try
            {
                // The bare catch handles any load failure, including a null or missing path. It
                // logs the path and returns null before any type lookup.
                assembly = Assembly.LoadFrom(assemblyPath);
            }
            catch
            {
                logger_.ErrorFormat(errorMsg, "Failed to load assembly" + assemblyPath);
                return null;
            }

            if (assembly != (Assembly)null)
            {
                try
                {
                    // This GetType overload returns null for an unknown class name instead of
                    // throwing. In that case configMgr stays null and nothing is logged.
                    Type dynamicType = assembly.GetType(className);
                    if (dynamicType != (Type)null)
                    {
                        //
                        // !!!!!!Recomendation Start!!!!!!!!!!!!!!
                        //
                        // The 'Assembly' dll must include class with name 'className'
                        // * This method of module profile loading is deprecated. 
                        //
                        // The 'class' must implement the 'IModuleConfigPageMgr' interface
                        //
                        configMgr = (IModuleConfigPageMgr)Activator.CreateInstance(dynamicType, args);
                        //
                        // !!!!!!Recomendation End!!!!!!!!!!!!!!
                        //
                    }
                }
                catch (ArgumentNullException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (ArgumentException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (NotSupportedException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (TargetInvocationException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (MethodAccessException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (MemberAccessException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (InvalidComObjectException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (COMException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
                catch (TypeLoadException ex)
                {
                    logger_.ErrorFormat(errorMsg, ex.Message);
                }
            }
            return configMgr;
        }

        /// <summary>
        /// Query Framework modules from the module catalog
        /// </summary>
        /// <param name="moduleCategory">Module category</param>
        /// <returns>Module information list</returns>
        public IList<IIOModule> QueryFrameworkModules(Categories moduleCategory, int slot)
        {
            List<IIOModule> modules = moduleCatalogManager.GetIOFrameworkModules();
            ushort slotValue = (ushort)(1 << slot);
            return modules.Where(x => ((x.Category & moduleCategory) == moduleCategory && CheckModuleUsability(x) && ((x.SupportedSlots & slotValue) != 0))).Select(x => x).ToList();
        }

        /// <summary>
        /// Get catalog name set in Module Profile
        /// </summary>
        /// <param name="upModuleID"></param>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <returns></returns>
        public string GetCatalogNameFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode)
        {
            // Falls back to an empty string when no catalog manager is present. No revision is
            // passed to this lookup.
            if (moduleCatalogManager != null)
                return moduleCatalogManager.GetModuleCatalog(upModuleID, vendorID, prodType, prodCode);

            return string.Empty;
        }

        /// <summary>
        /// Return any image defined in the module profile
        /// for the specfied module.
        /// </summary>
        /// <param name="upModuleID"></param>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <param name="revision"></param>
        /// <returns></returns>
        public Image GetModuleImageFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            // Returns null when no catalog manager is present; otherwise the catalog manager
            // answers the query.
            if (moduleCatalogManager != null)
                return moduleCatalogManager.GetModuleImage(upModuleID, vendorID, prodType, prodCode, revision);
            return null;
        }


        /// <summary>
        /// Attach ModuleKeeper that is interface of 'CCW device configuration service'
        /// </summary>
        /// <param name="mKeeper">Instance of classs that implements IModuleKeeper.  May be null, but ALWAYS attach with null value before closing the app!</param>
        public void AttachToModuleKeeper(IModuleKeeper mKeeper)
        {
            // With no keeper attached, any value is accepted. Attaching the same keeper again
            // first removes and then re-adds every handler, so each event ends up subscribed once.
            if ((moduleKeeper != null) && (moduleKeeper != mKeeper))
            {
                return;
            }

            if (moduleKeeper != null)
            {
                // The removals run while the field still holds the keeper being replaced, so they
                // act on that keeper's events.
                moduleKeeper.AfterDownload -= new EventHandler(ModuleKeeper_AfterDownload);
                moduleKeeper.AfterUpload -= new EventHandler(ModuleKeeper_AfterUpload);
                moduleKeeper.BeforeDownload -= new EventHandler(ModuleKeeper_BeforeDownload);
                moduleKeeper.BeforeUpload -= new EventHandler(ModuleKeeper_BeforeUpload);
                moduleKeeper.ControllerStateChanged -= new EventHandler<ControllerStateChangedEventArgs>(ModuleKeeper_ControllerStateChanged);
                moduleKeeper.OnlineStateChanged -= new EventHandler<OnlineStateChangeEventArgs>(ModuleKeeper_OnlineStateChanged);
                moduleKeeper.ProjectClosed -= new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectClosed);
                moduleKeeper.ProjectExported -= new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectExported);
                moduleKeeper.ProjectImproted -= new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectImported);
                moduleKeeper.ProjectOpen -= new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectOpen);
                moduleKeeper.ConfigDataRefreshed -= new EventHandler(ModuleKeeper_ConfigDataRefreshed);
                moduleKeeper.CIPObjectDataChanged -= new EventHandler(ModuleKeeper_CIPObjectDataChanged);
                moduleKeeper.StartBuild -= new EventHandler(ModuleKeeper_StartBuild);
            }

            // From this point on, the On methods, the version checks and the slot checks all read
            // from the newly attached keeper.
            moduleKeeper = mKeeper;

            if (moduleKeeper != null)
            {
                moduleKeeper.AfterDownload += new EventHandler(ModuleKeeper_AfterDownload);
                moduleKeeper.AfterUpload += new EventHandler(ModuleKeeper_AfterUpload);
                moduleKeeper.BeforeDownload += new EventHandler(ModuleKeeper_BeforeDownload);
                moduleKeeper.BeforeUpload += new EventHandler(ModuleKeeper_BeforeUpload);
                moduleKeeper.ControllerStateChanged += new EventHandler<ControllerStateChangedEventArgs>(ModuleKeeper_ControllerStateChanged);
                moduleKeeper.OnlineStateChanged += new EventHandler<OnlineStateChangeEventArgs>(ModuleKeeper_OnlineStateChanged);
                moduleKeeper.ProjectClosed += new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectClosed);
                moduleKeeper.ProjectExported += new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectExported);
                moduleKeeper.ProjectImproted += new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectImported);
                moduleKeeper.ProjectOpen += new EventHandler<ProjectEventArgs>(ModuleKeeper_ProjectOpen);
                moduleKeeper.ConfigDataRefreshed += new EventHandler(ModuleKeeper_ConfigDataRefreshed);
                moduleKeeper.CIPObjectDataChanged += new EventHandler(ModuleKeeper_CIPObjectDataChanged);
                moduleKeeper.StartBuild += new EventHandler(ModuleKeeper_StartBuild);
            }
        }

        /// <summary>
        /// Returns whatever keeper is currently attached, which may be null.
        /// </summary>
        public IModuleKeeper GetModuleKeeper()
        {
            return moduleKeeper;
        }

        /// <summary>
        /// Reads the version of the assembly that declares the runtime type of this object, not the
        /// version of any module profile.
        /// </summary>
        public Version GetIOFrameworkVersionInfo()
        {
            return GetType().Assembly.GetName().Version;
        }

        #endregion // IIOModuleManager Properties

        #region IIOModuleManager Methods

        #region Module Profile Access

        /// <summary>
        /// Return the value of the 'catalog' element from the profile
        /// NOTE: Default instance of ProfileMgr cannot be used as read-only object!
        /// </summary>
        /// <param name="upModuleID"></param>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <returns></returns>
        public string GetModuleCatalogFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode)
        {
            // Performs the same catalog lookup as GetCatalogNameFromModuleProfile and passes the
            // result straight back.
            return moduleCatalogManager.GetModuleCatalog(upModuleID, vendorID, prodType, prodCode);
        }

        /// <summary>
        /// Return a blob of configuration data that has been previously
        /// returned from the Configuration property of a IModuleConfigPageMgr interface.
        /// </summary>
        /// <param name="upModuleID"></param>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <param name="revision"></param>
        /// <returns></returns>
        public byte[] GetModuleConfigDataFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            // Passes the five-part identity to the catalog manager and returns its byte array as
            // is.
            return moduleCatalogManager.GetModuleConfigData(upModuleID, vendorID, prodType, prodCode, revision);
        }

        #endregion // Module Profile Access

        /// <summary>
        /// Return a list of module configuration page names for this module
        /// </summary>
        /// <param name="upModuleID"></param>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <param name="revision"></param>
        /// <returns></returns>
        public SortedList<int, ModulePageInfo> GetModulePageList(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, int lcid)
        {
            // Returns one of three results. A usable module gives its own page set for the lcid.
            // An unknown or unusable module gives a single entry at key 0 that points to the
            // unknown-module page. A null set from the module is replaced by an empty list, so the
            // method never returns null.
            SortedList<int, ModulePageInfo> pageList = null;

            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
            if (module != null)
            {
                // A module returned by GetIOModule has passed CheckControllerFamily, which fails
                // for anything that is not IIOModuleEx, so this cast is non-null here.
                IIOModuleEx exModule = module as IIOModuleEx;
                pageList = exModule.GetConfigPageInfoSet(lcid);
            }
            else
            {
                string unknownModuleTitle = Resource.CatalogMgrUnknownModule;
                pageList = new SortedList<int, ModulePageInfo>();
                // The single fallback entry uses CommDefs.UnknownMoudlePageID, the localized
                // unknown-module title, a fixed string argument, and true.
                pageList.Add(0, new ModulePageInfo(CommDefs.UnknownMoudlePageID, unknownModuleTitle, "Coll_RACD_acf.ctrlcfg_CCW.expansion_io_parameters", true));
            }


            if (pageList != null)
            {
                return pageList;
            }
            else
            {
                return new SortedList<int,ModulePageInfo>();
            }
        }

        /// <summary>
        /// Check if IOModule supports current controller firmware version and CCW versions.
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public bool DoVersionCheck(IIOModule module)
        {
            // Both checks are stored in locals before they are combined, so both always run and
            // each may log, even when the first one fails.
            bool ccw = DoCCWVersionCheck(module);
            bool fw = DoFWVersionCheck(module);
            return ccw && fw;
        }

        /// <summary>
        /// Only Major and Minor are compared; Build and Revision are ignored. Running 12.0 against
        /// a minimum of 12.1 fails on Minor. Running 13.0 against 12.5 passes on Major. Running
        /// 12.3 against 12.3.9 passes. A null on either side is logged and fails.
        /// </summary>
        public bool DoCCWVersionCheck(IIOModule module)
        {
            if(module == null) return false;

            Version minCCWVer = module.MinCCWVersion;
            Version ccwVer = GetCCWVersion();

            if (ccwVer == null || minCCWVer == null)
            {
                logger_.ErrorFormat("IOModuleManager.DoCCWVersionCheck: null parameter for {0}, MinCCWVer", module.CatalogName);
                return false;//Not supported
            }

            if (ccwVer.Major < minCCWVer.Major)
            {
                return false;
            }
            if (ccwVer.Major == minCCWVer.Major && ccwVer.Minor < minCCWVer.Minor)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// With a keeper attached, the keeper supplies the CCW version. Otherwise the version of a
        /// DLL in the same folder as this assembly is used. Assembly.LoadFile throws for a missing
        /// file rather than returning null.
        /// </summary>
        private Version GetCCWVersion()
        {
            if (moduleKeeper != null)
                return moduleKeeper.GetCCWVersionInfo();

            //
            // In some cases, we are not environment of CCW
            // * Simulation mode
            //
            Assembly assembly = Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "SELDALOR.Vsx.dll"));
            if (assembly != (Assembly)null)
            {
                return assembly.GetName().Version;
            }
            return null;
        }

        private bool DoFWVersionCheck(IIOModule module)
        {
            // The check is skipped entirely while no keeper is attached: any non-null module then
            // returns true, unlike the CCW check.
            if (module == null) return false;

            Version minFWosVer = module.MinFWOSVersion;
            if (moduleKeeper != null)
            {
                Version controllerFwOsVersion = moduleKeeper.GetControllerFWOSVersion();

                if (controllerFwOsVersion == null || minFWosVer == null)
                {
                    logger_.ErrorFormat("IOModuleManager.DoFWVersionCheck: null parameter for {0}, MinFWOSVer", module.CatalogName);
                    return false;//Not supported
                }

                // Uses the same Major and Minor rule as DoCCWVersionCheck. For example, controller
                // firmware 10.2 against a minimum of 10.4 fails, and 11.0 against 10.4 passes.
                if (controllerFwOsVersion.Major < minFWosVer.Major)
                {
                    return false;
                }
                if (controllerFwOsVersion.Major == minFWosVer.Major && controllerFwOsVersion.Minor < minFWosVer.Minor)
                {
                    return false;
                }
            
            }
            return true;
        }

        /// <summary>
        /// Returns false when there is no keeper, when the controller catalog name is null or
        /// whitespace, or when the module is not IIOModuleEx. Only a positive answer from
        /// IsSupportedController makes it true.
        /// </summary>
        private bool CheckControllerFamily(IIOModule module)
        {            
            bool isSupportedController = false;
            if (moduleKeeper != null)
            {
                string controllerFamilyName = moduleKeeper.GetControllerCatalogName();

                IIOModuleEx moduleEx = module as IIOModuleEx;
                if (!string.IsNullOrWhiteSpace(controllerFamilyName) && moduleEx != null)
                {
                    isSupportedController = moduleEx.IsSupportedController(controllerFamilyName);
                }
            }
            return isSupportedController;
        }

        /// <summary>
        /// Runs the checks in order: null, CCW version, firmware version, controller family. The
        /// first failure sets errorMsg and stops. A null module gets the not-found message; every
        /// other failure shares the not-supported message. On success errorMsg stays empty.
        /// </summary>
        bool CheckModuleUsability(IIOModule module, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (module == null)
            {
                errorMsg = Resource.ModuleManagerModuleNotfoundMessage;
                return false;
            }

            if (!DoCCWVersionCheck(module))
            {
                errorMsg = Resource.ModuleManagerModuleNotSupportMessage;
                return false;
            }

            if (!DoFWVersionCheck(module))
            {
                errorMsg = Resource.ModuleManagerModuleNotSupportMessage;
                return false;
            }

            if (!CheckControllerFamily(module))
            {
                errorMsg = Resource.ModuleManagerModuleNotSupportMessage;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same checks as the overload above, with the error message discarded.
        /// </summary>
        bool CheckModuleUsability(IIOModule module)
        {
            string dummy = string.Empty ;
            return CheckModuleUsability(module, out dummy);
        }

        /// <summary>
        /// Tries each catalog revision of the identity in the order the catalog returns them and
        /// returns true on the first one that fits the slot. On failure, errMsg comes from the last
        /// revision tried, or is empty if the catalog lists none.
        /// </summary>
        public bool IsSupportedSlot(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort slot, out string errMsg)
        {
            string revMsg = string.Empty;
            foreach (IIOModule module in moduleCatalogManager.GetIOModules(upModuleID, vendorID, prodType, prodCode))
            {
                if (IsSupportedSlot(upModuleID, vendorID, prodType, prodCode, module.ModuleRevision, slot, out revMsg))
                {
                    errMsg = string.Empty;
                    return true;
                }
            }
                
            errMsg = revMsg;
            return false;
        }

        /// <summary>
        /// Among the revisions that fit the slot, keeps the one with the highest MajorRev. On a
        /// tie, the first one seen wins. The result is the Clone() of the chosen module, or null
        /// when no revision fits.
        /// </summary>
        public IIOModule GetSuitableIOModule(ushort vendorID, ushort productType, ushort productCode, ushort slot)
        {
            IIOModule targetModule = null;
            string errMsg = string.Empty;
            foreach (IIOModule module in moduleCatalogManager.GetIOModules(null, vendorID, productType, productCode))
            {
                if (IsSupportedSlot(null, vendorID, productType, productCode, module.ModuleRevision, slot, out errMsg))
                {
                    if (targetModule == null)
                    {
                        targetModule = module.Clone();
                    }
                    else if (module.MajorRev > targetModule.MajorRev)
                    {
                        targetModule = module.Clone();
                    }
                }
            }

            return targetModule;
        }

        public IList<IIOModule> GetIOModules(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode)
        {
            return moduleCatalogManager.GetIOModules(null, vendorID, prodType, prodCode);
        }

        /// <summary>
        /// Looks up modules by UP module ID and vendor, with product type and product code passed
        /// as 0.
        /// </summary>
        public IList<IIOModule> GetUPIOModules(ushort upModuleID, ushort vendorID)
        {
            return moduleCatalogManager.GetIOModules(upModuleID, vendorID, 0, 0);
        }

        public bool IsSupportedSlot(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ushort slot)
        {
            string errMsg = string.Empty;
            return IsSupportedSlot(upModuleID, vendorID, prodType, prodCode, revision, slot, out errMsg);
        }

        /// <summary>
        /// Checks in order that the module is usable, that the placed count is below MaxNumInSlots,
        /// and that the module supports the slot. The error message shows slot + 1, so slot 0 is
        /// reported to the user as 1.
        /// </summary>
        public bool IsSupportedSlot(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ushort slot, out string errMsg)
        {
            errMsg = string.Empty;

            // A non-null result from GetIOModule has passed CheckControllerFamily, so it is an
            // IIOModuleEx and this cast does not lose a found module.
            IIOModuleEx exModule = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision, out errMsg) as IIOModuleEx;
            if (exModule == null)
            {
                return false;
            }

            if(!CheckMaxNumInSlots(exModule))
            {
                errMsg = string.Format(Resource.ModuleManagerExceedMaxCountModuleMessage, exModule.MaxNumInSlots, exModule.CatalogName);
                return false;
            }

            if (!exModule.IsSupportedSlot(slot))
            {
                errMsg = string.Format(Resource.ModuleManagerSlotNotSupportModuleMessage, exModule.CatalogName, slot + 1);                    
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the keeper's count of modules already placed with this identity and type
        /// against MaxNumInSlots. With a limit of 2, two placed modules fail and one passes. The
        /// keeper is non-null here because callers reach this only after CheckControllerFamily has
        /// succeeded.
        /// </summary>
        private bool CheckMaxNumInSlots(IIOModuleEx module)
        {
            if(moduleKeeper.GetModuleCount(module.UpModuleID, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision, (ModuleType)module.ModuleType) >= module.MaxNumInSlots)
            {
                return false;
            }
                return true;
        }

        public IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            string errMsg = string.Empty;
            return  GetIOModule(upModuleID, vendorID, prodType, prodCode, revision, out errMsg);
        }

        /// <summary>
        /// Looks the module up by identity with no data accessor and returns it only if
        /// CheckModuleUsability passes; errorMsg carries the reason when it does not.
        /// </summary>
        public IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, out string errorMsg)
        {
            errorMsg = string.Empty;
            IIOModule module = moduleCatalogManager.GetIOModule(upModuleID, vendorID, prodType, prodCode, revision, null);
            if (!CheckModuleUsability(module, out errorMsg))
            {
                return null;
            }
            return module;
            
        }

        /// <summary>
        /// Vendor comes first in this overload's parameters, while the callee takes the UP module
        /// ID first. physicalID is passed in that UP module ID position, with product type and
        /// product code set to 0.
        /// </summary>
        public IIOModule GetIOModule(ushort vendorID, ushort physicalID, ushort revision)
        {
            return GetIOModule(physicalID, vendorID, 0, 0, revision);
        }

        public IIOModule GetIOModule(ushort vendorID, ushort physicalID, ushort revision, out string errorMsg)
        {
            return GetIOModule(physicalID, vendorID, 0, 0, revision, out errorMsg);
        }


        public string GetIOModuleName(ushort? upModuleID, ushort vendorID, ushort revision)
        {
            // No usability check is made here, so this also names modules that GetIOModule would
            // reject. It returns null only when the catalog has no match.
            IIOModule module = moduleCatalogManager.GetIOModule(upModuleID, vendorID, 0, 0, revision, null);
            if (module == null)
            {
                return null;
            }
            return module.CatalogName;
        }

        #region IIOModuleManager Methods

        /// <summary>
        /// This method is needed by the CCW 'Online Properties' dialog box.
        /// </summary>   

        public void OnConfiguraionChanged(ModuleType moduleType)
        {
        }
        #endregion

        /// <summary>
        /// When no page manager can be built, or the manager does not implement IPageMgrValidation,
        /// the list stays empty and the result is true. Only the validator can add errors.
        /// </summary>
        public bool ValidateModuleConfigData(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, byte[] configurationData, out List<string> errorList) //configparams validation
        {
            errorList = new List<string>();

            IModuleConfigPageMgr configPageMgr = GetConfigPageMgr(upModuleID, vendorID, prodType, prodCode, revision);
            if (configPageMgr != null)
            {
                IPageMgrValidation validation = configPageMgr as IPageMgrValidation;
                if (validation != null)
                {
                    errorList = validation.ValidateConfigData(configurationData);
                }
            }

            return errorList.Count == 0;
        }

        /// <summary>
        /// Combines two sources of errors: the page manager's slot validation, and, for generic
        /// page managers only, the invalid-data flag on the UP element found at slotID in the
        /// device's IOConfig. An unknown or unusable module yields no page manager, so the result
        /// is true with an empty list.
        /// </summary>
        public bool ValidateModuleConfigData(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ushort slotID, out List<string> errorList) //configparams validation
        {
            errorList = new List<string>();

            IModuleConfigPageMgr configPageMgr = GetConfigPageMgr(upModuleID, vendorID, prodType, prodCode, revision);
            if (configPageMgr != null)
            {
                IModuleConfigDataValidation validationProvider = configPageMgr as IModuleConfigDataValidation;
                if (validationProvider != null)
                {
                    errorList = validationProvider.Validate(slotID);
                }
                if( configPageMgr is GenericPageMgr)
                {
                    // Finds the IOConfig object whose GUID matches
                    // SuperTDBConstants.GUID_IOConfig. If none is found, only the validator's
                    // errors are returned.
                    IOConfig genericIOConfig  = DeviceInfo.Instance.FindObject<IOConfig>(
                                    cfgObj => cfgObj.GetGuid() == SuperTDBConstants.GUID_IOConfig);
    
                    if(genericIOConfig != null)
                    {
                        IOObjectUP genericUPM = genericIOConfig.FindModule(IOObjectStructureElement.eIOType.UP,
                                                    (int)slotID) as IOObjectUP;

                        if (genericUPM != null)
                        {
                            if (genericUPM.DataElement.IsInvalidConfigData == true)
                            {
                                errorList.Add(string.Format(Resource.InvalidGenericUPMConfiguarationData, genericUPM.DataElement.InvalidConfigDataString));
                            }
                        }
                    }
                }
            }

            return errorList.Count == 0;
        }

        /// <summary>
        /// Builds a new page manager on every call, using the same usability rules as GetIOModule.
        /// It returns null for an unknown or unusable module.
        /// </summary>
        IModuleConfigPageMgr GetConfigPageMgr(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            IModuleConfigPageMgr configPageMgr = null;
            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
            if (module != null)
            {
                configPageMgr = CreateModuleProfileInstance(module);
            }
            return configPageMgr;
        }
        #endregion // IIOModuleManager Methods

        #endregion // IIOModuleManager Methods
    }
}
