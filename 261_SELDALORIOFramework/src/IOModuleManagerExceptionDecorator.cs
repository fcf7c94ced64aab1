/*
 * Puts one IIOModuleManager behind a single static decorator so that errors from the forwarded
 * calls are caught instead of reaching the caller. AttachModuleManager stores the inner manager
 * and subscribes the decorator to the manager's four events, which it re-raises with itself as
 * sender. Each forwarding method checks that a manager is attached and calls it inside try/catch.
 * Any exception goes to Utilities.ProcessException, and the method then returns a fallback: null,
 * false, string.Empty, or an empty out value. Until a manager is attached, Instance can still be
 * handed out, and its methods return their fallbacks or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SELDALOR.MSP.ModuleProfileLoader;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Decorator for IIOModuleManager, it will + error handling
    /// </summary>
    internal class IOModuleManagerExceptionDecorator : IIOModuleManager
    {
        #region fields
        /// <summary>
        /// The wrapped manager. It is null until AttachModuleManager or the ModuleManager setter
        /// assigns one, and the forwarding methods check it before each use.
        /// </summary>
        private IIOModuleManager moduleManager;
        #endregion

        #region propeties & static instance

        /// <summary>
        /// static instance
        /// </summary>
        public static IIOModuleManager Instance { get; private set; }

        /// <summary>
        /// static constructor
        /// </summary>
        static IOModuleManagerExceptionDecorator()
        {
            // The static constructor runs before Instance is first read, so Instance is never
            // null. GetIOModuleManagerInstance can therefore return this decorator before any
            // manager has been attached.
            Instance = new IOModuleManagerExceptionDecorator();
        }

        /// <summary>
        /// Attaches the module manager to be decorated by the static instance
        /// </summary>
        /// <param name="moduleMgr">module manager</param>
        internal static IIOModuleManager AttachModuleManager(IIOModuleManager moduleMgr)
        {
            (Instance as IOModuleManagerExceptionDecorator).ModuleManager = moduleMgr;
            // Returns the shared decorator rather than a new one. Every holder of Instance sees
            // the replacement manager from this point on.
            return Instance;
        }

        /// <summary>
        /// The public setter also replaces the wrapped manager. Assigning null makes the forwarding
        /// methods return their fallbacks again.
        /// </summary>
        public IIOModuleManager ModuleManager
        {
            get
            {
                return moduleManager;
            }
            set
            {
                moduleManager = value;
                // InitEvents returns at once for null, so clearing the manager subscribes nothing.
                InitEvents(value);
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Private, and only the static constructor calls it, so Instance is the one decorator
        /// object in use.
        /// </summary>
        private IOModuleManagerExceptionDecorator()
        {
            moduleManager = null;
        }

        private void InitEvents(IIOModuleManager moduleManager)
        {
            // No manager means there are no events to subscribe to.
            if (moduleManager == null)
            {
                return;
            }
            // Each inner event is routed to a private handler that re-raises the matching public
            // event of this decorator.
            moduleManager.IOModuleConfigChanged += OnIOModuleConfigChanged;
            moduleManager.ModuleSeleted += OnModuleSelected;
            moduleManager.ModuleBeginDrag += OnModuleBeginDrag;
            moduleManager.ModuleEndDrag += OnModuleEndDrag;
        }
        #endregion

        #region implements IIOModuleManager

        public event EventHandler<ModuleConfigChangedEventArgs> IOModuleConfigChanged;

        public event EventHandler<ModuleSelectedEventArgs> ModuleSeleted;

        public event EventHandler<ModuleDragAndDropEventArgs> ModuleBeginDrag;

        public event EventHandler<ModuleDragAndDropEventArgs> ModuleEndDrag;

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave it null. The sender becomes this decorator rather than
        /// the inner manager, so subscribers see one stable sender whichever manager is attached.
        /// </summary>
        private void OnIOModuleConfigChanged(Object sender, ModuleConfigChangedEventArgs e)
        {
            EventHandler<ModuleConfigChangedEventArgs> handler = IOModuleConfigChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Same relay for selection: subscribers receive the inner event args unchanged, with the
        /// decorator as sender.
        /// </summary>
        private void OnModuleSelected(Object sender, ModuleSelectedEventArgs e)
        {
            EventHandler<ModuleSelectedEventArgs> handler = ModuleSeleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Relays the start of a drag with the original drag-and-drop args.
        /// </summary>
        private void OnModuleBeginDrag(Object sender, ModuleDragAndDropEventArgs e)
        {
            EventHandler<ModuleDragAndDropEventArgs> handler = ModuleBeginDrag;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Relays the end of a drag with the original drag-and-drop args.
        /// </summary>
        private void OnModuleEndDrag(Object sender, ModuleDragAndDropEventArgs e)
        {
            EventHandler<ModuleDragAndDropEventArgs> handler = ModuleEndDrag;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Void forwarders such as this one do nothing when no manager is attached. If the inner
        /// call throws, the exception goes to Utilities.ProcessException and the call returns
        /// normally.
        /// </summary>
        public void OnConfiguraionChanged(ModuleType targetType)
        {
            try
            {
                if (moduleManager != null)
                {
                    moduleManager.OnConfiguraionChanged(targetType);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
        }

        /// <summary>
        /// Returns null both when no manager is attached and when the inner call throws, so a null
        /// result does not tell the caller which case happened.
        /// </summary>
        public Version GetIOFrameworkVersionInfo()
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOFrameworkVersionInfo();
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Forwards the keeper to the inner manager only. The decorator itself keeps no reference
        /// to it.
        /// </summary>
        public void AttachToModuleKeeper(IModuleKeeper moduleKeeper)
        {
            try
            {
                if (moduleManager != null)
                {
                    moduleManager.AttachToModuleKeeper(moduleKeeper);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
        }

        /// <summary>
        /// Returns the inner manager's page manager, or null on either fallback path.
        /// </summary>
        public IModuleConfigPageMgr CreateModuleProfileInstance(IIOModule module)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.CreateModuleProfileInstance(module);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Looks up the editor control by module ID and page identifier. It returns null when no
        /// manager is attached or the lookup throws.
        /// </summary>
        public UserControl GetModuleEditorControl(byte moduleID, Guid pageIdentifier)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetModuleEditorControl(moduleID, pageIdentifier);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns null on the fallback paths, which callers cannot tell apart from a page the
        /// inner manager did not find.
        /// </summary>
        public IConfigPage FindConfigPage(IIOModule module, Guid pageID)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.FindConfigPage(module, pageID);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// This getter has no try/catch, so an exception thrown by the inner IsOnline reaches the
        /// caller. The &amp;&amp; short-circuits, giving false without touching the manager when
        /// none is attached.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return moduleManager != null && moduleManager.IsOnline;
            }
        }

        /// <summary>
        /// Overload that identifies a module by upModuleID together with vendor, product type,
        /// product code and revision. It returns null on fallback.
        /// </summary>
        public IIOModule GetIOModule(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }


        /// <summary>
        /// errorMsg is set to string.Empty first because an out parameter must be assigned on every
        /// path. When the inner call throws, errorMsg keeps whatever the inner call had written to
        /// it before throwing.
        /// </summary>
        public IIOModule GetIOModule(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision, out string errorMsg)
        {
            errorMsg = String.Empty;
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModule(upModuleID, vendorID, prodType, prodCode, revision, out errorMsg);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Overload that identifies a module by vendor, physical ID and revision instead of product
        /// type and code.
        /// </summary>
        public IIOModule GetIOModule(ushort vendorID, ushort physicalID, ushort revision)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModule(vendorID, physicalID, revision);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Out-message variant of the vendor/physical ID lookup. It has the same rule: string.Empty
        /// unless the inner call writes a message before returning or throwing.
        /// </summary>
        public IIOModule GetIOModule(ushort vendorID, ushort physicalID, ushort revision, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModule(vendorID, physicalID, revision, out errorMsg);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns null on fallback.
        /// </summary>
        public String GetIOModuleName(UInt16? upModuleID, UInt16 vendorID, UInt16 revision)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModuleName(upModuleID, vendorID, revision);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }


        /// <summary>
        /// Returns the catalog name from the module profile through the inner manager.
        /// </summary>
        public string GetCatalogNameFromModuleProfile(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetCatalogNameFromModuleProfile(upModuleID, vendorID, prodType, prodCode);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            // This lookup falls back to string.Empty, not null, unlike
            // GetModuleCatalogFromModuleProfile and GetIOModuleName. Callers comparing the two
            // results must handle both.
            return string.Empty;
        }

        /// <summary>
        /// Returns the profile image, or null if no manager is attached or loading throws.
        /// </summary>
        public Image GetModuleImageFromModuleProfile(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetModuleImageFromModuleProfile(upModuleID, vendorID, prodType, prodCode, revision);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Falls back to null, unlike the string.Empty fallback of GetCatalogNameFromModuleProfile.
        /// </summary>
        public string GetModuleCatalogFromModuleProfile(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetModuleCatalogFromModuleProfile(upModuleID, vendorID, prodType, prodCode);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the raw configuration bytes from the profile, or null on fallback. An empty
        /// array would only come from the inner manager.
        /// </summary>
        public byte[] GetModuleConfigDataFromModuleProfile(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetModuleConfigDataFromModuleProfile(upModuleID, vendorID, prodType, prodCode, revision);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }


        /// <summary>
        /// lcid is passed through untouched for the inner manager to pick localized pages. The
        /// result is keyed by int, and null is returned on fallback.
        /// </summary>
        public SortedList<int, ModulePageInfo> GetModulePageList(UInt16? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, int lcid)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetModulePageList(upModuleID, vendorID, prodType, prodCode, revision, lcid);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// A false result may mean the check failed, no manager is attached, or the check threw.
        /// </summary>
        public bool DoVersionCheck(IIOModule module)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.DoVersionCheck(module);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }

        /// <summary>
        /// Calls the inner out-parameter overload through a local, so the error message is dropped
        /// and only the bool reaches the caller.
        /// </summary>
        public bool IsSupportedSlot(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, ushort revision, ushort slot)
        {
            string errorMsg = string.Empty;
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.IsSupportedSlot(upModuleID, vendorID, prodType, prodCode, revision, slot, out errorMsg);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }

        /// <summary>
        /// errMsg is string.Empty on the no-manager path. After an inner exception it holds
        /// whatever the inner call had already written.
        /// </summary>
        public bool IsSupportedSlot(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, ushort revision, ushort slot, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.IsSupportedSlot(upModuleID, vendorID, prodType, prodCode, revision, slot, out errMsg);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns false on fallback, the same value as an unsupported module.
        /// </summary>
        public bool IsModuleSupported(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, ushort revision)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.IsModuleSupported(upModuleID, vendorID, prodType, prodCode, revision);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns false on fallback, like DoVersionCheck.
        /// </summary>
        public bool DoCCWVersionCheck(IIOModule module)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.DoCCWVersionCheck(module);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }

        /// <summary>
        /// With no manager attached, callers get an empty list rather than null. Otherwise
        /// errorList is whatever the inner call assigns.
        /// </summary>
        public bool ValidateModuleConfigData(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision, byte[] configurationData, out List<string> errorList)
        {
            errorList = new List<string>();
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.ValidateModuleConfigData(upModuleID, vendorID, prodType, prodCode, revision, configurationData, out errorList);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }


        /// <summary>
        /// Variant that validates by slotID instead of a configuration byte array. It uses the same
        /// errorList rule.
        /// </summary>
        public bool ValidateModuleConfigData(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision, UInt16 slotID, out List<string> errorList)
        {
            errorList = new List<string>();
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.ValidateModuleConfigData(upModuleID, vendorID, prodType, prodCode, revision, slotID, out errorList);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns null on fallback. An empty list would only come from the inner manager.
        /// </summary>
        public IList<IIOModule> QueryFrameworkModules(Categories moduleCategory, int slot)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.QueryFrameworkModules(moduleCategory, slot);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }


        /// <summary>
        /// Disposes the wrapped manager but keeps the reference and the event subscriptions. The
        /// decorator itself remains Instance afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (moduleManager != null)
                {
                    moduleManager.Dispose();
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
        }

        /// <summary>
        /// Unlike the other out overloads, errMsg is assigned after the catch. On any fallback path
        /// it ends as string.Empty, even if the inner call had written a message before throwing.
        /// </summary>
        public bool IsSupportedSlot(UInt16? upModuleID, UInt16 venderID, UInt16 prodType, UInt16 prodCode, ushort slot, out string errMsg)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.IsSupportedSlot(upModuleID, venderID, prodType, prodCode, slot, out errMsg);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            errMsg = string.Empty;
            return false;
        }

        /// <summary>
        /// Picks a module by vendor, product type, product code and slot. It returns null on
        /// fallback.
        /// </summary>
        public IIOModule GetSuitableIOModule(UInt16 vendorID, UInt16 productType, UInt16 productCode, UInt16 slot)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetSuitableIOModule(vendorID, productType, productCode, slot);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns null when no manager is attached or the inner lookup throws.
        /// </summary>
        public IList<IIOModule> GetIOModules(UInt16? upModuleID, UInt16 vendorID, UInt16 prodType, UInt16 prodCode)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModules(null, vendorID, prodType, prodCode);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Looks up by upModuleID and vendorID only, passing 0 for product type and product code to
        /// the inner GetIOModules.
        /// </summary>
        public IList<IIOModule> GetUPIOModules(ushort upModuleID, ushort vendorID)
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetIOModules(upModuleID, vendorID, 0, 0);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the inner manager's keeper, or null. After AttachToModuleKeeper this may differ
        /// from the keeper used at creation.
        /// </summary>
        public IModuleKeeper GetModuleKeeper()
        {
            try
            {
                if (moduleManager != null)
                {
                    return moduleManager.GetModuleKeeper();
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
            return null;
        }

        /// <summary>
        /// Passes the args to the inner manager. Any event it then raises comes back through the
        /// relay handlers with this decorator as sender.
        /// </summary>
        public void FireModuleSelectedForChangeRevision(ModuleSelectedEventArgs e)
        {
            try
            {
                if (moduleManager != null)
                {
                    moduleManager.FireModuleSelectedForChangeRevision(e);
                }
            }
            catch (Exception ex)
            {
                Utilities.ProcessException(ex);
            }
        }

        #endregion //implements IIOModuleManager
    }
}
