namespace TORLELIX.SLE.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Threading;
    using TORLELIX.ContextHelper;
    using TORLELIX.Logger;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ServicesProvider;
    using TORLELIX.SLE.Globalization;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.Utility;
    
    /// <summary>
    /// Base class of function block view model
    /// </summary>
    public abstract class FunctionBlockVM : VMBase, IFunctionBlockVM
    {
        #region Member variables
        /// <summary>
        /// Indicates that no fault present.
        /// </summary>
        private const int NoFault = 0;

        /// <summary>
        /// The SMF column index.
        /// </summary>
        private const int SMFColumnIndex = 1;

        /// <summary>
        /// The SOF column index.
        /// </summary>
        private const int SOFColumnIndex = 7;

        protected ToolboxItemData toolboxItem_;

        protected int inputPinCount_;

        protected int outputPinCount_;

        private string vmDesc_;
 
        private bool isExpand;

        private string vmArgsDesc_;

        private bool isRenameEnabled_;

        protected bool isHighLevel_;

        /// <summary>
        /// Alias of function block.
        /// </summary>
        private string alias_;

        /// <summary>
        /// Current fault signal.
        /// </summary>
        private bool isFault_;

        /// <summary>
        /// Current fault code.
        /// </summary>
        private int faultCode_;

        /// <summary>
        /// A manual tool tip message list.
        /// </summary>
        private ObservableCollection<FaultMessage> manualToolTipMsgList_ = new ObservableCollection<FaultMessage>();

        /// <summary>
        /// Controls the detail Tooltip message visability
        /// </summary>
        private bool isShowFaultVisable_;

        /// <summary>
        /// Controls the detail Tooltip message enabled state
        /// </summary>
        private bool isShowFaultEnabled_;

        /// <summary>
        /// Indicates whether the current name is valid.
        /// </summary>
        private bool nameIsValid_ = true;

        /// <summary>
        /// Represetns the maximum allowed length of the FB name.
        /// </summary>
        private int fbNameMaxLength_;

        /// <summary>
        /// The tooltip for the FB name.
        /// </summary>
        private ToolTipInfo fbNameTooltip_ = new ToolTipInfo();
        protected static readonly char VmDescArgsSplitter  = ';';
        static readonly string ManualTooltipTextIdFormat = "R{0}_C{1}";
        #endregion

        #region Construction

        /// <summary>
        /// Abstract. Sets the configured input.
        /// </summary>
        /// <param name="inputPinVm">
        /// The input pin vm.
        /// </param>
        /// <param name="configuredInput">
        /// The configured input.
        /// </param>
        protected abstract void SetConfiguredInput(
            InputPinVM inputPinVm, 
            byte? configuredInput);

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlockVM"/> class using the specified <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The item data.
        /// </param>
        /// <param name="parent">
        /// The parent view model.
        /// </param>
        public FunctionBlockVM(ToolboxItemData data, SafetyFunctionLane lane, int instanceID, VMBase parent)
            : this(data, data.FunctionType, data.InputPinCount, data.OutputPinCount, lane, instanceID,parent)
        {
            this.Category = data.Category;
            // The alias starts as the category text, and setting it runs name validation against
            // the editor's other blocks.
            this.Alias = data.Category;
            this.ShortName = data.ShortName;
            this.UniqueId = data.UniqueId;
            this.AllowManualConnect = data.AllowManualConnect;
            this.FunctionCategory = data.FBCategory;
            this.ParamsConfigUIDesc = data.ParamsConfigUIDesc;
            this.ViewModelDesc = data.ViewModelDesc;
            this.ViewModelArguments = data.ViewModelArguments;
        }

        /// <summary>
        /// Base UI dispatcher. 
        /// </summary>
        public static Dispatcher UIDispatcher
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlockVM"/> class.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="inputPinCount">
        /// The input pin count.
        /// </param>
        /// <param name="outputPinCount">
        /// The output pin count.
        /// </param>
        /// <param name="parent">
        /// The parent view model.
        /// </param>
        public FunctionBlockVM(byte type, int inputPinCount, int outputPinCount, SafetyFunctionLane lane, int instanceID, VMBase parent)
            : this(null, type, inputPinCount, outputPinCount, lane, instanceID, parent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlockVM"/> class using the specified <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The item data.
        /// </param>
        /// <param name="type">
        /// The function block type.
        /// </param>
        /// <param name="inputPinCount">
        /// The input pin count.
        /// </param>
        /// <param name="outputPinCount">
        /// The output pin count.
        /// </param>
        /// <param name="parent">
        /// The parent view model.
        /// </param>
        public FunctionBlockVM(ToolboxItemData data, byte type, int inputPinCount, int outputPinCount, SafetyFunctionLane lane, int instanceID, VMBase parent)
            : base(parent)
        {
            toolboxItem_ = data;
            InputPinVMs = new List<InputPinVM>();
            OutputPinVMs = new List<OutputPinVM>();
            Type = type;
            FunctionLane = lane;
            InstanceID = instanceID;

            InputPinCount = inputPinCount;
            OutputPinCount = outputPinCount;

            DisplayContextMenu = true;

            FBNameMaxLength = ValidationUtils.MaxFunctionBlockNameLength;
            // The name is validated once the lane and max length are set, because the IEC 61131
            // rule applies only to Lane0 and Lane3.
            this.ValidateFbName();
        }

        /// <summary>
        /// Update this function blcok's definition
        /// </summary>
        public virtual void UpdateDefinition(IFunctionBlock fbDefines)
        {
            if (fbDefines == null)
            {
                string error = "The function block definition is null.";
                Logger.Debug(error);

                throw new ArgumentNullException("fbDefines", error);
            }

            // The toolbox item is rebuilt so that pin labels and the help id follow the new
            // definition.
            toolboxItem_ = new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId, GSRActiveDeviceMetaData.GsrFWRevision, fbDefines);

            Category = fbDefines.CategoryName;
            // Pin counts are applied before ViewModelDesc, so the new params editor is created
            // with the block's pins already resized.
            InputPinCount = fbDefines.InputCount;
            OutputPinCount = fbDefines.OutputCount;
            FunctionLane = fbDefines.GroupTag;
            FunctionCategory = fbDefines.Category;
            ParamsConfigUIDesc = fbDefines.ParamsEditorDesc;
            ShortName = fbDefines.ShortName;
            Type = fbDefines.FirmwareType;
            UniqueId = fbDefines.UniqueId;
            ViewModelDesc = fbDefines.ViewModelDesc;
            ViewModelArguments = fbDefines.ViewModelArguments;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the function block's lane
        /// </summary>
        public SafetyFunctionLane FunctionLane { get; private set; }

        /// <summary>
        /// Gets the category of the function block.
        /// </summary>
        public FunctionBlockCategory FunctionCategory { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the current function block can go to next level of nesting.
        /// </summary>
        public bool CanNestInput
        {
            get
            {
                var fbDefinition = FunctionDefs.GetLLADefinition(this.UniqueId);
                return fbDefinition != null &&
                    (fbDefinition.Functionality & FBFunctionality.CanNestInput) == FBFunctionality.CanNestInput;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current function block can invert input.
        /// </summary>
        public bool CanInvertInput
        {
            get
            {
                var fbDefinition = FunctionDefs.GetLLADefinition(this.UniqueId);
                return fbDefinition != null &&
                    (fbDefinition.Functionality & FBFunctionality.CanInvertInput) == FBFunctionality.CanInvertInput;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current function block can invert output.
        /// </summary>
        public bool CanInvertOutput
        {
            get
            {
                var fbDefinition = FunctionDefs.GetLLADefinition(this.UniqueId);
                return fbDefinition != null &&
                    (fbDefinition.Functionality & FBFunctionality.CanInvertOutput) ==
                    FBFunctionality.CanInvertOutput;
            }
        }

        /// <summary>
        /// Gets the custom input pin labels defined by FB
        /// </summary>
        public string InputPinLabels
        {
            get { return this.toolboxItem_ != null ? this.toolboxItem_.InputPinLabels : null; }
        }

        /// <summary>
        /// Gets the custom output pin labels defined by FB
        /// </summary>
        public string OutputPinLabels
        {
            get { return this.toolboxItem_ != null ? this.toolboxItem_.OutputPinLabels : null; }
        }

        /// <summary>
        /// Gets or sets the input pin count.
        /// </summary>
        public virtual int InputPinCount
        {
            get
            {
                return this.inputPinCount_;
            }

            set
            {
                if (this.inputPinCount_ != value)
                {
                    // When shrinking, the surplus pins are deleted first and then removed from the
                    // list. Deleting after removal would skip their cleanup.
                    if (this.inputPinCount_ > value)
                    {
                        for (int i = value; i < this.inputPinCount_; i++)
                        {
                            this.InputPinVMs[i].Delete();
                        }

                        this.InputPinVMs.RemoveRange(value, this.inputPinCount_ - value);
                    }
                    else
                    {
                        for (int i = this.inputPinCount_; i < value; i++)
                        {
                            // Growth passes the final count each time, so label positions come
                            // from the full label string.
                            this.AddNewInputPinVm(value, i,false);
                        }
                    }

                    this.inputPinCount_ = value;
                    this.OnPropertyChanged("InputPinCount");
                }
            }
        }

        /// <summary>
        /// Add additional input terminal to FunctionBlock
        /// </summary>
        public void AddAdditionalInputTerminal()
        {
            List<TerminalVMBase> inputTerminals = EditorVM.FindInputTerminals(this.InstanceID);

            // No pin is added while any input terminal of this block has no selection, so at most
            // one empty additional terminal exists at a time.
            foreach (TerminalVMBase terminal in inputTerminals)
            {
                if (terminal.SelectedItem == null)
                {
                    return;
                }
            }

            // Adds one pin past the current count. AddNewInputPinVm is called before the field is
            // incremented, so the new pin's index equals the old count.
            int inputPinCount = inputPinCount_ + 1;

            AddNewInputPinVm(inputPinCount, inputPinCount_ , true);

            inputPinCount_ += 1;
            
            OnPropertyChanged("InputPinCount");
        }

        /// <summary>
        /// If the FB supports input/output inversion, this method must be overridden to set inverted states when FB is entering Online/Validate mode.
        /// </summary>
        public virtual void SetIOInvertedStates()
        {
        }


        /// <summary>
        /// Returns the current input inverted params
        /// </summary>
        public virtual SafetyParams GetInputsInvertedParams()
        {
            return null;
        }


        /// <summary>
        /// Labels are parsed for the full target count on every call, so labels[inputPinIndex]
        /// stays in range as long as the index is below inputPinCount. The pin is appended, so the
        /// index must equal the current list length.
        /// </summary>
        protected virtual void AddNewInputPinVm(int inputPinCount, int inputPinIndex, bool isAdditionalTerminal)
        {
            List<string> labels = ParsePinLabelsString(InputPinLabels, inputPinCount);
            InputPinVMs.Add(CreateInputPinVm(labels[inputPinIndex]));
        }

        protected virtual void AddNewOutputPinVm(int outputPinCount, int outputPinIndex)
        {
            List<string> labels = ParsePinLabelsString(OutputPinLabels, outputPinCount);
            OutputPinVMs.Add(CreateOutputPinVm(labels[outputPinIndex]));
        }

        protected virtual InputPinVM CreateInputPinVm(string inputPinLabel)
        {
            return new InputPinVM(this, inputPinLabel);
        }

        protected virtual OutputPinVM CreateOutputPinVm(string outputPinLabel)
        {
            // Output pin ids are derived from the block id. For example, block InstanceID 5 with
            // two existing outputs gives the next pin id 7. The Count is read before Add, which is
            // why pins must be appended in index order.
            return new OutputPinVM(this, outputPinLabel)
            {
                InstanceID = this.InstanceID + this.OutputPinVMs.Count
            };
        }

        /// <summary>
        /// Gets the input pin view models.
        /// </summary>
        public List<InputPinVM> InputPinVMs { get; private set; }

        /// <summary>
        /// Gets or sets the output pin count.
        /// </summary>
        public virtual int OutputPinCount
        {
            get
            {
                return this.outputPinCount_;
            }

            set
            {
                // Unlike InputPinCount, there is no equality guard. Setting the same value still
                // raises OutputPinCount change notification.
                if (this.outputPinCount_ > value)
                {
                    for (int i = value; i < this.outputPinCount_; i++)
                    {
                        this.OutputPinVMs[i].Delete();
                    }

                    this.OutputPinVMs.RemoveRange(value, this.outputPinCount_ - value);
                }
                else
                {
                    for (int i = this.outputPinCount_; i < value; i++)
                    {
                        this.AddNewOutputPinVm(value, i);
                    }
                }

                this.outputPinCount_ = value;
                this.OnPropertyChanged("OutputPinCount");
            }
        }

        /// <summary>
        /// Gets the output pin view models.
        /// </summary>
        public List<OutputPinVM> OutputPinVMs { get; private set; }

        /// <summary>
        ///  Gets or sets the parameters configuration list description.
        /// </summary>
        public string ParamsConfigUIDesc { get; private set; }

        /// <summary>
        ///  Gets or sets the ViewModel config description.
        /// </summary>
        public string ViewModelDesc
        {
            get
            {
                return vmDesc_;
            }
            set
            {
                // A change disposes the old params editor before the new one is loaded. A null or
                // whitespace description leaves the disposed instance referenced in
                // ParamsConfigVM.
                if (!vmDesc_.EqualsOrdinal(value))
                {

                    if (this.ParamsConfigVM != null)
                    {
                        this.ParamsConfigVM.Dispose();
                    }
   
                    vmDesc_ = value;
                    if (!string.IsNullOrWhiteSpace(vmDesc_))
                    {
                        LoadParamsConfigViewModel(vmDesc_);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the expander mode based on the expand collapse watermark control
        /// </summary>
        public void UpdateExpanderState(ExpanderMode mode)
        {
            if (mode == ExpanderMode.ExpandAll)
            {
                this.IsExpand = true;
                if (this.ParamsConfigVM != null)
                {
                    this.ParamsConfigVM.IsExpand = true;
                }
            }
            else if (mode == ExpanderMode.CollapseAll)
            {
                this.IsExpand = false;
                if (this.ParamsConfigVM != null)
                {
                    this.ParamsConfigVM.IsExpand = false;
                }
            }
        }

        /// <summary>
        /// Updates UI area for parameters configuration.
        /// </summary>
        public bool IsExpand
        {
            get { return this.isExpand; }
            set
            {
                if (isExpand != value)
                {
                    this.isExpand = value;
                    this.OnPropertyChanged("IsExpand");
                }
            }
        }
        /// <summary>
        /// Gets or sets the arguments passed to the parameters configuration view model.
        /// </summary>
        public string ViewModelArguments
        {
            get { return vmArgsDesc_; }
            set
            {
                if (!vmArgsDesc_.EqualsOrdinal(value))
                {
                    // This runs on the params editor, so it needs ViewModelDesc to be set first.
                    // The constructors and UpdateDefinition assign ViewModelDesc before
                    // ViewModelArguments.
                    ParamsConfigVM.UpdateArguments(value);
                    vmArgsDesc_ = value;
                }
            }
        }

        /// <summary>
        /// Loads ViewModelDesc.
        /// </summary>
        /// <param name="vmClassName"></param>
        private void LoadParamsConfigViewModel(string vmClassName)
        {
            // The description is a full type name looked up in this assembly only. The type needs
            // a constructor taking this block, because the block is passed as the single argument.
            Type type = Assembly.GetExecutingAssembly().GetType(vmClassName);

            if (type == null)
            {
                throw new ArgumentException(
                    string.Format(
                        "The specified parameters configuration description is not correct - {0}",
                        vmClassName));
            }

            object[] args = new object[] { this };
            // A type that does not derive from FBParamsConfigVMBase gives null from the "as" cast,
            // and that is reported as a failure below.
            this.ParamsConfigVM = Activator.CreateInstance(type, args) as FBParamsConfigVMBase;
            if (this.ParamsConfigVM == null)
            {
                string message = string.Format("Failed to create view model for {0}", vmClassName);
                Logger.Error(message);

                throw new Exception(message);
            }
        }

        /// <summary>
        /// Gets all the input connectlineVM list for this fbVM
        /// </summary>
        public List<ConnectLineVM> InputLines
        {
            get
            {
                List<ConnectLineVM> lines = new List<ConnectLineVM>();
                foreach (var input in InputPinVMs)
                {
                    lines.AddRange(input.ConnectLines);
                }

                return lines;
            }
        }

        /// <summary>
        /// Gets all the output connectlineVM list for this fbVM
        /// </summary>
        public List<ConnectLineVM> OutputLines
        {
            get
            {
                List<ConnectLineVM> lines = new List<ConnectLineVM>();
                foreach (var output in OutputPinVMs)
                {
                    lines.AddRange(output.ConnectLines);
                }

                return lines;
            }
        }
        /// <summary>
        /// Gets the instance ID of the function block.
        /// </summary>
        public int InstanceID { get; private set; }

        /// <summary>
        /// Gets the displayed instance ID including the function block lane.
        /// </summary>
        public string DisplayedInstanceID
        {
            get
            {
                return string.Format("{0} {1}", FunctionLane.ToString(), InstanceID + 1);
            }
        }

        /// <summary>
        /// Gets a value indicating whether instanceID is visable on the editor and fb dialog.
        /// </summary>
        public bool IsInstanceIDVisable
        {
            get
            {
                return !(this is LLAPassThroughVM);
            }
        }

        /// <summary>
        /// Gets the category of this function block
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the user can rename the function block.
        /// </summary>
        public bool IsRenameEnabled
        {
            // Renaming is always disabled while online, whatever the stored flag says.
            get { return this.isRenameEnabled_ && !this.IsOnline; }
            protected set
            {
                if (this.isRenameEnabled_ != value)
                {
                    this.isRenameEnabled_ = value;
                    this.OnPropertyChanged("IsRenameEnabled");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether can manual connect FB input/ouput.
        /// </summary>
        public bool AllowManualConnect
        {
            get; private set;
        }
        /// <summary>
        /// Gets the short name of this function block
        /// </summary>
        public string ShortName { get; private set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public byte Type { get; set; }

        /// <summary>
        /// Gets or sets the params config view model.
        /// </summary>
        public FBParamsConfigVMBase ParamsConfigVM { get; set; }

        /// <summary>
        /// Gets the function block's unique ID.
        /// </summary>
        public byte UniqueId { get; private set; }

        /// <summary>
        /// Gets the context help's id of the function block.
        /// </summary>
        public string F1String
        {
            get { return this.toolboxItem_ != null ? this.toolboxItem_.F1String : null; }
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the user has selected the Rename menu item from the menu
        /// </summary>
        public event Action<VMBase> RenameEvent;

        #endregion

        #region High-Level Status Processing

        /// <summary>
        /// Indicates whether the function block has been high.
        /// </summary>
        public virtual bool IsHighLevel
        {
            get { return this.isHighLevel_; }
            set
            {
                if (this.isHighLevel_ != value)
                {
                    this.isHighLevel_ = value;
                    this.OnFunctionHighLevelChanged();
                    this.OnPropertyChanged("BackgroundColor");
                    this.OnPropertyChanged("FontForeground");
                }
            }
        }
        #endregion

        #region Alias
        /// <summary>
        /// Gets and sets the alias of the function block.
        /// </summary>
        public string Alias
        {
            get
            {
                return this.alias_;
            }

            set
            {
                // Ordinal comparison means a case-only rename still counts as a change and is
                // revalidated.
                if (!this.alias_.EqualsOrdinal(value))
                {
                    string oldName = alias_;
                    this.alias_ = value;
                    this.ValidateFbName();

                    // The old name is released and the new one registered in the editor's
                    // validation set, so duplicate checks elsewhere see the rename.
                    this.EditorVM.ChangeFbValidationStatusAsRemoveName(oldName);
                    this.EditorVM.ChangeFbValidationStatusAsAddName(value);
                    this.OnPropertyChangedAndTriggerDirty("Alias");
                }
            }
        }

        /// <summary>
        /// Updates the output lines and output terminals when the high level state has changed.
        /// </summary>
        protected virtual void OnFunctionHighLevelChanged()
        {
            // The line and both of its pin ends take the block's border color, so connections from
            // this block's outputs follow its high state.
            foreach (ConnectLineVM line in OutputLines)
            {
                line.LineColor = BorderColor;
                line.VMInput.PinBackground = BorderColor;
                line.VMOutput.PinBackground = BorderColor;
                line.OnOutputFBHighLevelChanged();
            }

            foreach (TerminalVMBase terminal in EditorVM.FindOutputTerminals(InstanceID))
            {
                OutputTerminalVM outputTerminal = terminal as OutputTerminalVM;
                if (outputTerminal != null)
                {
                    outputTerminal.OnOutputFBHighLevelChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets the border color of current function block.
        /// </summary>
        public string BorderColor
        {
            get
            {
                return this.IsHighLevel ? "#4ED762" : "#787878";
            }
        }

        /// <summary>
        /// Gets the background color of current function block.
        /// </summary>
        public virtual string BackgroundColor
        {
            get
            {
                // Priority order is fault, then high level, then selected, then normal. A faulted
                // block shows the fault color even when it is selected.
                if (this.IsFault)
                {
                    return this.FaultBackgroundColor;
                }
                
                if (this.IsHighLevel)
                {
                    return this.HighLevelBackgroundColor;
                }
                
                if (this.IsSelected)
                {
                    return this.SelectedBackgroundColor;
                }
                
                return this.NormalBackgroundColor;
            }
        }

        protected virtual string FaultBackgroundColor
        {
            get
            {
                return "#FF3C32";
            }
        }

        protected virtual string HighLevelBackgroundColor
        {
            get
            {
                return "#4ED762";
            }
        }

        protected virtual string SelectedBackgroundColor
        {
            get
            {
                return "#787878";
            }
        }
        
        protected virtual string NormalBackgroundColor
        {
            get
            {
                return "#D2D2D2";
            }
        }

        /// <summary>
        /// Gets the foreground of the current function block.
        /// </summary>
        public string FontForeground
        {
            get
            {
                if (this.IsSelected || this.IsFault || this.IsHighLevel)
                {
                    return "White";
                }

                return "#787878";
            }
        }

        /// <summary>
        /// Get or set a value indicate if the function is faulted.
        /// </summary>
        public bool IsFault
        {
            get 
            {
                return isFault_;
            }
            
            set 
            {
                if (isFault_ != value)
                {
                    isFault_ = value;

                    OnPropertyChanged("BackgroundColor");
                    OnPropertyChanged("FontForeground");
                }
            }
        }

        /// <summary>
        ///  Gets or sets a list of the manual tool tip messages.
        /// </summary>
        public ObservableCollection<FaultMessage> ManualToolTipMsgList
        {
            get { return this.manualToolTipMsgList_; }
            set
            {
                if (this.manualToolTipMsgList_ != value)
                {
                    manualToolTipMsgList_ = value;

                    this.OnPropertyChanged("ManualToolTipMsgList");
                }
            }
        }

        /// <summary>
        /// Gets or sets current fault code of the function block.
        /// </summary>
        public int FaultCode
        {
            get
            {
                return faultCode_;
            }

            set
            {
                if (faultCode_ != value)
                {
                    // The manual tooltip is drawn once when a fault first appears and removed when
                    // the code returns to 0. Changing from one non-zero code to another does not
                    // redraw it.
                    if (value == NoFault) //No fault now
                    {
                        // Remove the manual tool tip when diagnosis is passed
                        this.EditorVM.RemoveManualToolTip(this);
                        this.IsManualToolTipExist = false;
                    }
                    else // There are faults now
                    {
                        if (!this.IsManualToolTipExist)
                        {
                            this.EditorVM.DrawManualToolTip(this);
                            this.IsManualToolTipExist = true;
                        }
                    }

                    faultCode_ = value;
                }
            }
        }

        /// <summary>
        /// Isowns this FunctionBlockVM has ManaulToolTip on editor.
        /// </summary>
        public bool IsManualToolTipExist { get; set; }

        /// <summary>
        /// Gets a value indicating whether show fault visable.
        /// </summary>
        public bool IsShowFaultVisable
        {
            get
            {
                // The flag is latched to true for Lane0 and Lane3 and then masked by IsOnline.
                // Other lanes keep their last stored value, which starts false.
                if ((FunctionLane == SafetyFunctionLane.SMF) || (FunctionLane == SafetyFunctionLane.SOF))
                {
                    isShowFaultVisable_ = true;
                }

                isShowFaultVisable_ &= this.IsOnline;

                return isShowFaultVisable_;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item ShowFaults is enabled.
        /// </summary>
        public bool IsShowFaultEnabled
        {
            get { return this.isShowFaultEnabled_; }

            set
            {
                if (this.isShowFaultEnabled_ != value)
                {
                    this.isShowFaultEnabled_ = value;
                    this.OnPropertyChanged("IsShowFaultEnabled");
                }
            }
        }

        /// <summary>
        /// Refreshes all context menu item's visible and accessible state
        /// </summary>
        public void RefreshContextMenuState()
        {
            this.OnPropertyChanged("IsEditEnabled");
            this.OnPropertyChanged("IsRenameEnabled");
            this.OnPropertyChanged("IsShowFaultEnabled");
            this.OnPropertyChanged("IsShowFaultVisable");
        }

        /// <summary>
        /// Updates a list of the manual tool tip messages by its matched FaultCode
        /// </summary>
        public void UpdateManualToolTipMessages(List<SMFFaultMatrix.FaultMessage> msgList)
        {
            // The whole rebuild runs on the UI thread, because the list is bound to the view. Each
            // item is added through another nested Invoke on that same dispatcher.
            UIDispatcher.Invoke(new Action(() =>
                {
                    // Clear the manual tool tip messages first
                    this.ManualToolTipMsgList.Clear();

                    // Prepare the data for manual tool tip
                    foreach (SMFFaultMatrix.FaultMessage item in msgList)
                    {
                        // Define the manual tooltip message
                        FaultMessage toolTipMsg = new FaultMessage(this);
                        toolTipMsg.Title = item.Title;
                        toolTipMsg.Detail = item.Detail;
                        // Lane0 faults use the SMF column and every other lane uses the SOF
                        // column. For example, InstanceID 3 on Lane0 gives "FaultTitle_R3_C1".
                        int columnIndex = (FunctionLane == SafetyFunctionLane.SMF) ?
                            SMFColumnIndex : SOFColumnIndex;
                        toolTipMsg.FaultTitleId = "FaultTitle_"
                            + string.Format(ManualTooltipTextIdFormat, InstanceID, columnIndex);
                        toolTipMsg.FaultDetailId = "FaultDetail_"
                            + string.Format(ManualTooltipTextIdFormat, InstanceID, columnIndex);

                        UIDispatcher.Invoke(new Action(() => { this.ManualToolTipMsgList.Add(toolTipMsg); }));
                    }
                }));
        }
        #endregion High-Level Stats Processing

        #region Functions for FB definition. (Drag-n-drop on Function Blocks Toolbox)
        #region Input Pin Count

        /// <summary>
        /// Sets current FB's input config value
        /// </summary>
        public virtual byte?[] InputsConfigs
        {
            get
            {
                // One entry per pin, in pin order. A null entry means the pin is not connected.
                byte?[] inputConfigs = new byte?[this.InputPinCount];
                for (int i = 0; i < this.InputPinCount; i++)
                {
                    InputPinVM ipVM = this.InputPinVMs[i];
                    inputConfigs[i] = this.GetConfiguredInput(ipVM);
                }

                return inputConfigs;
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                // The pin count is resized to the array length before assigning, so value[i] and
                // InputPinVMs[i] line up for every index.
                this.UpdateInputPinCount(value);

                int count = value.Count();
                for (int i = 0; i < count; i++)
                {
                    InputPinVM ipVM = this.InputPinVMs[i];
                    this.SetConfiguredInput(
                        ipVM,
                        value[i]);
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets the input pin count
        /// </summary>
        protected virtual void UpdateInputPinCount(byte?[] inputConfigs)
        {
            if (inputConfigs != null)
            {
                int inputCount = inputConfigs.Count();
                this.InputPinCount = inputCount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the name is valid.
        /// </summary>
        public bool NameIsValid
        {
            get
            {
                return this.nameIsValid_;
            }

            set
            {
                if (this.nameIsValid_ != value)
                {
                    this.nameIsValid_ = value;
                    this.OnPropertyChanged("NameIsValid");
                }
            }
        }

        /// <summary>
        /// Gets the maximum length of the function block name.
        /// </summary>
        public int FBNameMaxLength
        {
            get
            {
                return this.fbNameMaxLength_;
            }

            set
            {
                if (this.fbNameMaxLength_ != value)
                {
                    this.fbNameMaxLength_ = value;
                    this.OnPropertyChanged("FBNameMaxLength");
                }
            }
        }

        /// <summary>
        /// Gets the FB name tooltip.
        /// </summary>
        public ToolTipInfo FBNameTooltip 
        {
            get
            {
                return this.fbNameTooltip_;
            }

            set
            {
                if (this.fbNameTooltip_ != value)
                {
                    this.fbNameTooltip_ = value;
                    this.OnPropertyChanged("FBNameTooltip");
                }
            }
        }
        /// <summary>
        /// Slot count per lane: 24 for Lane0 and 16 for Lanes 1 to 3. Any other lane value throws,
        /// so IsNextFbAvailable throws for it too.
        /// </summary>
        public int FunctionLaneCount
        {
            get
            {
                switch (FunctionLane)
                {
                    case SafetyFunctionLane.SMF: return 24;
                    case SafetyFunctionLane.LLA: return 16;
                    case SafetyFunctionLane.LLB: return 16;
                    case SafetyFunctionLane.SOF: return 16;
                    default:
                        throw new NotSupportedException("Not supported function block lane.");

                }
            }
        }

        #endregion Functions for FB definition. (Drag-n-drop on function blocks tool box)

        #region LLx related members.
 
        /// <summary>
        /// Gets a bool value indicating whether this LLB FB's Input Pin inverted.
        /// </summary>
        public bool HasInputPinInverted
        {
            get
            {
                if (this.InputPinVMs != null)
                {
                    return InputPinVMs.Exists(i => i.IsInverted);
                }

                return false;
            }
        }

        #endregion

        #region Nest Methods
        /// <summary>
        /// Gets whether the next fb in current lane is still available
        /// </summary>
        public virtual bool IsNextFbAvailable
        {
            get
            {
                if (EditorVM == null)
                {
                    throw new GsrException(GetType().ToString(), @"Can't find the Editor view model.");
                }

                // The last slot of a lane has no successor. For Lane0, with 24 slots, InstanceID
                // 23 returns false here without looking at the editor list.
                if (InstanceID == FunctionLaneCount - 1)
                {
                    return false;
                }

                return NextFbVm == null;
            }
        }

        /// <summary>
        /// Save param config to the data model
        /// </summary>
        public virtual void SaveParamConfig(ISafetyLogicEditorModel dataModel)
        {
            SMFParamsConfigVM PCVM = this.ParamsConfigVM as SMFParamsConfigVM;
            if (PCVM != null)
            {
                PCVM.SaveConfigData(dataModel);
            }
        }

        /// <summary>
        /// Save config data to the config extra data model
        /// </summary>
        public virtual void SaveExtraData(ISafetyConfigExtraData extraData, ref int index)
        {
            SMFParamsConfigVM PCVM = this.ParamsConfigVM as SMFParamsConfigVM;
            // Only SMF params editors hold pulse testing data. Blocks without one throw instead of
            // skipping.
            if (PCVM == null)
            {
                throw new GsrException(GetType().Name,
                    @"fbVM.ParamsConfigVM as SMFParamsConfigVM return null");
            }

            byte pulseTesting = PCVM.PulseTesting;

            var safetyParams = new SMFExtraParams(this.UniqueId, pulseTesting);
            extraData.SetSmfExtraParams(safetyParams, this.InstanceID);

            // The caller's counter is advanced by one for each block saved.
            index = index + 1;
        }

        /// <summary>
        /// Clear the state after go offline
        /// </summary>
        public virtual void ClearOnlineState()
        {
            // Resetting these through the properties raises the color notifications, so the block
            // repaints in its offline look.
            this.IsFault = false;
            this.IsHighLevel = false;
        }

        /// <summary>
        /// Gets the next fbVm of current fbVM
        /// </summary>
        protected FunctionBlockVM NextFbVm
        {
            get
            {
                // Successor lookup matches lane and InstanceID + 1 and skips LLAPassThroughVM
                // blocks, so a pass-through sitting at the next index is treated as an empty slot.
                return this.EditorVM.FBVMList.FirstOrDefault(i => i.FunctionLane == this.FunctionLane && i.InstanceID == this.InstanceID + 1 && !(i is LLAPassThroughVM));
            }
        }
        #endregion

        #region LLx related functions.
        protected byte? GetConfiguredInput(InputPinVM inputPinVm)
        {
            byte? configuredInput = null;

            // Only the first connect line of an input pin is read. An unconnected pin gives null.
            if (inputPinVm.ConnectLines.Count > 0)
            {
                // This input pin connected with other output pin
                var linkedOutput = inputPinVm.ConnectLines[0].VMOutput;
                if (linkedOutput == null)
                {
                    string message = string.Format("The connected OutputPinVM for input pin {0} is null.",
                        InputPinVMs.IndexOf(inputPinVm));
                    Logger.Debug(message);
                    // A line with no output end is treated as a corrupt model. The method throws
                    // instead of reporting the pin as unconfigured.
                    throw new Exception(message);
                }

                var parentVM = linkedOutput.VMParent;

                if (parentVM is InputTerminalVM)
                {
                    // Input terminal
                    var terminal = parentVM as InputTerminalVM;

                    // A terminal source is stored as its terminal number. A block source is stored
                    // as the output pin InstanceID cast to byte, which is the owning block's
                    // InstanceID plus the pin index (see CreateOutputPinVm).
                    configuredInput = terminal.TerminalNumber;

                }
                else if (parentVM is FunctionBlockVM)
                {
                    // Function block
                    configuredInput = (byte)linkedOutput.InstanceID;
                }
            }

            return configuredInput;
        }
        #endregion

        #region Generic 
        protected static List<string> ParsePinLabelsString(string labels, int inputPinCount)
        {
            return ParseSegmentedString(labels, new[] { VmDescArgsSplitter }, inputPinCount, s => s, string.Empty);
        }
        protected delegate T ConvertToType<out T>(string s);

        /// <summary>
        /// Splits the string and keeps at most count segments. Short input is padded with
        /// defaultValue, so the result always has exactly count entries. A null or whitespace
        /// string gives count defaults. For example, "A;B" with count 3 gives A, B and
        /// defaultValue.
        /// </summary>
        protected static List<T> ParseSegmentedString<T>(string segmentedString, char[] separator, int count,ConvertToType<T> convertor,T defaultValue)
        {
            List<T> result = null;

            if (!string.IsNullOrWhiteSpace(segmentedString))
            {
                result = new List<T>();
                try
                {
                    var segs = segmentedString.Split(separator);
                    var iterator = segs.Take(count);
                    result.AddRange(iterator.Select(s => convertor.Invoke(s)));

                    if (result.Count < count)
                    {
                        for (int index = result.Count; index < count; index++)
                        {
                            result.Add(defaultValue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    var message = string.Format(
                        CultureInfo.CurrentCulture,
                        "Failed to parse the string, Segmented String={0}, Count={1}, exception information: {2}",
                        segmentedString,
                        count,
                        ex.Message);

                    // Converter failures are rewrapped with the source string and count, and the
                    // original exception object is not kept.
                    throw new GsrException(typeof(FunctionBlockVM).Name, message);
                }
            }

            if (result == null)
            {
                result = new List<T>();
                for (int i = 0; i < count; i++)
                {
                    result.Add(defaultValue);
                }
            }

            return result;
        }

        #endregion
        #region Can Connect

        /// <summary>
        /// Determine if this FBVM can draw connection with targetVM.
        /// This function is useful for disable some lines that can be drawn,
        /// Checks if its possible for an FB to be connected to the given parameter fb object.
        /// </summary>
        /// <param name="fbVm">
        /// The fb vm.
        /// </param>
        /// <returns>
        /// True if FBVM can — otherwise false.
        /// </returns>
        public virtual bool CanDrawConnectionWith(FunctionBlockVM fbVm)
        {
            if (fbVm == null || this.IsConnectWith(fbVm))
            {
                return false;
            }

            FunctionBlockVM firstFBVM = null;
            FunctionBlockVM secondFBVM = null;

            // Blocks in the same lane leave both references null, so the method returns false.
            // Connections are drawn only between different lanes, and the lower lane is treated as
            // the first block.
            if (this.FunctionLane < fbVm.FunctionLane)
            {
                firstFBVM = this;
                secondFBVM = fbVm;
            }
            else if (this.FunctionLane > fbVm.FunctionLane)
            {
                firstFBVM = fbVm;
                secondFBVM = this;
            }

            if (firstFBVM != null && secondFBVM != null)
            {
                // Cross 2 lanes.
                if (firstFBVM.FunctionLane < SafetyFunctionLane.LLB && secondFBVM.FunctionLane > SafetyFunctionLane.LLB)
                {
                    var fbCount =
                        this.EditorVM.FBVMList.Count(e => e is LLBFunctionBlockVM);

                    var matchedLLBPins = this.EditorVM.FBVMList
                        .Count(e => e is LLBFunctionBlockVM && e.HasInputPinInverted);

                    // The cross-lane link is refused when there are 16 LLB blocks, or when LLB
                    // blocks plus LLB blocks with an inverted input total 16. For example, 10 LLB
                    // blocks with 6 inverted gives 16, so the link is refused.
                    if (fbCount == 16 || fbCount + matchedLLBPins == 16)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Judge if current fbVM is connected directly or with passthrough with another fbVM.
        /// </summary>
        /// <returns>True connected false not connected.</returns>
        public bool IsConnectWith(FunctionBlockVM fbVM)
        {
            return this.IsConnectWithDirectly(fbVM) || this.IsConnectWithByLLAPassthrough(fbVM);
        }

        public virtual bool IsConnectWithDirectly(FunctionBlockVM fbVM)
        {
            if (fbVM == null)
            {
                return false;
            }

            FunctionBlockVM outputFB = null;
            FunctionBlockVM inputFB = null;

            // The lower lane is taken as the output side. The search matches lines by parent VMID
            // in that direction only, so the check is the same whichever block it is called on.
            if (this.FunctionLane < fbVM.FunctionLane)
            {
                outputFB = this;
                inputFB = fbVM;
            }
            else if (this.FunctionLane > fbVM.FunctionLane)
            {
                outputFB = fbVM;
                inputFB = this;
            }

            if (outputFB != null && inputFB != null)
            {
                var line = this.EditorVM.ConnectLineVMList.Find(
                    e =>
                        e.VMOutput.VMParent.VMID == outputFB.VMID &&
                        e.VMInput.VMParent.VMID == inputFB.VMID);

                if (line != null)
                {
                    return true;
                }
            }
            
            return false;
        }

        public bool IsConnectWithByLLAPassthrough(FunctionBlockVM fbVM)
        {
            if (fbVM == null)
            {
                return false;
            }

            FunctionBlockVM rowAFB = null;
            FunctionBlockVM rowBFB = null;

            // Pass-through connections are checked only between Lane0 and Lane2, with the Lane0
            // block as the output end. Any other pair of lanes returns false.
            if ((FunctionLane == SafetyFunctionLane.SMF) && (fbVM.FunctionLane == SafetyFunctionLane.LLB))
            {
                rowAFB = this;
                rowBFB = fbVM;
            }

            else if ((FunctionLane == SafetyFunctionLane.LLB) && (fbVM.FunctionLane == SafetyFunctionLane.SMF))
            {
                rowAFB = fbVM;
                rowBFB = this;
            }

            // Connected by LLAPassthrough
            if (rowAFB != null && rowBFB != null)
            {
                var passthroughs = EditorVM.FBVMList.FindAll(fb => fb is LLAPassThroughVM);
                foreach (var passthrough in passthroughs)
                {
                    // The chain is Lane0 block to a pass-through, then pass-through to the Lane2
                    // block. Each hop uses the direct lane-order check with the pass-through as
                    // one end.
                    if (rowAFB.IsConnectWithDirectly(passthrough) && passthrough.IsConnectWithDirectly(rowBFB))
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }
        #endregion
        /// <summary>
        /// Rename the function block
        /// </summary>
        public void Rename()
        {
            if (this.RenameEvent != null)
            {
                this.RenameEvent(this);
            }          
        }

        /// <summary>
        /// Check function block name
        /// </summary>
        public void ValidateFbName()
        {
            // Only Lane0 and Lane3 blocks are checked. Blocks in other lanes, and blocks that pass
            // the check, always end up with NoError.
            if (FunctionLane == SafetyFunctionLane.SMF || FunctionLane == SafetyFunctionLane.SOF)
            {
                if (ValidateNameForIEC61131())
                { return; }
            }

            this.SetValidationStatus(IEC61131NameErrors.None);
        }

        /// <summary>
        /// Validate no duplicate name to IEC61131 rule
        /// </summary>
        private bool ValidateNameForIEC61131()
        {
            bool hasError = false;

            List<string> fbNames = new List<string>();

            // The list includes this block's own alias as well.
            foreach (FunctionBlockVM fbVM in this.EditorVM.FBVMList)
            {
                if (fbVM.FunctionLane == SafetyFunctionLane.SMF || fbVM.FunctionLane == SafetyFunctionLane.SOF)
                {
                    fbNames.Add(fbVM.Alias);
                }
            }

            IEC61131NameErrors errorStatus = ValidationUtils.ValidateIEC61131Name(
                this.Alias, (uint)this.FBNameMaxLength, fbNames);
            if (errorStatus != IEC61131NameErrors.None)
            {
                hasError = true;
                this.SetValidationStatus(errorStatus);
            }

            return hasError;
        }

        /// <summary>
        /// Sets the validation status of this FB name and updates UI tooltip accordingly.
        /// </summary>
        /// <param name="errorType">
        /// The error type, 0 for no error.
        /// </param>
        public void SetValidationStatus(IEC61131NameErrors errorType)
        {     
            ToolTipInfo fbNameTooltip = new ToolTipInfo();
            if (errorType == IEC61131NameErrors.None)
            {
                this.NameIsValid = true;
                fbNameTooltip.ToolTipHeader = string.Empty;
                // When the name is valid, the tooltip shows the category with no header.
                fbNameTooltip.ToolTipContent = this.Category;
            }
            else
            {
                this.NameIsValid = false;
                fbNameTooltip = ValidationUtils.GetErrorTooltip(errorType);
            }

            this.FBNameTooltip = fbNameTooltip;
        }

        /// <summary>
        /// Called when an item's IsSelected property has been changed
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            this.OnPropertyChanged("BackgroundColor");
            this.OnPropertyChanged("FontForeground");

            if (this.IsSelected)
            {
                Logger.DebugFormat("The help Id is '{0}'", this.F1String);
                // Selecting the block points context help to its F1 id. Deselecting restores the
                // editor's general keyword.
                GSRContextHelper.SetHelpKeyword(this.F1String);
            }
            else
            {
                GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyLogicEditor);
            }
        }
    }
}
