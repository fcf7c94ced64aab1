/*
 * Builds and maintains the terminal list that a safety editor offers for I/O assignment. The list
 * holds embedded inputs, multi-function terminals and test sources read from the I/O
 * configuration, sixteen Modbus status inputs, terminals of plug-in modules in slots 0 and 1, and
 * SOF status items. TerminalItemList is the master list; RefreshList rebuilds a sorted
 * ListCollectionView from it and raises IOListChangedEvent. The InputsList, OutputsList and
 * MultipleFunctionalTerminalsList getters each derive a fresh grouped, filtered copy from that
 * view. Plug-in module add/remove events and function-block add/delete events keep the list in
 * step, and Cleanup detaches the same handlers. Serial driver and Ethernet module state decide
 * whether Modbus items are offered as inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;

namespace TORLELIX.SLE.ViewModel
{
    public class IOListVM : VMBase
    {
        /// <summary>
        /// Raised by RefreshList after the sorted view is rebuilt; cleared in Cleanup so
        /// subscribers are dropped along with this object.
        /// </summary>
        public event EventHandler IOListChangedEvent;
        /// <summary>
        /// Master list of all terminals; every view here is derived from it, so changes reach the
        /// views only after RefreshList or a new property read.
        /// </summary>
        public List<TerminalItemVM> TerminalItemList;
        private readonly SafetyEditorVM safetyEditorVm_;
        /// <summary>
        /// Sorted view over TerminalItemList; RefreshListByFilter overwrites its Filter on each
        /// call, so its filter is whichever list property was read last.
        /// </summary>
        private ListCollectionView ioList_;

        public IOListVM(SafetyEditorVM parent) : base(parent)
        {
            safetyEditorVm_ = parent;
            // Runs before the serial port attribute and ENET status are set; those only matter
            // later, when the input filter is evaluated.
            InitializeIOsList();

            if (GSRActiveDeviceConfig != null)
            {
                SerialPortObject =
                    GSRActiveDeviceConfig.GetCIPObj(CIPDefConsts.CIP_SerialPortObj) as ICIPObject;
                if (SerialPortObject != null)
                {
                    // Read by InputsIOFilter: when its value equals the CIPSerial driver, Modbus
                    // items stay in the inputs list even without an Ethernet module.
                    SerialPortComDriverAttr = SerialPortObject.GetInstanceAttribute(SerialPortConstants.ComDriverId);
                }
            }

            if (GSRActivePluginConfig != null)
            {
                GSRActivePluginConfig.ModuleRemovedEvent += GSRActivePluginConfig_ModuleRemoved;
                GSRActivePluginConfig.ModuleAddedEvent += GSRActivePluginConfig_ModuleAdded;

                // Sets IsENETConfigured from slot 0 so the input filter has a value before any
                // view is read.
                UpdateENETConfigureStatus();
            }

            if (safetyEditorVm_ != null)
            {
                safetyEditorVm_.FunctionBlockAdded += SafetyEditorVm_FunctionBlockAdded;
                safetyEditorVm_.FunctionBlockDeleted += SafetyEditorVm_FunctionBlockDeleted;
            }
        }

        protected virtual void SafetyEditorVm_FunctionBlockDeleted(object sender, FunctionBlockEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // Only SOF-lane blocks have a terminal here, keyed by Source SOFStatus and a Number
            // equal to the block's InstanceId, the same key AddSofInstanceToTerminalList uses.
            if (args.Lane == SafetyFunctionLane.SOF)
            {
                var sofTerminal =
                    TerminalItemList.Find(
                        t => t.Source == IOSource.SOFStatus && t.Number == args.InstanceId);
                // The view is rebuilt only when an item was actually removed.
                if (sofTerminal != null)
                {
                    TerminalItemList.Remove(sofTerminal);
                    RefreshList();
                }
            }
        }

        protected virtual void SafetyEditorVm_FunctionBlockAdded(object sender, FunctionBlockEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.Lane == SafetyFunctionLane.SOF)
            {
                var sofTerminal =
                    TerminalItemList.Find(
                        t => t.Source == IOSource.SOFStatus && t.Number == args.InstanceId);
                // The lookup prevents a duplicate item when the same instance is announced twice;
                // the refresh below runs either way.
                if (sofTerminal == null)
                {
                    TerminalItemList.Add(
                    new SOFStatusTerminalItemVM(this)
                    {
                        Number = (Byte)args.InstanceId,
                        Source = IOSource.SOFStatus,
                        Type = IOPinType.Input
                    });
                }
                RefreshList();
            }
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            if (GSRActivePluginConfig != null)
            {
                GSRActivePluginConfig.ModuleRemovedEvent -= GSRActivePluginConfig_ModuleRemoved;
                GSRActivePluginConfig.ModuleAddedEvent -= GSRActivePluginConfig_ModuleAdded;
            }

            if (safetyEditorVm_ != null)
            {
                safetyEditorVm_.FunctionBlockAdded -= SafetyEditorVm_FunctionBlockAdded;
                safetyEditorVm_.FunctionBlockDeleted -= SafetyEditorVm_FunctionBlockDeleted;
            }

            // Drops every remaining subscriber so listeners are not kept alive through this
            // object.
            IOListChangedEvent = null;
        }

        private void GSRActivePluginConfig_ModuleRemoved(object sender, PluginEventArgs e)
        {
            var slotIndex = e.SlotIndex;

            // Status is recomputed before the refresh so the input filter sees the new module
            // state when views are rebuilt.
            UpdateENETConfigureStatus();

            // Throws for any slot other than 0 or 1.
            var source = ConvertSlotNumberToIOSource(slotIndex);
            RemovePluginTerminals(source);

            RefreshList();
        }

        private void GSRActivePluginConfig_ModuleAdded(object sender, PluginEventArgs e)
        {
            var slotIndex = e.SlotIndex;

            UpdateENETConfigureStatus();

            var source = ConvertSlotNumberToIOSource(slotIndex);
            var module = GSRActivePluginConfig.GetModule(slotIndex);

            // With no module in the slot, nothing is added and no refresh or event happens.
            if (module != null)
            {
                AddPluginTerminals(source, module);
                RefreshList();
            }
        }

        protected void RefreshList()
        {
            // Sorts by Source, then Number, so for example Plugin_1 inputs 0 through 3 appear in
            // order; the new view replaces the old one and discards its filter.
            ioList_ =
                new ListCollectionView(
                    TerminalItemList.OrderBy(w => w.Source).ThenBy(t => t.Number).ToList
                        ());
            OnIOListChanged();
        }

        private void OnIOListChanged()
        {
            if (IOListChangedEvent != null)
            {
                IOListChangedEvent(this, EventArgs.Empty);
            }
        }

        private void AddPluginTerminals(IOSource source, IModule module)
        {
            // Removing first makes a re-add replace the slot's terminals instead of duplicating
            // them.
            RemovePluginTerminals(source);

            if (module != null)
            {
                const IOPinType portType1 = IOPinType.Input;
                var numInput = module.ModuleIOInfo.UsableInputInfo.TerminalNumber;
                // Inputs and outputs are both numbered from 0, so a module with 4 inputs and 2
                // outputs yields Input 0–3 and Output 0–1 under the same source, told apart only
                // by Type.
                for (byte i = 0; i < numInput; i++)
                {
                    TerminalItemList.Add(new PluginTerminalItemVM(source, this)
                    {
                        Number = i,
                        Type = portType1
                    });
                }

                const IOPinType portType2 = IOPinType.Output;
                var numOutput = module.ModuleIOInfo.UsableOutputInfo.TerminalNumber;
                for (byte i = 0; i < numOutput; i++)
                {
                    TerminalItemList.Add(new PluginTerminalItemVM(source, this)
                    {
                        Number = i,
                        Type = portType2
                    });
                }
            }
        }

        private void RemovePluginTerminals(IOSource source)
        {
            // FindAll returns a separate list, so ForEach can remove from TerminalItemList without
            // altering the collection being walked.
            TerminalItemList.FindAll(t => t.Source == source).ForEach(t => { TerminalItemList.Remove(t); });
        }

        private IOSource ConvertSlotNumberToIOSource(int slotNumber)
        {
            // Slot 0 maps to Plugin_1 and slot 1 to Plugin_2; any other slot throws.
            switch (slotNumber)
            {
                case 0:
                    return IOSource.Plugin_1;
                case 1:
                    return IOSource.Plugin_2;
                default:
                    throw new Exception(string.Format("UnSupported Slot Number:{0}", slotNumber));
            }
        }

        private ICIPObject SerialPortObject { get; set; }

        private bool IsENETConfigured { get; set; }

        public ICIPAttribute SerialPortComDriverAttr { get; private set; }

        /// <summary>
        /// Returns the raw type byte from the I/O configuration, which callers cast to
        /// EmbededTerminalType; a missing terminal is logged and thrown rather than skipped.
        /// </summary>
        private byte GetIOTerminalType(IIOConfiguration ioConfig, int terminalNumber)
        {
            var param = ioConfig.GetTerminalParam(terminalNumber);
            if (param == null)
            {
                var msg =
                    String.Format(
                        "The I/O terminal {0} cannot be found in the I/O configuration file.",
                        terminalNumber);
                Logger.ErrorFormat(msg);
                throw new Exception(msg);
            }

            return param.Type;
        }

        #region Input/Output list

        private void InitializeIOsList()
        {
            TerminalItemList = new List<TerminalItemVM>();
            IIOConfiguration ioConfig = null;

            // Without the data model the method returns with an empty TerminalItemList and ioList_
            // left unassigned.
            if (EditorVM == null || EditorVM.SafetyConfigDataModel == null)
            {
                Logger.Error("Failed to initialize the I/O list because cannot get safety configure data model");
                return;
            }

            //Get Embedded I/O params
            ioConfig = EditorVM.SafetyConfigDataModel.IOConfig;

            //Initializes Embedded Input list item
            const int numInput = ConstDefines.EmbeddedOutputTerminalStartIndex;
            // Terminals 0 up to EmbeddedOutputTerminalStartIndex minus one are inputs; the
            // constructor gets InputNC, while ConfiguredType comes from the I/O configuration.
            for (byte i = 0; i < numInput; i++)
            {
                var type = GetIOTerminalType(ioConfig, i);

                TerminalItemList.Add(new EmbeddedTerminalItemVM(EmbededTerminalType.InputNC, this)
                {
                    Number = i,
                    Type = IOPinType.Input,
                    ConfiguredType = (EmbededTerminalType)type
                });
            }

            //Initializes Embedded Multi-function list item
            for (byte i = 12; i < 18; i++)
            {
                // Terminals 12 to 17, six in all, are multi-functional, and among the items added
                // here only these pass MultiFunctionIOFilter.
                var type = GetIOTerminalType(ioConfig, i);

                TerminalItemList.Add(new EmbeddedTerminalItemVM(EmbededTerminalType.InputNC, this)
                {
                    Number = i,
                    Type = IOPinType.Multi_Functional,
                    ConfiguredType = (EmbededTerminalType)type
                });
            }

            //Initializes Test Source list item
            for (byte i = 18; i < 22; i++)
            {
                // Terminals 18 to 21 are test sources marked Output, so they appear in OutputsList
                // but never in InputsList.
                var type = GetIOTerminalType(ioConfig, i);

                TerminalItemList.Add(new EmbeddedTerminalItemVM(EmbededTerminalType.TestOutputA, this)
                {
                    Number = i,
                    Type = IOPinType.Output,
                    ConfiguredType = (EmbededTerminalType)type
                });
            }

            //Initializes Dedicated Status Source list item
            for (byte i = 0; i < 16; i++)
            {
                // Sixteen Modbus items numbered 0 to 15, not read from the I/O configuration;
                // InputsIOFilter hides them unless the serial driver or an Ethernet module allows
                // them.
                TerminalItemList.Add(new TerminalItemVM(this)
                {
                    Number = i,
                    Source = IOSource.Modbus,
                    Type = IOPinType.Input
                });
            }

            //Initializes Plugging list item
            for (var i = 0; i < GSRActiveDeviceMetaData.SlotCount; ++i)
            {
                // A module in any slot beyond 1 makes ConvertSlotNumberToIOSource throw here.
                var module = GSRActivePluginConfig.GetModule(i);
                if (module != null)
                {
                    var source = ConvertSlotNumberToIOSource(i);
                    AddPluginTerminals(source, module);
                }
            }

            // Empty in this class; a derived class can override it to add SMF items before the SOF
            // items are added.
            AddSmfInstanceToTerminalList();

            AddSofInstanceToTerminalList();

            //Sorts I/O list items
            ioList_ =
                new ListCollectionView(TerminalItemList.OrderBy(w => w.Source).ToList
                    ());
        }

        private void AddSofInstanceToTerminalList()
        {
            if (ActiveSleModel != null)
            {
                var appConfigPart2 = ActiveSleModel.AppConfigPart2;
                // Checks the sixteen SOF indices 0–15; the index becomes the item's Number, which
                // the function-block handlers compare with InstanceId.
                for (byte i = 0; i < 16; ++i)
                {
                    var sofParams = appConfigPart2.GetSOFParams(i);
                    // An index whose params are missing or whose Type is NotUsedTypeId gets no
                    // item.
                    if (sofParams != null && sofParams.Type != ConstDefines.NotUsedTypeId)
                    {
                        TerminalItemList.Add(
                            new SOFStatusTerminalItemVM(this)
                            {
                                Number = i,
                                Source = IOSource.SOFStatus,
                                Type = IOPinType.Input
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Add SMF instances to terminal list
        /// </summary>
        protected virtual void AddSmfInstanceToTerminalList()
        {
        }

        /// <summary>
        /// Get SleDataManager from Service Provider
        /// </summary>
        private ISLEDataManager SleDataMgr
        {
            // Resolved from the service provider on every access, not cached.
            get { return ServicesProvider.GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; }
        }

        /// <summary>
        /// Get Active SLE Model from Service provider
        /// </summary>
        protected ISafetyLogicEditorModel ActiveSleModel
        {
            get
            {
                // Null when no manager is registered or the active model is not an
                // ISafetyLogicEditorModel; in that case no SOF items are added.
                return (SleDataMgr != null) ? SleDataMgr.ActiveModel as ISafetyLogicEditorModel : null;
            }
        }

        private bool InputsIOFilter(object item)
        {
            var terminalItem = item as TerminalItemVM;
            if (terminalItem == null)
            {
                return false;
            }

            //Outputs are not allowed to assigned to inputs
            if (terminalItem.Type == IOPinType.Output)
            {
                return false;
            }

            //If serial port is set to DF1, ENET plugin should be allow to be connected with a destination input.
            var isSerialPortDF1 = Equals(SerialPortComDriverAttr?.DataType.RealValue, SerialPortValueConstants.eDriver.CIPSerial);

            //No ENET plugin else
            if (terminalItem.Source == IOSource.Modbus && !isSerialPortDF1 && !IsENETConfigured)
            {
                // Reached for a Modbus item when neither condition holds. For example, with no
                // driver attribute the null-conditional yields null and Equals(null, CIPSerial) is
                // false, so the item is hidden unless IsENETConfigured.
                return false;
            }

            return true;
        }

        private bool OutputIOFilter(object item)
        {
            var adaptedTerminal = item as TerminalItemVM;
            // Anything that is not an Input passes, so both test-source outputs and
            // multi-functional terminals are offered as outputs.
            return adaptedTerminal != null && !(adaptedTerminal.Type == IOPinType.Input);
        }

        private bool MultiFunctionIOFilter(object item)
        {
            var terminal = item as TerminalItemVM;
            return terminal != null && terminal.Type == IOPinType.Multi_Functional;
        }

        public ListCollectionView InputsList
        {
            get { return RefreshListByFilter(InputsIOFilter); }
        }

        public ListCollectionView OutputsList
        {
            get { return RefreshListByFilter(OutputIOFilter); }
        }

        public ListCollectionView MultipleFunctionalTerminalsList
        {
            get { return RefreshListByFilter(MultiFunctionIOFilter); }
        }

        private ListCollectionView RefreshListByFilter(Predicate<object> filter)
        {
            // Changes the filter on the shared view; the result is copied, so each caller gets its
            // own grouped snapshot.
            ioList_.Filter = filter;

            // The copy is grouped by CategoryName and does not follow later changes to
            // TerminalItemList.
            return new ListCollectionView(ioList_.Cast<TerminalItemVM>().ToList())
            {
                GroupDescriptions =
                {
                    new PropertyGroupDescription("CategoryName")
                }
            };
        }

        public TerminalItemVM FindTerminalByNumber(IOSource source, IOPinType ioType, byte terminalNumber)
        {
            // All three keys are needed because the same Number recurs across sources and pin
            // types, for example plugin input 0 and output 0; returns null when nothing matches.
            var item = TerminalItemList.Find(e => e.Source == source && e.Type == ioType && e.Number == terminalNumber);
            return item;
        }

        public List<TerminalItemVM> GetTerminalsByType(IOPinType type)
        {
            // Returns a new list, so removing from it does not change TerminalItemList.
            var items = TerminalItemList.FindAll(t => t.Type == type);
            return items;
        }

        public void UpdateItemStatusForTestSource(EmbededTerminalType testSourceType,
            EmbeddedTerminalItemVM selectedItem, bool isAssignedForSafetyMats)
        {
            // The explicit EmbeddedTerminalItemVM type in foreach casts each item, so every
            // multi-functional item must be of that type.
            foreach (EmbeddedTerminalItemVM item in MultipleFunctionalTerminalsList)
            {
                if (item.ConfiguredType == testSourceType)
                {
                    var fbVms = item.EditorVM.GetFBVMListUsingSameTestSource(item);
                    var assigned = false;
                    // A test source used by a Safety Mats block counts as taken; if the first
                    // block using it is Safety Mats, any second user triggers the error below.
                    if (fbVms.Count > 0 && fbVms[0].Type == (int)ConstDefines.SafetyMatsTypeId)
                    {
                        if (fbVms.Count > 1)
                        {
                            var msg = string.Format("The terminal:{0} is used for test source of multiple Safety Mats.",
                                item.Number);
                            Logger.Error(msg);
                            throw new Exception(msg);
                        }

                        assigned = true;
                    }

                    // This only frees items. One becomes available when it is multi-functional,
                    // already assigned, not being assigned for Safety Mats, not held by a Safety
                    // Mat and not the selected item; Available is never set to false here.
                    if (item.Type == IOPinType.Multi_Functional && item.AssignedCount > 0 && !isAssignedForSafetyMats &&
                        !assigned && item != selectedItem)
                    {
                        item.Available = true;
                    }
                }
            }
        }

        public void UpdateItemStatusForInputOrOutput()
        {
            foreach (EmbeddedTerminalItemVM item in MultipleFunctionalTerminalsList)
            {
                // An item ends up available exactly when AssignedCount is not positive.
                if (item.AssignedCount > 0)
                {
                    item.Available = false;
                }
                else
                {
                    item.Available = true;
                }
            }
        }

        private void UpdateENETConfigureStatus()
        {
            // Without Ethernet support ENET counts as unconfigured, so Modbus inputs then depend
            // only on the serial driver.
            if (!FeatureMatrixHelper.IsEthernetFeatureSupported)
            {
                IsENETConfigured = false;
                return;
            }

            // Only slot 0 is checked for an Ethernet module.
            var module = GSRActivePluginConfig.GetModule(0);
            IsENETConfigured = module != null && ModuleUtil.IsEthernetModule(module);
        }

        #endregion
    }
}
