using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORLELIX.SLE.Interfaces;
using System.Collections.ObjectModel;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Configuration View Model for G9MA functional block
    /// </summary>
    public class MutingConfigVM : SMFParamsConfigVM
    {
        #region Private member

        private const int LightCurtainInputsCount = 2;
        private const int TwoSensorInputsCount = 2;
        private const int FourSensorInputsCount = 4;
        private const int DefaultMaxOverrideTime = 1;

        private List<ListItem<MuteType>> mutingTypes_;
        protected ListItem<MuteType> selectedMuteTypeItem_;
        private SensorMutingVM sensorMutingVm_;
        private MutingLTypeConfigVM lTypeConfigVm_;

        private bool muteLTypeConfigVisible_;
        private bool muteTTypeConfigVisible_;

        private ObservableCollection<ListItem<OverrideOptions>> overrideOptions_;
        private ListItem<OverrideOptions> selectedOverrideOptionItem_;
        private byte maxOverrideTime_;

        private MuteOverrideVM overrideVm_;
        private bool overrideConfigVisible_;

        private byte lcDiscrepancyTime_;
        private byte msInputFilter_;
        private byte lcInputFilter_;

        private SMFParams lightCurtainParams_ = new SMFParams();
        private SMFParams mutingParams_ = new SMFParams();
        protected SMFParams overrideParams_ ;

        #endregion Private member

        #region Constructor & Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent FunctionBlockVM Object</param>
        public MutingConfigVM(MuteFunctionBlockVM parent)
            : base(parent)
        {
            if (parent != null)
                parent.MutingConfigVm = this;

            // The override option is set before the mute type because the SelectedMuteTypeItem
            // setter reads SelectedOverrideOption and OverrideVm. Reversing these two lines hits a
            // null SelectedOverrideOptionItem.
            SelectedOverrideOption = OverrideOptions.Disabled;
            SelectedMuteType = MuteType.TwoSensorTType;
            LCDiscrepancyTime = 2;
        }

        #endregion Constructor & Destructor

        #region Methods

        #region Common Setting

        /// <summary>
        /// Gets FunctionBlock VM
        /// </summary>
        protected MuteFunctionBlockVM ParentFunctionBlockVm
        {
            get
            {
                // This throws rather than returning null, so every caller assumes the function
                // block is a MuteFunctionBlockVM.
                MuteFunctionBlockVM parentFbVm = FunctionBlockVm as MuteFunctionBlockVM;
                if (parentFbVm == null)
                {
                    string msg = "The parent FunctionBlockVm is not the type MuteFunctionBlockVM.";
                    Logger.Debug(msg);
                    throw new Exception(msg);
                }
                
                return parentFbVm;
            }
        }

        public bool IsOverrideEnabled
        {
            get { return (SelectedOverrideOption == OverrideOptions.Enabled); }
        }

        #endregion Common Setting

        #region Muting

        /// <summary>
        /// Gets Muting Type List
        /// </summary>
        public List<ListItem<MuteType>> MuteTypeList
        {
            get
            {
                if (mutingTypes_ == null)
                {
                    //initialize mutingTypes_
                    mutingTypes_ = new List<ListItem<MuteType>>();
                    Array muteTypeEnumValues = Enum.GetValues(typeof(MuteType));
                    // The list follows the declared order of the MuteType enum, and it is built
                    // only once.
                    foreach (MuteType mt in muteTypeEnumValues)
                    {
                        ListItem<MuteType> tempListItem = new ListItem<MuteType>(mt);
                        mutingTypes_.Add(tempListItem); 
                    }
                }
                return mutingTypes_;
            }
        }

        /// <summary>
        /// Gets or sets selected Mute Type list item
        /// </summary>
        public virtual ListItem<MuteType> SelectedMuteTypeItem
        {
            get { return selectedMuteTypeItem_; }
            set
            {
                if (selectedMuteTypeItem_ != value)
                {
                    // Get the Key1
                    MuteType? oldMuteType = SelectedMuteType;

                    selectedMuteTypeItem_ = value;

                    // Get the Key2
                    MuteType? newMuteType = SelectedMuteType;

                    // Update UI
                    UpdateMuteConfigs();

                    // Update Definition
                    IFunctionBlock fbDef = FunctionDefs.GetMutingDefinition(SelectedMuteType.Value, SelectedOverrideOption, OverrideVm.SelectedInputsType.GetValueOrDefault());
                    if (fbDef != null)
                        ParentFunctionBlockVm.UpdateDefinition(fbDef, oldMuteType, newMuteType, SelectedOverrideOption, OverrideVm);

                    OnPropertyChangedAndTriggerDirty("SelectedMuteTypeItem");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected Mute Type enum value
        /// </summary>
        public MuteType? SelectedMuteType
        {
            get 
            {
                if (SelectedMuteTypeItem != null)
                    return SelectedMuteTypeItem.EnumItemValue;

                return null;
            }
            set
            {
                foreach (var item in MuteTypeList)
                {
                    if (item.EnumItemValue == value)
                    {
                        SelectedMuteTypeItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates Mute UI based on the selected Mute type
        /// </summary>
        protected void UpdateMuteConfigs()
        {
            switch (selectedMuteTypeItem_.EnumItemValue)
            {
                case MuteType.TwoSensorTType:
                    //Create Sensor Type VM
                    if (SensorMutingVm == null)
                        SensorMutingVm = new TwoSensorTTypeMutingVM(FunctionBlockVm);
                    else
                        SensorMutingVm = new TwoSensorTTypeMutingVM(FunctionBlockVm, SensorMutingVm.MutingTime);

                    TTypeConfigVisible = true;
                    LTypeConfigVisible = false;
                    break;
                case MuteType.TwoSensorLType:
                     //Create Light Type VM
                     LTypeConfigVm = new MutingLTypeConfigVM(FunctionBlockVm);
                     LTypeConfigVisible = true;
                     TTypeConfigVisible = false;
                     break;
                case MuteType.FourSensor:
                     //Create Mat Sensor Type VM
                    if (SensorMutingVm == null)
                        SensorMutingVm = new FourSensorMutingVM(FunctionBlockVm);
                    else
                        SensorMutingVm = new FourSensorMutingVM(FunctionBlockVm, SensorMutingVm.MutingTime);

                     TTypeConfigVisible = true;
                     LTypeConfigVisible = false;
                     break;
            }
        }

        public SensorMutingVM SensorMutingVm
        {
            get { return sensorMutingVm_; }
            private set 
            {
                if (sensorMutingVm_ != value)
                {
                    sensorMutingVm_ = value;
                    OnPropertyChanged("SensorMutingVm");
                }
            }
        }

        public MutingLTypeConfigVM LTypeConfigVm
        {
            get { return lTypeConfigVm_; }
            private set
            {
                if (lTypeConfigVm_ != value)
                {
                    lTypeConfigVm_ = value;
                    OnPropertyChanged("LTypeConfigVm");
                }
            }
        }

        public bool LTypeConfigVisible
        {
            get { return muteLTypeConfigVisible_; }
            set 
            {
                if (muteLTypeConfigVisible_ != value)
                {
                    muteLTypeConfigVisible_ = value;
                    OnPropertyChanged("LTypeConfigVisible");
                }
            }
        }

        public bool TTypeConfigVisible
        {
            get { return muteTTypeConfigVisible_; }
            set
            {
                if (muteTTypeConfigVisible_ != value)
                {
                    muteTTypeConfigVisible_ = value;
                    OnPropertyChanged("TTypeConfigVisible");
                }
            }
        }

        #endregion Muting

        #region Override

        /// <summary>
        /// Gets Override Options List
        /// </summary>
        public ObservableCollection<ListItem<OverrideOptions>> OverrideOptionsList
        {
            get
            {
                if (overrideOptions_ == null)
                {
                    //initialize overrideOptions_
                    overrideOptions_ = new ObservableCollection<ListItem<OverrideOptions>>();
                    Array OverrideOptionsEnumValues = Enum.GetValues(typeof(OverrideOptions));
                    foreach (OverrideOptions oo in OverrideOptionsEnumValues)
                    {
                        ListItem<OverrideOptions> tempListItem = new ListItem<OverrideOptions>(oo);
                        overrideOptions_.Add(tempListItem);
                    }
                }
                return overrideOptions_;
            }
        }

        /// <summary>
        /// Gets or sets selected Override Options List Item
        /// </summary>
        public ListItem<OverrideOptions> SelectedOverrideOptionItem
        {
            get { return selectedOverrideOptionItem_; }
            set
            {
                if (selectedOverrideOptionItem_ != value)
                {
                    selectedOverrideOptionItem_ = value;

                    // Update Override UI
                    UpdateOverrideUI();

                    //The Configuration UI changes to Dirty, after change Override Options.
                    OnPropertyChangedAndTriggerDirty("SelectedOverrideOptionItem");
                }
            }
        }

        /// <summary>
        /// Updates Override UI based on the selected Override option
        /// </summary>
        protected virtual void UpdateOverrideUI()
        {
            switch (SelectedOverrideOptionItem.EnumItemValue)
            {
                case OverrideOptions.Enabled:
                    // Both options reset the maximum override time to 1, so a restore must set it
                    // again after the option is chosen.
                    MaxOverrideTime = DefaultMaxOverrideTime;
                    OverrideVm.SelectedInputsType = InputsType.TwoNO;
                    OverrideVm.SelectedPulseTestingType = PulseTestingType.OneTestSource;

                    //Set the visibility of the override configuration UI as visible.
                    OverrideConfigVisible = true;   
                    break;

                case OverrideOptions.Disabled:
                    MaxOverrideTime = DefaultMaxOverrideTime;

                    //When changes the selected Override Option to Disabled, set the Selected Input Type to null and Pulse Testing Type to "None".
                    //The SelectedInputsType will be null, then the control inputsType enable checkbox is unchecked.
                    OverrideVm.SelectedInputsType = null;

                    //The SelectedPulseTestingType will be "None", then the control Pulse Testing TypeComboBox displays "None".
                    OverrideVm.SelectedPulseTestingType = PulseTestingType.None;

                    //Set the Input filer as minimal value,
                    OverrideVm.InputFilter = OverrideVm.InputFilterMin;

                    //Set the visibility of the override configuration UI as hidden.
                    OverrideConfigVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets Override option
        /// </summary>
        public OverrideOptions SelectedOverrideOption
        {
            get 
            { 
                // This throws NullReferenceException until an option item has been selected. The
                // constructor selects one first for that reason.
                return SelectedOverrideOptionItem.EnumItemValue;
                
            }
            set
            {
                foreach (var item in OverrideOptionsList)
                {
                    if (item.EnumItemValue == value)
                    {
                        SelectedOverrideOptionItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The Maximum Override Time 0 ms
        /// </summary>
        public byte MaxOverrideTimeMin
        {
            get { return 0; }
        }

        /// <summary>
        /// The Maximum Override Time 255 ms
        /// </summary>
        public byte MaxOverrideTimeMax
        {
            get { return 255; }
        }

        /// <summary>
        /// Gets or sets Maximum Override time
        /// </summary>
        public byte MaxOverrideTime
        {
            get { return maxOverrideTime_; }
            set
            {
                if (maxOverrideTime_ != value)
                {
                    maxOverrideTime_ = value;
                    OnPropertyChangedAndTriggerDirty("MaxOverrideTime");
                }
            }
        }

        public MuteOverrideVM OverrideVm
        {
            get 
            {
                if (overrideVm_ == null)
                    overrideVm_ = new MuteOverrideVM(FunctionBlockVm as SMFFunctionBlockVM, this);

                return overrideVm_; 
            }
        }

        public bool OverrideConfigVisible
        {
            get { return overrideConfigVisible_; }
            set
            {
                if (overrideConfigVisible_ != value)
                {
                    overrideConfigVisible_ = value;
                    OnPropertyChanged("OverrideConfigVisible");
                }
            }
        }

        #endregion Override

        #region Light Curtain

        /// <summary>
        /// Gets LC discrepancy time min 0ms
        /// </summary>
        public byte LCDiscrepancyTimeMin
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets LC discrepancy time max 60ms
        /// </summary>
        public byte LCDiscrepancyTimeMax
        {
            get { return 60; }
        }

        /// <summary>
        /// LC discrepancy time
        /// </summary>
        public byte LCDiscrepancyTime
        {
            get { return lcDiscrepancyTime_; }
            set
            {
                if (lcDiscrepancyTime_ != value)
                {
                    lcDiscrepancyTime_ = value;
                    OnPropertyChangedAndTriggerDirty("LCDiscrepancyTime");
                }
            }
        }

        /// <summary>
        /// Gets or sets Mute sensor input filter value
        /// </summary>
        public byte MSInputFilter
        {
            get { return msInputFilter_; }
            set
            {
                if (msInputFilter_ != value)
                {
                    msInputFilter_ = value;
                    OnPropertyChangedAndTriggerDirty("MSInputFilter");
                }
            }
        }

        /// <summary>
        /// Gets or sets Light Curtain input filter value
        /// </summary>
        public byte LCInputFilter
        {
            get { return lcInputFilter_; }
            set
            {
                if (lcInputFilter_ != value)
                {
                    lcInputFilter_ = value;
                    OnPropertyChangedAndTriggerDirty("LCInputFilter");
                }
            }
        }

        /// <summary>
        /// Gets Light Curtain SMFParams
        /// </summary>
        public SMFParams LightCurtainParams
        {
            get { return lightCurtainParams_; }
            protected set { lightCurtainParams_ = value; }
        }

        #endregion Light Curtain

        #region 6parameters

        /// <summary>
        /// Gets SMFParams of Muting
        /// </summary>
        public SMFParams MutingParams { get { return mutingParams_; } }

        /// <summary>
        /// Gets SMFParams of Override
        /// </summary>
        public SMFParams OverrideParams
        {
            get { return overrideParams_; }
            private set { overrideParams_ = value; }
        }

        #endregion 6parameters

        #region SMFParams

        /// <summary>
        /// Get Light Curtain Configs, include SMF Params and Input Configs
        /// </summary>
        /// <param name="lightCurtainInputs">Contain two light curtain inputs configs(MUTE_LC_A_TERM, MUTE_LC_B_TERM))</param>
        protected virtual void GetLightCurtainConfigs(byte?[] lightCurtainInputs)
        {
            LightCurtainParams.Type = (byte)ConstDefines.LightCurtainTypeId;
            LightCurtainParams.SetInputTerminals(lightCurtainInputs);
            LightCurtainParams.Param2 = CalcParam2ForLightCutain();
            LightCurtainParams.Param1 = LCDiscrepancyTime;
            LightCurtainParams.Param0 = 0;
        }

        protected byte CalcParam2ForLightCutain()
        {
            byte param2 = 0;
            // For any mute type other than Light, Param2 stays 0, so the light curtain carries no
            // link to the mute instance.
            if (SelectedMuteType == MuteType.TwoSensorLType)
            {
                // Convert the light curtain mute instance ID to bit 0 - 6 and set the MSB as 1 (D7 (1 = Only for muting function)
                byte muteId = (byte)ParentFunctionBlockVm.InstanceID;
                // Bit 7 marks the light curtain as used only by the muting function, and the
                // instance ID goes in bits 0-6. Example: instance 5 gives 5 | 0x80 = 0x85 = 133.
                // An ID above 127 would spill into bit 7, and the byte cast drops anything above
                // 255.
                param2 = (byte)(muteId | 0x80);

                Logger.InfoFormat("The Mute instance Id is '{0}', and the parameter 2 for Light Curtain should be '{1}'", muteId, param2);
            }

            return param2;
        }

        /// <summary>
        /// Get Muting Condifgs, include SMF Params and Input Configs
        /// </summary>
        /// <param name="mutingInputs">Contain muting inputs configs by mute type(Two Sensor: 2 inputs, Four Sensor 4 inputs, Light Type: 2 inputs)</param>
        protected void GetMutingConfigs(byte?[] mutingInputs)
        {
            switch (SelectedMuteType)
            {
                case MuteType.TwoSensorTType:
                    // For Sensor all three parameters are cleared. For Mat only Param0 is cleared,
                    // and Param1/Param2 keep whatever the shared mutingParams_ instance held
                    // before.
                    mutingParams_.Param2 = 0x00;
                    mutingParams_.Param1 = 0x00;
                    mutingParams_.Param0 = 0x00;
                    break;
                case MuteType.TwoSensorLType:
                    mutingParams_.Param2 = LTypeConfigVm.MutingTime;
                    mutingParams_.Param1 = LTypeConfigVm.S1S2SynchTime;
                    mutingParams_.Param0 = LTypeConfigVm.S2LCSynchTime;
                    break;
                case MuteType.FourSensor:
                    mutingParams_.Param0 = 0x00;
                    break;
            }

            // The type comes from the sub view model's TypeNumber, so it reflects the exact
            // variant restored or chosen there.
            mutingParams_.Type = GetMuteTypeId();
            MutingParams.SetInputTerminals(mutingInputs);
        }

        /// <summary>
        /// Get Override Condifgs, include SMF Params and Input Configs
        /// </summary>
        /// <param name="overrideInputs">Contain override inputs configs by override type</param>
        protected virtual void GetOverrideConfigs(byte?[] overrideInputs)
        {
            switch (SelectedOverrideOption)
            {
                case OverrideOptions.Disabled:
                    // Setting this to null keeps the override block out of GetConfigurationData's
                    // list.
                    overrideParams_ = null;
                    break;
                case OverrideOptions.Enabled:
                    overrideParams_ = new SMFParams();
                    overrideParams_.SetInputTerminals(overrideInputs);
                    switch (OverrideVm.SelectedInputsType)
                    {
                        case InputsType.OneNO:
                            overrideParams_.Type = (byte)ConstDefines.OneChannelOverrideTypeId;
                            // Param3 is zeroed for synchronized override, which has no second
                            // terminal there. For P2P, SetInputTerminals leaves Param3 as set.
                            overrideParams_.Param3 = 0x00;
                            break;
                        case InputsType.TwoNO:
                            overrideParams_.Type = (byte)ConstDefines.TwoChannelOverrideTypeId;
                            break;
                    }

                    overrideParams_.Param2 = OverrideVm.Param2;
                    overrideParams_.Param1 = MaxOverrideTime;
                    // Test sources A and B are packed into Param0.
                    // ConvertSMFParam0ToTestSourcesByKind reverses this on restore.
                    overrideParams_.Param0 = FWMatrixHelper.ConvertTestSourcesToSMFParam0(OverrideVm.TestSourceA, OverrideVm.TestSourceB, 0x00);  

                    break;
            }
        }

        /// <summary>
        /// Get Muting UI related configuration data
        /// </summary>
        /// <returns></returns>
        public virtual List<SMFParams> GetConfigurationData()
        {
            List<SMFParams> smfParams = new List<SMFParams>();

            byte?[] lightCurtainInputs = null;
            byte?[] mutingInputs = null;
            byte?[] overrideInputs = null;

            //Separated input configs to retrieve the specified inputs to itself UI model.
            SeparateInputConfigs(out lightCurtainInputs, out mutingInputs, out overrideInputs);
            
            GetLightCurtainConfigs(lightCurtainInputs);
            GetMutingConfigs(mutingInputs);
            GetOverrideConfigs(overrideInputs);

            // The order muting, light curtain, optional override is the layout
            // SetConfigurationData reads back by index (0, 1, 2) and SaveConfigData maps to
            // InstanceID + i. Do not reorder.
            smfParams.Add(mutingParams_);
            smfParams.Add(LightCurtainParams);

            // When override is disabled only two blocks are returned, so the list holds either 2
            // or 3 entries.
            if (overrideParams_ != null)
                smfParams.Add(overrideParams_);

            return smfParams;
        }
        
        /// <summary>
        /// Restore the saved data to the UI fields.
        /// </summary>
        /// <param name="smfParamsList">The saved SMFParams</param>
        /// <param name="overrideInputType">The Override Input Type from configuration</param>
        /// <param name="overridePulseTesting">The Override Pulse Testing from configuration</param>
        public virtual void SetConfigurationData(List<SMFParams> smfParamsList, InputsType overrideInputType, byte overridePulseTesting)
        {
            if (smfParamsList == null)
                throw new ArgumentNullException("smfParamsList");

            Logger.DebugFormat("Enter into SetConfigurationData, parameters list count is '{0}', Override Input type is '{1}', override Pulse Testing is '{2}'",
                smfParamsList.Count, overrideInputType, overridePulseTesting);

            // Light Curtain and Muting sensor inputConfigs
            List<byte?> inputsList = new List<byte?>();

            // The parameters pattern 0 => muting sensor, 1 => light curtain, 2 => Override
            SMFParams msParams = smfParamsList[0];
            SMFParams lcParams = smfParamsList[1];
            SMFParams ovParams = smfParamsList[2];

            //Restore Light Curtain Configs 
            RestoreLightCurtainConfigs(lcParams, inputsList);

            //Restore Mute Configs
            RestoreMutingConfigs(msParams, inputsList);

            //Restore Override Configs
            RestoreOverrideConfigs(ovParams, overrideInputType, overridePulseTesting, inputsList);

            //Final step.
            // In order to keep the all inputs configs, need to add this array of inputsConfigs to VMParent.
            ParentFunctionBlockVm.InputsConfigs = inputsList.ToArray();

            // Get the input filter configurations for Light Curtain , Mute sensor and Override
            RestoreInputFiltersParameters();

            Logger.Debug("Exit SetConfigurationData");
        }

        #region Restore Configuration

        /// <summary>
        /// Restore Light Curtain Configuration from configuration received from Server
        /// </summary>
        /// <param name="lcParams">Light Curtain Parameters</param>
        /// <param name="inputsList">The returned inputs array</param>
        protected virtual void RestoreLightCurtainConfigs(SMFParams lcParams, List<byte?> inputsList)
        {
            Logger.DebugFormat("Enter RestoreLightCurtainConfigs, parameters info: {0}", lcParams.ToString());

            //Set the original Light Curtain Parameters to LightCurtainParams for support roundtrip
            LightCurtainParams = lcParams;

            // Light Curtain inputs
            inputsList.Add(lcParams.Param4);
            inputsList.Add(lcParams.Param3);

            // Light Curtain Discrepancy time 
            LCDiscrepancyTime = lcParams.Param1;
        }

        /// <summary>
        /// Restore Muting parameters and Muting Inputs Configuration Restore
        /// </summary>
        /// <param name="msParams">Muting SMF Params</param>
        /// <param name="inputsList">The returned inputs array</param>
        protected virtual void RestoreMutingConfigs(SMFParams msParams, List<byte?> inputsList)
        {
            Logger.DebugFormat("Enter RestoreMutingConfigs, parameters info: {0}", msParams.ToString());
            
            // Get MuteType
            byte muteTypeNumber = msParams.Type;
            MuteType muteType = MuteType.TwoSensorTType;

            // Type numbers 0x21-0x2A mean two-sensor muting and 0x31-0x3A mean four-sensor (Mat)
            // muting. Any number that matches no range falls back to Sensor without a warning.
            if ((muteTypeNumber >= 0x21) && (muteTypeNumber <= 0x2A))
            {
                muteType = MuteType.TwoSensorTType;
            }
            else if ((muteTypeNumber >= 0x31) && (muteTypeNumber <= 0x3A))
            {
                muteType = MuteType.FourSensor;
            }
            else if (muteTypeNumber == (byte)ConstDefines.LTypeMutingTypeId)
            {
                muteType = MuteType.TwoSensorLType;
            }
            Logger.DebugFormat("The configured Mute type is '{0}'", muteType);

            //Set the mute type
            SelectedMuteType = muteType;

            switch (SelectedMuteType)
            {
                case MuteType.TwoSensorTType:
                    // The exact saved type number is kept because GetMuteTypeId returns it
                    // unchanged on save, which preserves the variant inside the range.
                    SensorMutingVm.TypeNumber = msParams.Type;
                    inputsList.Add(msParams.Param4);
                    inputsList.Add(msParams.Param3);
                    break;

                case MuteType.FourSensor:
                    SensorMutingVm.TypeNumber = msParams.Type;
                    inputsList.Add(msParams.Param4);
                    inputsList.Add(msParams.Param3);
                    inputsList.Add(msParams.Param2);
                    inputsList.Add(msParams.Param1);
                    break;

                case MuteType.TwoSensorLType:
                    inputsList.Add(msParams.Param4);
                    inputsList.Add(msParams.Param3);
                    LTypeConfigVm.MutingTime = msParams.Param2;
                    LTypeConfigVm.S1S2SynchTime = msParams.Param1;
                    LTypeConfigVm.S2LCSynchTime = msParams.Param0;
                    break;
            }
        }

        /// <summary>
        /// Restore Overide parameters and Override Inputs Configuration.
        /// </summary>
        /// <param name="ovParams">Override SMF Params</param>
        /// <param name="inputsList">The returned inputs array</param>
        protected virtual void RestoreOverrideConfigs(SMFParams ovParams,InputsType overrideInputType,byte overridePulseTesting, List<byte?> inputsList)
        {
            Logger.DebugFormat("Enter RestoreOverrideConfigs, parameters info: {0}", ovParams.ToString());

            // An override block of type Disabled (zero) still takes index 2 but adds no inputs to
            // inputsList.
            if (ovParams.Type == (byte)ConstDefines.NotUsedTypeId)
            {
                Logger.Debug("The Override was disabled.");

                //If the ovParams.Type is zero, the Override was disabled.
                OverrideParams = null;
                // The option is changed after OverrideParams is set. Selecting an option calls
                // UpdateOverrideUI, which resets MaxOverrideTime and the override inputs type, so
                // the saved values below must be applied after it.
                SelectedOverrideOption = OverrideOptions.Disabled;
                return;
            }
            else
            {
                OverrideParams = ovParams;
                SelectedOverrideOption = OverrideOptions.Enabled;
                MaxOverrideTime = ovParams.Param1;

                //Get Override Input type from ParamBlock.
                //The type should be Sync Override or P2P Override.
                OverrideVm.SelectedInputsType = overrideInputType;

                //Restor the Pulse Testing.
                OverrideVm.PulseTesting = overridePulseTesting; 

                byte testSourceA, testSourceB, unused;

                //Restore the Test Source configuration(s) because of the parameter 0.
                FWMatrixHelper.ConvertSMFParam0ToTestSourcesByKind(ovParams.Param0, out testSourceA, out testSourceB, out unused);
                OverrideVm.TestSourceA = testSourceA;
                OverrideVm.TestSourceB = testSourceB;

                Logger.DebugFormat("Restore the Test Source configuration(s), Param0 is '{0}' => Test Source A is '{1}', Test Source B is '{2}'",
                    ovParams.Param0, testSourceA, testSourceB);

                // Override input
                inputsList.Add(ovParams.Param4);

                // For Point To Point Override
                if(OverrideVm.SelectedInputsType == InputsType.TwoNO)
                    inputsList.Add(ovParams.Param3);
            }
        }

        /// <summary>
        /// Restore Input Filters Parameters
        /// </summary>
        protected virtual void RestoreInputFiltersParameters()
        {
            Logger.Debug("Enter RestoreInputFiltersParameters");
            
            byte?[] lightCurtainInputs = null;
            byte?[] mutingInputs = null;
            byte?[] overrideInputs = null;
            SeparateInputConfigs(out lightCurtainInputs, out mutingInputs, out overrideInputs);

            IIOConfiguration ioConfig = EditorVM.SafetyConfigDataModel.IOConfig;

            //Muting inputs
            MSInputFilter = GetInputFilter(mutingInputs, ioConfig);
            Logger.DebugFormat("Input filter for Muting is '{0}'", MSInputFilter);

            //LightCurtain inputs
            LCInputFilter = GetInputFilter(lightCurtainInputs, ioConfig);
            Logger.DebugFormat("Input filter for Light Curtain is '{0}'", LCInputFilter);

            //Override inputs
            if ((overrideInputs != null) && (overrideInputs.Count() > 0))
            {
                OverrideVm.InputFilter = GetInputFilter(overrideInputs, ioConfig);
                Logger.DebugFormat("Input filter for Override is '{0}'", OverrideVm.InputFilter);
            }
        }

        /// <summary>
        /// Get Input filter by Input Config from Server
        /// </summary>
        /// <param name="inputsConfigs">inputs Configuration from Server</param>
        /// <param name="ioConfig">IO configuration</param>
        /// <returns>the input filter value for inputs terminal</returns>
        protected byte GetInputFilter(byte?[] inputsConfigs, IIOConfiguration ioConfig)
        {
            if (inputsConfigs != null)
            {
                foreach (byte? input in inputsConfigs)
                {
                    bool result;
                    IOSource inputType;
                    IOPinType pinType;
                    byte? terminalNo;
                    result = InputTerminalVM.GetTerminalItemAttributes(input, out inputType, out pinType, out terminalNo);    
                    if (result == true)
                    {
                        // The first input that resolves wins, and its filter is returned for the
                        // whole group. This assumes the inputs in a group share one filter.
                        if (inputType == IOSource.Embedded)
                        {                            
                            //loop "T0" to "T79"
                            return ioConfig.GetTerminalParam(terminalNo.Value).Parameter;                             
                        }

                        if (inputType == IOSource.Plugin_1)
                        {
                            //loop "M0_T0_OUT" to "M0_T7_OUT"
                            return (byte)GSRActivePluginConfig.GetDebounceValue(0, terminalNo.Value);
                        }

                        if (inputType == IOSource.Plugin_2)
                        {
                            //loop "M1_T0_OUT" to "M1_T7_OUT"
                            return (byte)GSRActivePluginConfig.GetDebounceValue(1, terminalNo.Value);
                        }
                    }
                }
            }

            // 0 is returned when there are no inputs or when none resolves to a known source.
            return 0;
        }

        #endregion Restore Configuration

        #region Common protected Methods

        /// <summary>
        /// Gets mute type id by selected mute type
        /// </summary>
        /// <returns>Mute type id</returns>
        public byte GetMuteTypeId()
        {
            byte muteType = 0;
            switch (SelectedMuteType)
            {
                case MuteType.TwoSensorTType:
                    muteType = SensorMutingVm.TypeNumber;
                    break;
                case MuteType.FourSensor:
                    muteType = SensorMutingVm.TypeNumber;
                    break;
                case MuteType.TwoSensorLType:
                    muteType = (byte)LTypeConfigVm.TypeNumber;
                    break;
            }

            return muteType;
        }

        protected string PrintInputConfigs(params byte?[] array)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte? s in array)
            {
                if (s.HasValue)
                {
                    sb.AppendFormat(" {0}", s.Value);
                }
                else
                {
                    sb.Append(" Null");
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Separate Input Configs to three sections for Light Curtain, Mute Sensor, and Override. 
        /// For example the following shows the <b>MUTE_LC_A_TERM</b> content :
        /// IsMutingSensor : 17
        /// Param1 : 4294967295
        /// Param2 : 0
        /// Param3 : 0
        /// Param4 : 2 // Light Curtain A terminal 
        /// Param5 : 0
        /// </summary>
        protected void SeparateInputConfigs(out byte?[] lcInputs, out byte?[] msInputs, out byte?[] ovInputs)
        {
            Logger.Debug("Enter SeparateInputConfigs");

            ovInputs = null;
            byte?[] inputsConfigs = ParentFunctionBlockVm.InputsConfigs;

            Logger.DebugFormat("The input terminals configurations is -{0}", PrintInputConfigs(inputsConfigs));

            // Separate input configs
            lcInputs = inputsConfigs.Take(LightCurtainInputsCount).ToArray();
            Logger.DebugFormat("After separation, the Light Curtain Inputs are '{0}'", PrintInputConfigs(lcInputs));

            int msInputsCount = 0;
            // This relies on SelectedMuteType being set. If it is null, msInputsCount stays 0 and
            // every entry after the light curtain is treated as override.
            switch (SelectedMuteType)
            {
                case MuteType.FourSensor:
                    msInputsCount = FourSensorInputsCount;
                    break;
                case MuteType.TwoSensorTType:
                    msInputsCount = TwoSensorInputsCount;
                    break;
                case MuteType.TwoSensorLType:
                    msInputsCount = TwoSensorInputsCount;
                    break;
            }

            msInputs = new byte?[msInputsCount];
            // The muting block starts right after the two light-curtain entries, so for Mat the
            // inputs run 2..5 and for Sensor or Light 2..3. Array.Copy throws if InputsConfigs
            // holds fewer than LightCurtainInputsCount + msInputsCount entries, so the parent's
            // inputs must already match the selected mute type.
            Array.Copy(inputsConfigs, LightCurtainInputsCount, msInputs, 0, msInputsCount);
            Logger.DebugFormat("After separation, the Muting Inputs are '{0}'", PrintInputConfigs(msInputs));

            // Whatever is left after light curtain and muting belongs to override. Example: 7
            // entries with Mat selected gives 7 - 2 - 4 = 1 override input; 8 entries with Sensor
            // gives 8 - 2 - 2 = 4. When nothing is left, ovInputs stays null, so callers must
            // check for null before use.
            int ovInputsCount = inputsConfigs.Count() - LightCurtainInputsCount - msInputsCount;
            if (ovInputsCount > 0)
            {
                ovInputs = inputsConfigs.Skip(LightCurtainInputsCount + msInputsCount).Take(ovInputsCount).ToArray();
                Logger.DebugFormat("After separation, the Override Inputs are '{0}'", PrintInputConfigs(ovInputs));
            }
        }

        /// <summary>
        /// Get Input filter by input terminal.
        /// </summary>
        /// <param name="terminal">input terminal</param>
        /// <returns>input filter value </returns>
        public virtual byte GetInputFilter(TerminalVMBase terminal)
        {
            byte? terminalNo = terminal.TerminalNumber;
            byte inputFilter = 0;

            byte?[] lightCurtainInputs = null;
            byte?[] mutingInputs = null;
            byte?[] overrideInputs = null;
            SeparateInputConfigs(out lightCurtainInputs, out mutingInputs, out overrideInputs);

            // Lookup is by terminal number in the order light curtain, muting, override. A
            // terminal in more than one group gets the first group's filter.
            if (lightCurtainInputs.Contains(terminalNo))
            {
                // Light curtain inputs
                inputFilter = LCInputFilter;
            }
            else if (mutingInputs.Contains(terminalNo))
            {
                // Muting
                inputFilter = MSInputFilter;
            }
            else if ((overrideInputs != null) && (overrideInputs.Contains(terminalNo)))
            {
                // Override
                inputFilter = OverrideVm.InputFilter;
            }

            return inputFilter;
        }

        public override void SaveConfigData(ISafetyLogicEditorModel dataModel)
        {
            MuteFunctionBlockVM mutingVM = VMParent as MuteFunctionBlockVM;
            if (mutingVM != null)
            {
                List<SMFParams> smfParams = GetConfigurationData();
                // Blocks are stored at consecutive IDs from the mute instance: muting at
                // InstanceID, light curtain at +1, override at +2. This order must match the order
                // GetConfigurationData adds them in.
                for (int i = 0; i < smfParams.Count; i++)
                {
                    dataModel.AppConfigPart1.SetSMFParams(smfParams[i], mutingVM.InstanceID + i);
                }
            }
        }

        #endregion Common protected Methods

        #endregion 

        #endregion
    }
}
