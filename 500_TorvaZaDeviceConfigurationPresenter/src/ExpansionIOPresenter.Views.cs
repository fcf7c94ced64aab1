using SELDALOR.IOFramework;
using SELDALOR.UI.Framework;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>An expansion module being slid, deleted or refused in a slot (0-based Index).</summary>
    public class ExpansionIOChangedEventArgs : EventArgs
    {
        public int Index { get; set; }
        public string CatalogID { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// The expansion I/O side of the controller overview and tree: the slots, the picture of each
    /// module, and moving, inserting, deleting and sliding modules in the working ExpansionIOConfig.
    /// </summary>
    public partial class ExpansionIOPresenter
    {
        private NumSlotsDescriptor numSlotsProp;
        private IndexedPropDescriptor<Image> expansionIOImageProp;

        /// <summary>An empty slot's picture and the bus end cap: blank placeholders (no art in the tree).</summary>
        private static readonly Image EmptyImage = new Bitmap(40, 100);
        private static readonly Image CapImage = new Bitmap(10, 100);

        private sealed class NumSlotsDescriptor : PropDescriptor<int>
        {
            public NumSlotsDescriptor(PresenterBase presenter) : base(presenter) { ID = "NumSlots"; IsReadOnly = true; }
        }

        /// <summary>The controller's number of expansion slots.</summary>
        public PropDescriptor<int> NumSlotsProp
        {
            get
            {
                if (numSlotsProp == null)
                {
                    numSlotsProp = new NumSlotsDescriptor(this);
                    numSlotsProp.SetDefaultValue(0);
                }
                return numSlotsProp;
            }
        }

        /// <summary>The picture of the module in each slot; null for an empty slot.</summary>
        public IndexedPropDescriptor<Image> ExpansionIOImageProp
        {
            get
            {
                return expansionIOImageProp ?? (expansionIOImageProp = new IndexedPropDescriptor<Image>(this)
                {
                    ID = "ExpansionIOImage",
                    GetMaxIndex = () => SlotCount - 1
                });
            }
        }

        /// <summary>Whether the controller takes expansion modules.</summary>
        public bool IsSupport
        {
            get { return SlotCount > 0; }
        }

        /// <summary>Whether the working configuration holds the expansion I/O object.</summary>
        public bool IsAvailable
        {
            get { return Config != null; }
        }

        /// <summary>Whether the overview shows the landing zone after the last module.</summary>
        public bool IsShowLandingZone { get; set; }

        /// <summary>Whether the landing zone closes by itself after a drop.</summary>
        public bool IsAutoClosedLandingZone { get; set; }

        /// <summary>The catalog's module manager (its selection and drag events).</summary>
        public IOModuleManager IOModuleManager
        {
            get { return IOModuleManager.Instance as IOModuleManager; }
        }

        public event EventHandler<ExpansionIOChangedEventArgs> ExpansionIOSliding;
        public event EventHandler<ExpansionIOChangedEventArgs> ExpansionIODeleting;
        public event EventHandler<ExpansionIOChangedEventArgs> ExpansionIONotAllowAddOrReplace;

        private static int SlotCount
        {
            get { return PresenterData.Device == null || PresenterData.Device.Controller == null ? 0 : SuperTDB.Instance.NumNEO; }
        }

        public Image GetEmptyImage()
        {
            return EmptyImage;
        }

        public Image GetCapImage()
        {
            return CapImage;
        }

        private static IOObjectExpansion ModuleAt(int index)
        {
            ExpansionIOConfig config = Config;
            return config == null || index < 0 ? null : config.FindModule((uint)index + 1) as IOObjectExpansion;
        }

        /// <summary>The catalog name of the module in the 0-based slot; null when empty or unknown.</summary>
        public string GetExpansionIOCatalogID(int index)
        {
            IOObjectExpansion module = ModuleAt(index);
            if (module == null || module.ConfigElement == null || IOModuleManager.Instance == null)
            {
                return null;
            }
            ExpansionIOConfigElement e = module.ConfigElement;
            return IOModuleManager.Instance.GetCatalogNameFromModuleProfile(null, e.VendorID, e.ProductType, e.ProductCode);
        }

        protected override object GetRawValue(PropDescriptor propDesc)
        {
            return propDesc == numSlotsProp ? (object)SlotCount : null;
        }

        protected override object GetRawValue(IndexedPropDescriptor propDesc, int index)
        {
            if (propDesc == expansionIOImageProp)
            {
                IOObjectExpansion module = ModuleAt(index);
                if (module == null || module.ConfigElement == null || IOModuleManager.Instance == null)
                {
                    return null;
                }
                ExpansionIOConfigElement e = module.ConfigElement;
                return IOModuleManager.Instance.GetModuleImageFromModuleProfile(null, e.VendorID, e.ProductType, e.ProductCode, e.SeriesRev);
            }
            return null;
        }

        /// <summary>The first empty slot, or null when every slot holds a module.</summary>
        public int? GetEmptyModuleIndex()
        {
            for (int i = 0; i < SlotCount; i++)
            {
                if (ModuleAt(i) == null)
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>The slot after the last module while the landing zone shows; else null.</summary>
        public int? GetLandingZoneIndex()
        {
            ExpansionIOConfig config = Config;
            if (!IsShowLandingZone || config == null)
            {
                return null;
            }
            int next = config.ExpansionIOConfigs.Count == 0 ? 0 : config.ExpansionIOConfigs.Max(o => o.GetSlotID());
            return next < SlotCount ? (int?)next : null;
        }

        public bool HasPowerSupply()
        {
            ExpansionIOConfig config = Config;
            return config != null && config.ExpansionIOConfigs.OfType<PowerSupplyObjectExpansion>().Any();
        }

        /// <summary>Whether a module stands in the slot; oldCatalogName gets its name.</summary>
        public bool IsExpansionIOReplace(int index, ref string oldCatalogName)
        {
            if (ModuleAt(index) == null)
            {
                return false;
            }
            oldCatalogName = GetExpansionIOCatalogID(index) ?? oldCatalogName;
            return true;
        }

        public IDictionary<string, object> FormatExpasnionIOConfigData(ModuleSelectedEventArgs e, uint slot)
        {
            ExpansionIOConfig config = Config;
            return config == null ? null : config.FormatExpasnionIOConfigData(e, slot);
        }

        /// <summary>
        /// Whether a module may be moved (isMove, from sourceIndex) or put (module) into the gap
        /// before targetIndex: a free slot must remain and the catalog must take the module there.
        /// </summary>
        public bool AllowInsertExpansionIO(bool isMove, int? sourceIndex, int targetIndex, IIOModule module)
        {
            ExpansionIOConfig config = Config;
            if (config == null || targetIndex < 0 || targetIndex >= SlotCount)
            {
                return false;
            }
            if (isMove)
            {
                return sourceIndex.HasValue && ModuleAt(sourceIndex.Value) != null && sourceIndex.Value != targetIndex;
            }
            if (module == null || config.ExpansionIOConfigs.Count >= SlotCount)
            {
                return false;
            }
            return IOModuleManager.Instance == null
                || IOModuleManager.Instance.IsSupportedSlot(null, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision, (ushort)targetIndex);
        }

        /// <summary>
        /// Whether the module in sourceIndex may move onto index (replacing what stands there). The
        /// identity arguments are null for a move.
        /// </summary>
        public bool AllowAddOrReplaceExpansionIO(bool isMove, ushort? vendorID, ushort? prodType, ushort? prodCode, ushort? revision,
            int index, int sourceIndex, out string message)
        {
            message = string.Empty;
            IOObjectExpansion source = ModuleAt(sourceIndex);
            if (!isMove || source == null || source.ConfigElement == null || index == sourceIndex || index < 0 || index >= SlotCount)
            {
                return false;
            }
            ExpansionIOConfigElement e = source.ConfigElement;
            return IOModuleManager.Instance == null
                || IOModuleManager.Instance.IsSupportedSlot(null, e.VendorID, e.ProductType, e.ProductCode, e.SeriesRev, (ushort)index, out message);
        }

        /// <summary>Whether the module in the 0-based slot is known to the catalog and fits its slot.</summary>
        public bool ValidateExpansionModule(int index, out string invalidCatalog)
        {
            invalidCatalog = string.Empty;
            IOObjectExpansion module = ModuleAt(index);
            if (module == null || module.ConfigElement == null || IOModuleManager.Instance == null)
            {
                return true;
            }
            ExpansionIOConfigElement e = module.ConfigElement;
            if (!IOModuleManager.Instance.IsSupportedSlot(null, e.VendorID, e.ProductType, e.ProductCode, e.SeriesRev, (ushort)index, out invalidCatalog))
            {
                return false;
            }
            return true;
        }

        /// <summary>Puts a new module (data) into the gap at selected.Index, shifting the modules after it.</summary>
        public void InsertExpansionIO(IdentifiedValue selected, object initiator, IDictionary<string, object> data)
        {
            ExpansionIOConfig config = Config;
            if (config == null || data == null)
            {
                return;
            }
            config.InsertExpansionIO(data);
            PresenterData.Edited(config);
            ChangeValue(selected, initiator);
        }

        /// <summary>Moves the module of previous.Index into the gap at selected.Index.</summary>
        public void InsertExpansionIO(IdentifiedValue previous, IdentifiedValue selected, object initiator)
        {
            ExpansionIOConfig config = Config;
            if (config == null || previous == null || selected == null)
            {
                return;
            }
            config.InsertExpansionIO((uint)previous.Index, (uint)selected.Index);
            PresenterData.Edited(config);
            ChangeValue(selected, initiator);
        }

        /// <summary>Moves the module of previous.Index onto slot selected.Index (replacing what stands there).</summary>
        public void MoveExpansionIO(IdentifiedValue previous, IdentifiedValue selected, object initiator)
        {
            ExpansionIOConfig config = Config;
            if (config == null || previous == null || selected == null)
            {
                return;
            }
            if (config.FindModule((uint)selected.Index + 1) != null)
            {
                config.DeleteExpansionIOModule((uint)selected.Index + 1);
            }
            config.MoveExpansionModule((uint)previous.Index, (uint)selected.Index);
            PresenterData.Edited(config);
            ChangeValue(selected, initiator);
        }

        /// <summary>Removes the module of slot value.Index.</summary>
        public void DeleteExpansionIO(IdentifiedValue value, object initiator)
        {
            ExpansionIOConfig config = Config;
            if (config == null || value == null)
            {
                return;
            }
            config.DeleteExpansionIOModule((uint)value.Index + 1);
            PresenterData.Edited(config);
            ChangeValue(value, initiator);
        }

        /// <summary>Whether a gap stands before a module, so sliding would close it.</summary>
        public bool IsSlidingExpansionIO()
        {
            ExpansionIOConfig config = Config;
            if (config == null)
            {
                return false;
            }
            List<int> slots = config.ExpansionIOConfigs.Select(o => o.GetSlotID()).OrderBy(s => s).ToList();
            return slots.Where((slot, i) => slot > i + 1).Any();
        }

        /// <summary>Closes the gaps between modules.</summary>
        public void SlidingExpansionIO(IdentifiedValue value, object initiator)
        {
            ExpansionIOConfig config = Config;
            if (config == null)
            {
                return;
            }
            config.SlidingExpansionIO();
            PresenterData.Edited(config);
            ChangeValue(value, initiator);
        }

        /// <summary>Tells the views that the module of slot e.Index is about to be deleted.</summary>
        public void OnExpansionIODeleting(ExpansionIOChangedEventArgs e)
        {
            ExpansionIODeleting?.Invoke(this, e);
        }

        protected void OnExpansionIOSliding(ExpansionIOChangedEventArgs e)
        {
            ExpansionIOSliding?.Invoke(this, e);
        }

        protected void OnExpansionIONotAllowAddOrReplace(ExpansionIOChangedEventArgs e)
        {
            ExpansionIONotAllowAddOrReplace?.Invoke(this, e);
        }
    }

    public static class ExpansionIOCatalogIDExtensions
    {
        /// <summary>The catalog name in the 0-based slot of ExpansionIOCatalogIDProp.</summary>
        public static string GetCurrValue(this PropDescriptor<string> propDesc, int index)
        {
            ExpansionIOPresenter presenter = propDesc.Presenter as ExpansionIOPresenter;
            return presenter == null ? null : presenter.GetExpansionIOCatalogID(index);
        }
    }
}
