/*
 * View model for a function block's input and test-source settings. Choosing an inputs type
 * rebuilds the list of allowed pulse-testing modes and swaps the block's definition. Choosing a
 * pulse-testing mode shows or hides the three test-source pickers and resets the hidden ones. Each
 * test-source change moves an assigned count from the old embedded terminal to the new one. The
 * three test sources are packed into and unpacked from SmfParams.Param0 when config data is
 * collected or assigned, and the parent's InputsTypeChanged subscription made at construction is
 * removed again in Cleanup.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Extends SMFParamsConfigVM. Param0, Param1, SmfParams, EditorVM, IOVM and the dirty-tracking
    /// notifications come from the base classes.
    /// </summary>
    public class TestSrcsWithAdvSettingsVM : SMFParamsConfigVM
    {
        /// <summary>
        /// 0 is the "no terminal chosen" value. Hidden or cleared test sources are reset to it, and
        /// auto-assign only fills sources that still hold it.
        /// </summary>
        private readonly byte TestSourceDefaultValue = 0;

        #region Properties

        /// <summary>
        /// Backing list for InputsTypeList. It is created once and only cleared and refilled, so
        /// bindings keep the same collection instance.
        /// </summary>
        private ObservableCollection<ListItem<InputsType>> inputsItems_ = new ObservableCollection<ListItem<InputsType>>();
        private ListItem<InputsType> selectedInputsItem_;
        /// <summary>
        /// Backing list for PulseTestingList. Like the inputs list, it is refilled in place
        /// whenever the inputs type changes.
        /// </summary>
        private ObservableCollection<ListItem<PulseTestingType>> pulseTestingList_ =
            new ObservableCollection<ListItem<PulseTestingType>>();
        private ListItem<PulseTestingType> selectedPulseTestingItem_;
        /// <summary>
        /// Embedded terminal numbers of the three test sources. They are changed through their
        /// properties so that terminal assigned counts stay in step.
        /// </summary>
        private byte testSourceA_;
        private byte testSourceB_;
        private byte testSourceC_;
        /// <summary>
        /// Cross-loop flags and the colour strings derived from them, one set per test source.
        /// </summary>
        private bool isTestSourceACrossLoop_;
        private string tsAForeground_;
        private string tsABackground_;
        private bool isTestSourceBCrossLoop_;
        private string tsBForeground_;
        private string tsBBackground_;
        private bool isTestSourceCCrossLoop_;
        private string tsCForeground_;
        private string tsCBackground_;
        private bool pulseTestingVisible_;
        private bool testSrcAVisible_;
        private bool testSrcBVisible_;
        private bool testSrcCVisible_;
        private bool discTimeVisible_;
        #endregion

        #region VM Arguments
        /// <summary>
        /// Separates the two values in the argument string read by UpdateArguments.
        /// </summary>
        private readonly char VmArgsSplitter = ',';
        #endregion
        

        /// <summary>
        /// Throws ArgumentNullException for a null parent after logging a debug message. Otherwise
        /// it wires the parent's events and fills the initial lists.
        /// </summary>
        public TestSrcsWithAdvSettingsVM(SMFFunctionBlockVM parent)
            : base(parent)
        {
            if (null == parent)
            {
                const string message = "The parent of TestSrcsWithAdvSettingsVM is null.";
                Logger.Debug(message);
                throw new ArgumentNullException("parent");
            }

            Initialize(parent);
        }

        /// <summary>
        /// Handles the parent block's InputsTypeChanged event. The new type goes through
        /// SelectedInputsType, so it triggers the same chain as a selection made in the view. Null
        /// event args are ignored.
        /// </summary>
        private void FunctionBlockVm_InputsTypeChanged(object sender, InputsTypeChangedEventArgs e)
        {
            if (e != null)
            {
                SelectedInputsType = e.SelectedInputType;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="parent">The parent.</param>
        private void Initialize(SMFFunctionBlockVM parent)
        {
            // This subscription is the one removed in Cleanup. Without that removal, the parent
            // would keep this view model alive and keep driving it.
            parent.InputsTypeChanged += FunctionBlockVm_InputsTypeChanged;

            // The inputs list must be filled before anything selects an inputs type, because
            // SelectedInputsType searches this list.
            UpdateInputsTypeList();
            // Starts with all three test sources packed as zero in Param0.
            Param0 = 0;
            // Gives every test source the non-cross-loop look: black text on a transparent
            // background.
            SetTestSourceDefaultColor();
        }

        /// <summary>
        /// Sets the test source default color.
        /// </summary>
        private void SetTestSourceDefaultColor()
        {
            TestSourceABackground = EditorStyleConsts.TransparentColor;
            TestSourceAForeground = EditorStyleConsts.BlackColor;
            TestSourceBBackground = EditorStyleConsts.TransparentColor;
            TestSourceBForeground = EditorStyleConsts.BlackColor;
            TestSourceCBackground = EditorStyleConsts.TransparentColor;
            TestSourceCForeground = EditorStyleConsts.BlackColor;            
        }

        #region Inputs
        /// <summary>
        /// Gets the inputs type list.
        /// </summary>
        /// <value>The inputs type list.</value>
        public ObservableCollection<ListItem<InputsType>> InputsTypeList
        {
            get { return inputsItems_; }
        }

        /// <summary>
        /// Gets or sets the selected inputs item.
        /// </summary>
        /// <value>The selected inputs item.</value>
        public ListItem<InputsType> SelectedInputsItem
        {
            get { return selectedInputsItem_; }
            // The order matters. The pulse list is rebuilt first, which also picks a default pulse
            // mode and updates the test sources. Then the block definition is swapped, and only
            // after that is the change reported and the document marked dirty. Reassigning the
            // same item does nothing.
            set
            {
                if (selectedInputsItem_ != value)
                {
                    selectedInputsItem_ = value;
                    UpdatePulseTesingList();
                    UpdateFunctionSkin();
                    OnPropertyChangedAndTriggerDirty("SelectedInputsItem");
                }
            }
        }

        /// <summary>
        /// Rebuilds the inputs-type choices for the block's function category. It does nothing
        /// while SleDataMgr is null. Overriding classes can supply a different list.
        /// </summary>
        protected virtual void UpdateInputsTypeList()
        {
            if (SleDataMgr != null)
            {
                List<InputsType> inputsTypes = FunctionDefs.GetInputsTypes(FunctionBlockVm.FunctionCategory);
                InputsTypeList.Clear();
                foreach (InputsType item in inputsTypes)
                {
                    ListItem<InputsType> listItem = new ListItem<InputsType>(item);
                    InputsTypeList.Add(listItem);
                }
                OnPropertyChanged("InputsTypeList");
            }
        }

        /// <summary>
        /// Gets or sets the type of the selected inputs.
        /// </summary>
        /// <value>The type of the selected inputs.</value>
        public InputsType? SelectedInputsType
        {
            // Returns null when no item is selected, so callers can tell "nothing chosen" apart
            // from InputsType.None.
            get
            {
                if (SelectedInputsItem != null)
                {
                    return SelectedInputsItem.EnumItemValue;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // A null value creates a fresh None item that is not part of InputsTypeList. This
                // still counts as a new selection and runs the whole update chain.
                if (value == null)
                {
                    SelectedInputsItem = new ListItem<InputsType>(InputsType.None);
                }
                else
                {
                    // Selects the first list item with a matching type. If no item matches, the
                    // current selection stays as it is.
                    foreach (ListItem<InputsType> ListItem in InputsTypeList)
                    {
                        if (ListItem.EnumItemValue == value && value != null)
                        {
                            SelectedInputsItem = ListItem;
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region PulseTesting


        /// <summary>
        /// Updates the pulse tesing list.
        /// </summary>
        private void UpdatePulseTesingList()
        {
            // Clears the list, then adds every PulseTestingType value allowed by the SMF
            // definition for the current category and inputs type. It requires SelectedInputsItem
            // to be set.
            if (SleDataMgr != null)
            {
                PulseTestingList.Clear();

                IFunctionBlock funcBlk = FunctionDefs.GetSMFDefinition(FunctionBlockVm.FunctionCategory, this.SelectedInputsItem.EnumItemValue);
                PulseTestingType testingType = funcBlk.PulseTestingTypes;

                Array all = Enum.GetValues(typeof(PulseTestingType));
                foreach (PulseTestingType it in all)
                {
                    // Flag test: a value is kept when all of its bits are present in the allowed
                    // mask. For example, with a mask of 0b011, the value 0b001 passes because
                    // 0b011 & 0b001 equals 0b001, while 0b100 fails because the result is 0.
                    if ((byte)(it & testingType) == (int)it)
                    {
                        PulseTestingList.Add(new ListItem<PulseTestingType>(it));
                    }
                }

                OnPropertyChanged("PulseTestingList");

                // Selecting the definition's default mode runs the SelectedPulseTestingItem
                // setter, which updates test-source visibility and may auto-assign terminals. If
                // the default is not in the list, the previous selection remains.
                SelectedPulseTestingType = funcBlk.DefaultPulseTestingType;
                // The pulse-testing picker is shown only when there is more than one mode to
                // choose between.
                PulseTestingVisible = (PulseTestingList.Count > 1);
            }
        }

        /// <summary>
        /// Updates the function skin.
        /// </summary>
        protected virtual void UpdateFunctionSkin()
        {
            // Looks up the SMF definition for the function category and the selected inputs type,
            // and hands it to the block so it can update itself. Nothing happens when no inputs
            // type is selected or SleDataMgr is null.
            if (SleDataMgr != null)
            {
                IFunctionBlock definition;

                if (SelectedInputsType != null)
                {
                    definition = FunctionDefs.GetSMFDefinition(FunctionBlockVm.FunctionCategory,
                        SelectedInputsType.Value);
                    FunctionBlockVm.UpdateDefinition(definition);
                }
            }
        }

        public ObservableCollection<ListItem<PulseTestingType>> PulseTestingList
        {
            get { return pulseTestingList_; }
        }

        public ListItem<PulseTestingType> SelectedPulseTestingItem
        {
            get { return selectedPulseTestingItem_; }
            // The change is reported and marked dirty before the test sources are updated.
            // Visibility and terminal assignment then follow the new mode. A null item skips the
            // test-source update.
            set
            {
                if (selectedPulseTestingItem_ != value)
                {
                    selectedPulseTestingItem_ = value;
                    OnPropertyChangedAndTriggerDirty("SelectedPulseTestingItem");

                    if (SelectedPulseTestingType != null)
                        UpdateTestSources(SelectedPulseTestingType.Value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the selected pulse testing.
        /// </summary>
        /// <value>The type of the selected pulse testing.</value>
        public PulseTestingType? SelectedPulseTestingType
        {
            get
            {
                if (SelectedPulseTestingItem != null)
                {
                    return SelectedPulseTestingItem.EnumItemValue;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Selects the first list entry whose value matches. If the value is null or not in
                // the list, nothing changes.
                foreach (ListItem<PulseTestingType> item in PulseTestingList)
                {
                    if (value != null && item.EnumItemValue == value)
                    {
                        SelectedPulseTestingItem = item;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the test sources.
        /// </summary>
        /// <param name="selectedPulseTestingType">Type of the selected pulse testing.</param>
        private void UpdateTestSources(PulseTestingType selectedPulseTestingType)
        {
            // Each mode shows the test sources it uses. Sources it hides are reset to the default
            // through their setters, so ChangeTestsource releases their terminals. Other enum
            // values change no visibility but still reach auto-assign.
            switch (selectedPulseTestingType)
            {
                case PulseTestingType.OneTestSource:
                    TestSourceAVisible = true;

                    this.TestSourceB = TestSourceDefaultValue;
                    TestSourceBVisible = false;
                    this.TestSourceC = TestSourceDefaultValue;
                    TestSourceCVisible = false;
                    break;

                case PulseTestingType.TwoTestSource:
                    TestSourceAVisible = true;
                    TestSourceBVisible = true;

                    this.TestSourceC = TestSourceDefaultValue;
                    TestSourceCVisible = false;
                    break;

                case PulseTestingType.ThreeTestSource:
                    TestSourceAVisible = true;
                    TestSourceBVisible = true;
                    TestSourceCVisible = true;
                    break;

                case PulseTestingType.None:
                    this.TestSourceA = TestSourceDefaultValue;
                    this.TestSourceAVisible = false;
                    this.TestSourceB = TestSourceDefaultValue;
                    this.TestSourceBVisible = false;
                    this.TestSourceC = TestSourceDefaultValue;
                    this.TestSourceCVisible = false;
                    break;
            }

            // Runs after visibility is settled, because auto-assign only fills visible test
            // sources.
            AutoAssignTestSources(FunctionBlockVm);
        }

        /// <summary>
        /// Changes the testsource.
        /// 
        /// NOTE: Update the Assigned Count of the old/new terminals and Update the Type of the new terminal.        
        /// 
        /// </summary>
        /// <param name="oldValue">The old value of the test source.</param>
        /// <param name="newValue">The new value of the test source.</param>
        /// <param name="type">The type of the test source</param>
        private void ChangeTestsource(byte oldValue, byte newValue, EmbededTerminalType type)
        {
            // An unchanged value means no terminal is released or claimed, so assigned counts are
            // never shifted by a no-op assignment.
            if (oldValue == newValue)
            {
                return;
            }

            switch (type)
            {
                case EmbededTerminalType.TestOutputA:
                case EmbededTerminalType.TestOutputB:
                case EmbededTerminalType.TestOutputC:
                    // The old and new numbers are each looked up among embedded input terminals. A
                    // number with no matching EmbeddedTerminalItemVM, such as one not present in
                    // the IO list, is skipped on its side only. For example, changing from 3 to 5
                    // lowers terminal 3's count, raises terminal 5's count and marks terminal 5
                    // with the test-output type.
                    EmbeddedTerminalItemVM oldTerminal = EditorVM.IOVm.FindTerminalByNumber(IOSource.Embedded, IOPinType.Input, oldValue) as EmbeddedTerminalItemVM;
                    if (null != oldTerminal)
                    {
                        oldTerminal.DecreaseAssignedCount();
                    }

                    EmbeddedTerminalItemVM newTerminal = EditorVM.IOVm.FindTerminalByNumber(IOSource.Embedded, IOPinType.Input, newValue) as EmbeddedTerminalItemVM;
                    if (null != newTerminal)
                    {
                        newTerminal.IncreaseAssignedCount();
                        newTerminal.ConfiguredType = type;
                    }
                    break;
            }


        }

        public byte TestSourceA
        {
            get { return testSourceA_; }
            // All three test-source setters follow the same pattern: ignore equal values, move the
            // terminal count, store the value, then notify and mark dirty.
            set
            {
                if (testSourceA_ != value)
                {
                    ChangeTestsource(testSourceA_, value, EmbededTerminalType.TestOutputA); //!Important has to be before the testSourceA_ = value;
                    testSourceA_ = value;
                    
                    OnPropertyChangedAndTriggerDirty("TestSourceA");
                }
            }
        }

        public byte TestSourceB
        {
            get { return testSourceB_; }
            set
            {
                if (testSourceB_ != value)
                {
                    ChangeTestsource(testSourceB_, value, EmbededTerminalType.TestOutputB); //!Important has to be before the testSourceB_ = value;
                    testSourceB_ = value;

                    OnPropertyChangedAndTriggerDirty("TestSourceB");
                }
            }
        }

        public byte TestSourceC
        {
            get { return testSourceC_; }
            set
            {
                if (testSourceC_ != value)
                {                    
                    ChangeTestsource(testSourceC_, value, EmbededTerminalType.TestOutputC); //!Important has to be before the testSourceC_ = value;
                    testSourceC_ = value;

                    OnPropertyChangedAndTriggerDirty("TestSourceC");
                }
            }
        }

        /// <summary>
        /// Gives the cross-loop tooltip text when the flag is set, and null otherwise. The
        /// per-source tooltip properties are computed from it on each read.
        /// </summary>
        private string GetTestSourceTooltip(bool isCrossLoop)
        {
            // If the test source is cross-loop, show the cross-loop message
            if (isCrossLoop)
            {
                return SafetyLogicEditorVMRes.TestSourceIsCrossLoopTooltipMsg;
            }

            // If it is not a cross-loop then no tooltip should be shown. So returning back null.
            return null;
        }

        public bool IsTestSourceACrossLoop
        {
            get { return isTestSourceACrossLoop_; }
            // Recomputes both colours from the new flag. It raises a change for the tooltip
            // because that property has no backing field to set.
            set
            {
                if (isTestSourceACrossLoop_ != value)
                {
                    isTestSourceACrossLoop_ = value;

                    TestSourceABackground = GetTestSourceBackground(isTestSourceACrossLoop_);
                    TestSourceAForeground = GetTestSourceForeground(isTestSourceACrossLoop_);

                    OnPropertyChanged("TestSourceATooltip");
                }
            }
        }

        public string TestSourceATooltip
        {
            get
            {
                return GetTestSourceTooltip(IsTestSourceACrossLoop);
            }
        }

        public string TestSourceAForeground
        {
            get
            {
                return tsAForeground_;
            }
            set
            {
                // EqualsOrdinal makes the comparison case-sensitive, so a value differing only in
                // letter case counts as a change and is stored.
                if (tsAForeground_.EqualsOrdinal(value) == false)
                {
                    tsAForeground_ = value;
                    OnPropertyChanged("TestSourceAForeground");
                }
            }
        }

        public string TestSourceABackground
        {
            get
            {
                return tsABackground_;
            }
            set
            {
                if (tsABackground_.EqualsOrdinal(value) == false)
                {
                    tsABackground_ = value;
                    OnPropertyChanged("TestSourceABackground");
                }
            }
        }

        public bool IsTestSourceBCrossLoop
        {
            get { return isTestSourceBCrossLoop_; }
            set
            {
                if (isTestSourceBCrossLoop_ != value)
                {
                    isTestSourceBCrossLoop_ = value;
                    TestSourceBBackground = GetTestSourceBackground(isTestSourceBCrossLoop_);
                    TestSourceBForeground = GetTestSourceForeground(isTestSourceBCrossLoop_);
                    OnPropertyChanged("TestSourceBTooltip");
                }
            }
        }

        public string TestSourceBTooltip
        {
            get
            {
                return GetTestSourceTooltip(IsTestSourceBCrossLoop);
            }
        }

        public string TestSourceBForeground
        {
            get
            {
                return tsBForeground_;
            }
            set
            {
                if (tsBForeground_.EqualsOrdinal(value) == false)
                {
                    tsBForeground_ = value;
                    OnPropertyChanged("TestSourceBForeground");
                }
            }
        }

        public string TestSourceBBackground
        {
            get
            {
                return tsBBackground_;
            }
            set
            {
                if (tsBBackground_.EqualsOrdinal(value) == false)
                {
                    tsBBackground_ = value;
                    OnPropertyChanged("TestSourceBBackground");
                }
            }
        }

        public bool IsTestSourceCCrossLoop
        {
            get { return isTestSourceCCrossLoop_; }
            set
            {
                if (isTestSourceCCrossLoop_ != value)
                {
                    isTestSourceCCrossLoop_ = value;
                    TestSourceCBackground = GetTestSourceBackground(isTestSourceCCrossLoop_);
                    TestSourceCForeground = GetTestSourceForeground(isTestSourceCCrossLoop_);
                    OnPropertyChanged("TestSourceCTooltip");
                }
            }
        }

        public string TestSourceCTooltip
        {
            get
            {
                return GetTestSourceTooltip(IsTestSourceCCrossLoop);
            }
        }

        public string TestSourceCForeground
        {
            get
            {
                return tsCForeground_;
            }
            set
            {
                if (tsCForeground_.EqualsOrdinal(value) == false)
                {
                    tsCForeground_ = value;
                    OnPropertyChanged("TestSourceCForeground");
                }
            }
        }

        public string TestSourceCBackground
        {
            get
            {
                return tsCBackground_;
            }
            set
            {
                if (tsCBackground_.EqualsOrdinal(value) == false)
                {
                    tsCBackground_ = value;
                    OnPropertyChanged("TestSourceCBackground");
                }
            }
        }

        /// <summary>
        /// A cross-loop source is shown in white text. Otherwise it uses black, the same foreground
        /// set by SetTestSourceDefaultColor.
        /// </summary>
        private string GetTestSourceForeground(bool isCrossLoop)
        {
            if (isCrossLoop)
            {
                return EditorStyleConsts.WhiteColor;
            }

            return EditorStyleConsts.BlackColor;
        }

        /// <summary>
        /// A cross-loop source uses the fixed hex colour string below. Otherwise it uses the
        /// transparent default set by SetTestSourceDefaultColor.
        /// </summary>
        private string GetTestSourceBackground(bool isCrossLoop)
        {
            if (isCrossLoop)
            {
                return "#FF3C32";
            }

            return EditorStyleConsts.TransparentColor;
        }
        #endregion

        #region Visiable
        public bool InputsVisible
        {
            // The inputs picker is shown only when there is more than one inputs type to choose
            // from.
            get { return InputsTypeList.Count > 1; }
        }

        public bool PulseTestingVisible
        {
            get { return pulseTestingVisible_; }
            set
            {
                if (pulseTestingVisible_ != value)
                {
                    pulseTestingVisible_ = value;
                    OnPropertyChanged("PulseTestingVisible");
                }
            }
        }

        public bool TestSourceAVisible
        {
            get { return testSrcAVisible_; }
            private set
            {
                if (testSrcAVisible_ != value)
                {
                    testSrcAVisible_ = value;
                    OnPropertyChanged("TestSourceAVisible");
                }
            }
        }

        public bool TestSourceBVisible
        {
            get { return testSrcBVisible_; }
            private set
            {
                if (testSrcBVisible_ != value)
                {
                    testSrcBVisible_ = value;
                    OnPropertyChanged("TestSourceBVisible");
                }
            }
        }

        public bool TestSourceCVisible
        {
            get { return testSrcCVisible_; }
            private set
            {
                if (testSrcCVisible_ != value)
                {
                    testSrcCVisible_ = value;
                    OnPropertyChanged("TestSourceCVisible");
                }
            }
        }

        public bool DiscepencyTimeVisible
        {
            get { return discTimeVisible_; }
            private set
            {
                // Param1 follows visibility. Turning on sets Param1 to 2, and turning off sets it
                // to 0. It is written before the flag changes because the branch tests the old
                // flag against the new value. Reassigning the same value leaves Param1 untouched.
                if (discTimeVisible_ != value)
                {
                    if (!discTimeVisible_ && value)
                    {
                        Param1 = 2;
                    }
                    else if (discTimeVisible_ && !value)
                    {
                        Param1 = 0;
                    }

                    discTimeVisible_ = value;
                    OnPropertyChanged("DiscepencyTimeVisible");
                }                
            }
        }

        public bool InputFilterVisible
        {
            get; private set;
        }

        /// <summary>
        /// True when either advanced option is enabled. It is computed on each read.
        /// </summary>
        public bool AdvanceSettingsVisible
        {
            get
            {
                return DiscepencyTimeVisible || InputFilterVisible;
            }
        }

        #endregion

        public override byte PulseTesting
        {
            // Reports the selected mode cast to a byte, or None when nothing is selected.
            get 
            {
                PulseTestingType pulseTestType = PulseTestingType.None;
                if(SelectedPulseTestingType != null)
                {
                    pulseTestType = SelectedPulseTestingType.Value;
                }

                return (byte)pulseTestType;
            }

            set
            {
                // Only values defined in PulseTestingType are accepted; any other byte is logged
                // and raises an exception. A defined value that is not in PulseTestingList is
                // silently ignored by the SelectedPulseTestingType setter.
                if (Enum.IsDefined(typeof(PulseTestingType), value))
                {
                    SelectedPulseTestingType = (PulseTestingType)value;
                }
                else
                {
                    string errorMsg = string.Format(CultureInfo.InvariantCulture, "The '{0}' is not a valid PulseTestingType value", value);
                    Logger.Debug(errorMsg);
                    throw new Exception(errorMsg);
                }
            }
        }

        #region VM Arguments
        /// <summary>
        /// Null or whitespace arguments leave both options unchanged. Otherwise the text must split
        /// on the comma into exactly two parts. For example, "true,false" shows the discrepancy
        /// time and hides the input filter. Parts that bool.Parse cannot read raise a
        /// FormatException.
        /// </summary>
        public override void UpdateArguments(string newArguments)
        {
            if (false == string.IsNullOrWhiteSpace(newArguments))
            {
                string[] args = newArguments.Split(VmArgsSplitter);

                if (2 != args.Length)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, 
                        "There should be 2 arguments for the TestSrcsWithAdvSettingsVM class, the actual arguments are '{0}'", newArguments);
                    Logger.Debug(message);
                    throw new ArgumentException(message);
                }

                bool isDiscepencyTimeVisible = bool.Parse(args[0]);
                bool isInputFilterVisible = bool.Parse(args[1]);

                DiscepencyTimeVisible = isDiscepencyTimeVisible;
                InputFilterVisible = isInputFilterVisible;
            }
        }
        #endregion
        /// <summary>
        /// Runs the base collection first, then writes Param0 from the three test sources so that
        /// it reflects their current values.
        /// </summary>
        protected override void CollectParameters()
        {
            base.CollectParameters();
            SmfParams.Param0 = FWMatrixHelper.ConvertTestSourcesToSMFParam0(TestSourceA, TestSourceB, TestSourceC);
        }

        /// <summary>
        /// Unpacks Param0 into three terminal numbers and assigns them through the setters.
        /// Terminal assigned counts therefore follow the loaded configuration. Param0 is read after
        /// the base call.
        /// </summary>
        protected override void AssignParameters()
        {
            base.AssignParameters();
            byte tmpTsA;
            byte tmpTsB;
            byte tmpTsC;
            FWMatrixHelper.ConvertSMFParam0ToTestSourcesByKind(Param0, out tmpTsA, out tmpTsB, out tmpTsC);
            TestSourceA = tmpTsA;
            TestSourceB = tmpTsB;            
            TestSourceC = tmpTsC;
        }

        protected override void OnFunctionBlockDelete(VMBase sender)
        {
            // Acts only when the deleted block is this view model's parent. Clearing goes through
            // the setters, so each assigned terminal's count is lowered.
            if (sender.VMID == this.VMParent.VMID)
            {
                base.OnFunctionBlockDelete(sender);
                ClearTestSourceValues();
            }
        }

        protected override void Cleanup()
        {
            base.Cleanup();
            // The handler was added on the SMFFunctionBlockVM passed to the constructor, so it is
            // removed through the same type.
            SMFFunctionBlockVM fbVM = FunctionBlockVm as SMFFunctionBlockVM;
            if (fbVM != null)
            {
                fbVM.InputsTypeChanged -= FunctionBlockVm_InputsTypeChanged;
            }
        }

        #region Automation Button Logic
        /// <summary>
        /// Clears the test source values.
        /// </summary>
        private void ClearTestSourceValues()
        {
            TestSourceA = TestSourceDefaultValue;
            TestSourceB = TestSourceDefaultValue;
            TestSourceC = TestSourceDefaultValue;
        }

        /// <summary>
        /// Auto Assigns the test sources.
        /// </summary>
        private void AutoAssignTestSources(FunctionBlockVM parent)
        {
            // Nothing is auto-assigned unless the editor has auto-assign of terminals enabled.
            if (!EditorVM.IsAutoAssignTerminalEnabled)
            {
                return;
            }

            // A parent Type of 5 sets the flag that is passed to the IO status update used in the
            // terminal search.
            bool isSafetyMatsFB = (parent.Type == 5);

            // Sources are filled in the order A, B, C. A's setter has already raised its
            // terminal's assigned count before the search for B runs. Sources that are hidden or
            // already set are skipped.
            if (TestSourceAVisible &&
                TestSourceA == TestSourceDefaultValue)
            {
                byte? terminalNumber = FindAvailableTestSourceTerminal(isSafetyMatsFB, EmbededTerminalType.TestOutputA);
                if (terminalNumber.HasValue)
                {
                    this.TestSourceA = terminalNumber.Value;
                }
            }

            if (TestSourceBVisible &&
                TestSourceB == TestSourceDefaultValue)
            {
                byte? terminalNumber = FindAvailableTestSourceTerminal(isSafetyMatsFB, EmbededTerminalType.TestOutputB);
                if (terminalNumber.HasValue)
                {
                    this.TestSourceB = terminalNumber.Value;
                }
            }

            if (TestSourceCVisible &&
                TestSourceC == TestSourceDefaultValue)
            {
                byte? terminalNumber = FindAvailableTestSourceTerminal(isSafetyMatsFB, EmbededTerminalType.TestOutputC);
                if (terminalNumber.HasValue)
                {
                    this.TestSourceC = terminalNumber.Value;
                }
            }
        }

        /// <summary>
        /// Sets the IO item status for the given test-source type, then takes the first terminal
        /// marked Available in MultipleFunctionalTerminalsList. It returns null when none is
        /// available.
        /// </summary>
        private byte? FindAvailableTestSourceTerminal(bool isSafetyMatsFB, 
            EmbededTerminalType testSourceType)
        {
            byte? availableZsmTerminalNumber = null;
            IOVM.UpdateItemStatusForTestSource(testSourceType, null, isSafetyMatsFB);

            foreach (TerminalItemVM terminal in IOVM.MultipleFunctionalTerminalsList)
            {
                if (terminal.Available)
                {
                    availableZsmTerminalNumber = terminal.Number;
                    break;
                }
            }

            // The loop only breaks, never returns, so this status update runs whether or not a
            // terminal was found.
            IOVM.UpdateItemStatusForInputOrOutput();
            return availableZsmTerminalNumber;
        }
        #endregion
    }
}
