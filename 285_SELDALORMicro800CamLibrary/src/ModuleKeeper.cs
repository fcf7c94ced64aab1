using System;
using SELDALOR.DataAccessor;
using SELDALOR.IOFramework;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace SELDALOR.Micro800CamLibrary
{
    /// <summary>
    /// The workbench's module keeper, which the I/O framework asks about the open project's
    /// controller: its online state (the connected controller), its catalog, firmware and slot
    /// counts (the project's device information), and the modules in its slots with their project
    /// objects as data accessors. A module ID holds the module type in bits 5 to 7 and the 1-based
    /// slot in bits 0 to 4, as the project's I/O configurations number them.
    /// </summary>
    public sealed class ModuleKeeper : IModuleKeeper
    {
        public static readonly ModuleKeeper Instance = new ModuleKeeper();

        private ModuleKeeper()
        {
            ConnectedController.Instance.IsOnlineChanged += (s, e) => OnlineStateChanged?.Invoke(this, new OnlineStateChangeEventArgs(IsOnline));
            ConnectedController.Instance.ControllerStateChanged += (s, e) => ControllerStateChanged?.Invoke(this, new ControllerStateChangedEventArgs(e as IControllerStateChange));
        }

        public bool IsOnline { get { return ConnectedController.Instance.IsOnline; } }

        public IIOModuleManager IOModuleMgr { get { return IOModuleManagerCreator.GetIOModuleManagerInstance(); } }

        public event EventHandler<OnlineStateChangeEventArgs> OnlineStateChanged;
        public event EventHandler<ControllerStateChangedEventArgs> ControllerStateChanged;
        public event EventHandler ConfigDataRefreshed, CIPObjectDataChanged, StartBuild, BeforeDownload, AfterDownload, BeforeUpload, AfterUpload;
        public event EventHandler<ProjectEventArgs> ProjectOpen, ProjectClosed, ProjectImproted, ProjectExported;

        private static IMicro800Controller Controller { get { return DeviceInfo.Instance.Controller; } }

        public Version GetCCWVersionInfo() { return Version.Parse(ProductInfo.GetProductVersion()); }

        public Version GetControllerFWOSVersion() { return new Version(Controller.FWOSRevision.MajorRev, Controller.FWOSRevision.MinorRev); }

        public string GetControllerCatalogName() { return Controller.CatalogID; }

        public int GetNumOfUPM() { return Controller.NumberOfUPMs; }

        public int GetNumOfNEO() { return Controller.NumberOfNeos; }

        public bool IsEmptySlot(byte moduleID) { return Module(moduleID) == null; }

        public bool GetModuleInfoFromCCW(byte moduleID, ref ushort? upModuleID, ref ushort vendorID, ref ushort prodType, ref ushort prodCode, ref ushort revision, ref IConfigDataAccessor dataAccessor)
        {
            IConfigDataAccessor module = Module(moduleID);
            var expansion = module as IOObjectExpansion;
            if (expansion != null)
            {
                upModuleID = null;
                vendorID = expansion.ConfigElement.VendorID;
                prodType = expansion.ConfigElement.ProductType;
                prodCode = expansion.ConfigElement.ProductCode;
                revision = expansion.ConfigElement.SeriesRev;
            }
            else if (module != null)
            {
                UPModuleConfig plugIn = DeviceInfo.Instance.FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig).Modules[(moduleID & 0x1F) - 1];
                upModuleID = plugIn.ModuleID;
                vendorID = plugIn.VendorID;
                prodType = prodCode = 0;
                revision = plugIn.Revision;
            }
            else
            {
                return false;
            }
            dataAccessor = module;
            return true;
        }

        public bool GetDataAccessor(byte moduleID, ref IConfigDataAccessor dataAccessor)
        {
            IConfigDataAccessor module = Module(moduleID);
            if (module == null)
                return false;
            dataAccessor = module;
            return true;
        }

        /// <param name="slot">0-based.</param>
        public ushort GetModuleID(uint slot, ModuleType moduleType)
        {
            ushort moduleID = IOConfig.GetModuleID((IOObjectStructureElement.eIOType)moduleType, slot);
            return IsEmptySlot((byte)moduleID) ? (ushort)0 : moduleID;
        }

        public ushort GetModuleCount(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ModuleType moduleType)
        {
            if (moduleType == ModuleType.UPM)
                return DeviceInfo.Instance.FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig).GetModuleCount(upModuleID, vendorID, revision, false);
            return DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig).GetModuleCount(vendorID, prodType, prodCode, revision);
        }

        /// <summary>The module that the connected controller reported in the 0-based slot, or zeros.</summary>
        public void GetPhysicalExpansionModuleInfo(ushort slot, out ushort vendorID, out ushort productType, out ushort productCode, out ushort revision)
        {
            vendorID = productType = productCode = revision = 0;
            var found = DeviceInfo.Instance.FindObject<ExpansionIOAutoConfig>(SuperTDBConstants.GUID_ExpansionIOAutoConfig);
            foreach (ExpansionIOAutoConfigurationStructureElement module in found?.ExpansionIOAutoStructureElements ?? new ExpansionIOAutoConfigurationStructureElement[0])
            {
                if (ExpansionIOConfig.GetSlotID(module.ModuleNumber) == slot + 1u)
                {
                    vendorID = module.VendorID;
                    productType = module.ProductType;
                    productCode = module.ProductCode;
                    revision = module.SeriesRevision;
                }
            }
        }

        /// <summary>The project object of the module with this ID (expansion or plug-in), or null.</summary>
        private static IConfigDataAccessor Module(byte moduleID)
        {
            int slot = moduleID & 0x1F;
            switch ((ModuleType)(moduleID >> 5))
            {
                case ModuleType.Exp:
                    return DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig)?.FindModule((uint)slot) as IOObjectExpansion;
                case ModuleType.UPM:
                    return slot == 0 ? null : DeviceInfo.Instance.FindObject<IOConfig>(SuperTDBConstants.GUID_IOConfig)?.FindModule(IOObjectStructureElement.eIOType.UP, slot - 1) as IOObjectUP;
            }
            return null;
        }
    }
}
