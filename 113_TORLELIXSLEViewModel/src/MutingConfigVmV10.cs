/*
 * Builds and restores the SMF parameter sets for a V10 muting function block. It adds optional
 * mute-enable and mute-fault-reset inputs and an exit-ends-override option. In the block's input
 * array, the first two entries are the light curtain inputs, and the mute enable input comes right
 * after them when enabled. The mute fault reset, sensor and override inputs sit at offsets
 * supplied by the parent block. GetConfigurationData splits that array and fills the light
 * curtain, muting and override params, while SetConfigurationData rebuilds the array from params
 * in that same order and then restores the input filters. Options that change the pin layout back
 * up the assigned inputs, rebuild the block definition and put the inputs back.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class MutingConfigVmV10 : MutingConfigVM
    {
        /// <summary>
        /// The number of leading entries in the input array that belong to the light curtain; the
        /// mute enable input is read at this index.
        /// </summary>
        private const int LightCurtainInputsCount = 2;

        private bool isOvO2On_;

        private bool isExitEndsOvOn_;

        private bool isMuteEnableOn_;

        private bool isMuteFaultResetOn_;

        /// <summary>
        ///     Initializes a new instance of the MutingConfig class.
        /// </summary>
        public MutingConfigVmV10(MuteFunctionBlockVM parent)
            : base(parent)
        {
        }

        private MuteFunctionBlockVmV10 MuteFunctionBlockVm
        {
            get { return ParentFunctionBlockVm as MuteFunctionBlockVmV10; }
        }

        /// <summary>
        ///     gets and sets Is ovOn
        /// </summary>
        public bool IsOvO2On
        {
            get { return isOvO2On_; }
            set
            {
                // Unlike the mute options below, this rebuilds the definition without backing up
                // and restoring the assigned inputs.
                if (isOvO2On_ != value)
                {
                    isOvO2On_ = value;
                    MuteFunctionBlockVm.UpdateDefinition(MuteFunctionBlockVm.FunctionBlockDefine);
                    OnPropertyChangedAndTriggerDirty("IsOvO2On");
                }
            }
        }

        /// <summary>
        ///     gets and sets Is exit ends ov PB on
        /// </summary>
        public bool IsExitEndsOvOn
        {
            get { return isExitEndsOvOn_; }
            set
            {
                if (isExitEndsOvOn_ != value)
                {
                    isExitEndsOvOn_ = value;
                    OnPropertyChangedAndTriggerDirty("IsExitEndsOvOn");
                }
            }
        }

        public bool IsMuteEnableOn
        {
            get { return isMuteEnableOn_; }
            set
            {
                // The inputs are backed up before the flag changes because UpdateDefinition reads
                // the new flag and may change the pin layout; RestoreInputs then reapplies the
                // saved terminals. This raises a plain property change without the dirty trigger.
                if (isMuteEnableOn_ != value)
                {
                    List<byte?> lcInputs;
                    List<byte?> msInputs;
                    List<byte?> ovInputs;
                    List<byte?> backupInput;

                    MuteFunctionBlockVm.BackupInputs(out lcInputs, out msInputs, out ovInputs, out backupInput);
                    isMuteEnableOn_ = value;
                    MuteFunctionBlockVm.UpdateDefinition(MuteFunctionBlockVm.FunctionBlockDefine);
                    MuteFunctionBlockVm.RestoreInputs(lcInputs, msInputs, ovInputs, backupInput);
                    OnPropertyChanged("IsMuteEnableOn");
                }
            }
        }

        public bool IsMuteFaultResetOn
        {
            get { return isMuteFaultResetOn_; }
            set
            {
                // Same backup, rebuild and restore sequence as for mute enable, keyed on the fault
                // reset flag.
                if (isMuteFaultResetOn_ != value)
                {
                    List<byte?> lcInputs;
                    List<byte?> msInputs;
                    List<byte?> ovInputs;
                    List<byte?> backupInput;

                    MuteFunctionBlockVm.BackupInputs(out lcInputs, out msInputs, out ovInputs, out backupInput);
                    isMuteFaultResetOn_ = value;
                    MuteFunctionBlockVm.UpdateDefinition(MuteFunctionBlockVm.FunctionBlockDefine);
                    MuteFunctionBlockVm.RestoreInputs(lcInputs, msInputs, ovInputs, backupInput);

                    OnPropertyChanged("IsMuteFaultResetOn");
                }
            }
        }

        public override ListItem<MuteType> SelectedMuteTypeItem
        {
            get { return selectedMuteTypeItem_; }
            set
            {
                if (selectedMuteTypeItem_ != value)
                {
                    List<byte?> lcInputs;
                    List<byte?> msInputs;
                    List<byte?> ovInputs;
                    List<byte?> backupInput;

                    MuteFunctionBlockVm.BackupInputs(out lcInputs, out msInputs, out ovInputs, out backupInput);
                    selectedMuteTypeItem_ = value;
                    // UpdateMuteConfigs runs before the definition is rebuilt, so the new
                    // definition reflects the newly selected mute type.
                    UpdateMuteConfigs();
                    MuteFunctionBlockVm.UpdateDefinition(MuteFunctionBlockVm.FunctionBlockDefine);
                    MuteFunctionBlockVm.RestoreInputs(lcInputs, msInputs, ovInputs, backupInput);
                    OnPropertyChangedAndTriggerDirty("SelectedMuteTypeItem");
                }
            }
        }

        protected override void GetLightCurtainConfigs(byte?[] lightCurtainInputs)
        {
            byte? muteEnableInput = GetMuteEnableInput();
            byte? muteFaultResetInput = GetMuteFaultResetInput();

            LightCurtainParams.Type = (byte)ConstDefines.LightCurtainTypeId;
            LightCurtainParams.SetInputTerminals(lightCurtainInputs);

            // Param2 holds the mute enable terminal: 0 means the option is off, and 255 means it
            // is on with no terminal assigned (null or 0). For example: on with terminal 5 gives
            // 5, on and unassigned gives 255, off gives 0.
            if (this.IsMuteEnableOn)
            {
                LightCurtainParams.Param2 = muteEnableInput.HasValue && muteEnableInput.Value != 0 ? muteEnableInput.Value : (byte)255;
            }
            else
            {
                LightCurtainParams.Param2 = 0;
            }

            // Param1 encodes the mute fault reset terminal the same way as Param2.
            if (this.IsMuteFaultResetOn)
            {
                LightCurtainParams.Param1 = muteFaultResetInput.HasValue && muteFaultResetInput.Value != 0 ? muteFaultResetInput.Value : (byte)255;
            }
            else
            {
                LightCurtainParams.Param1 = 0;
            }

            LightCurtainParams.Param0 = LCDiscrepancyTime;
        }

        protected override void GetOverrideConfigs(byte?[] overrideInputs)
        {
            base.GetOverrideConfigs(overrideInputs);
            // Param2 of the override set is written, as 1 or 0 from IsExitEndsOvOn, only when the
            // override option is enabled.
            if (SelectedOverrideOption == OverrideOptions.Enabled)
            {
                overrideParams_.Param2 = Convert.ToByte(this.IsExitEndsOvOn);
            }
        }

        /// <summary>
        /// Every output is read fresh from the parent's current InputsConfigs. The mute enable and
        /// fault reset outputs are null when their options are off.
        /// </summary>
        protected void SeparateInputConfigs(out byte?[] lcInputs, out byte?[] msInputs, out byte?[] ovInputs,
            out byte? muteEnableInput, out byte? muteFaultResetInput)
        {
            Logger.Debug("Enter SeparateInputConfigs");
            Logger.DebugFormat("The input terminals configurations is -{0}",
                PrintInputConfigs(ParentFunctionBlockVm.InputsConfigs));

            lcInputs = GetLightCurtainInputs();
            msInputs = GetMuteInputs();
            ovInputs = GetOverrideInputs();
            muteEnableInput = GetMuteEnableInput();
            muteFaultResetInput = GetMuteFaultResetInput();
        }

        private byte?[] GetLightCurtainInputs()
        {
            // Take copes with an array shorter than two, returning fewer entries.
            byte?[] lightCurtainInputs =
                ParentFunctionBlockVm.InputsConfigs.Take(LightCurtainInputsCount).ToArray();
            Logger.DebugFormat("After separation, the Light Curtain Inputs are '{0}'",
                PrintInputConfigs(lightCurtainInputs));
            return lightCurtainInputs;
        }

        private byte? GetMuteEnableInput()
        {
            byte? muteEnableInput = null;

            if (this.IsMuteEnableOn)
            {
                muteEnableInput = ParentFunctionBlockVm.InputsConfigs[LightCurtainInputsCount];
                Logger.DebugFormat("After separation, the Mute Enable Input is '{0}'",
                    PrintInputConfigs(new[] { muteEnableInput }));
            }

            return muteEnableInput;
        }

        private byte? GetMuteFaultResetInput()
        {
            byte? muteFaultResetInput = null;
            if (this.IsMuteFaultResetOn)
            {
                muteFaultResetInput = ParentFunctionBlockVm.InputsConfigs[MuteFunctionBlockVm.MuteFaultResetInputIndex];
                Logger.DebugFormat("After separation, the Mute Fault Reset Input is '{0}'",
                    PrintInputConfigs(new[] { muteFaultResetInput }));
            }

            return muteFaultResetInput;
        }

        private byte?[] GetMuteInputs()
        {
            // Copies SensorsInputsCount entries starting at SensorInputStartIndex; Array.Copy
            // throws if that range runs past the end of InputsConfigs.
            var muteInputs = new byte?[MuteFunctionBlockVm.SensorsInputsCount];
            Array.Copy(ParentFunctionBlockVm.InputsConfigs, MuteFunctionBlockVm.SensorInputStartIndex, muteInputs, 0,
                MuteFunctionBlockVm.SensorsInputsCount);
            Logger.DebugFormat("After separation, the Muting Inputs are '{0}'", PrintInputConfigs(muteInputs));

            return muteInputs;
        }

        private byte?[] GetOverrideInputs()
        {
            var overrideInputs = new byte?[MuteFunctionBlockVm.OverrideInputsCount];
            Array.Copy(ParentFunctionBlockVm.InputsConfigs, MuteFunctionBlockVm.OverrideInputStartIndex, overrideInputs,
                0, MuteFunctionBlockVm.OverrideInputsCount);
            Logger.DebugFormat("After separation, the Override Inputs are '{0}'", PrintInputConfigs(overrideInputs));

            return overrideInputs;
        }

        /// <summary>
        /// The params are added in the fixed order light curtain, muting, override, and
        /// SetConfigurationData reads them back by index in that order. The override set is left
        /// out when OverrideParams is null.
        /// </summary>
        public override List<SMFParams> GetConfigurationData()
        {
            var smfParamsList = new List<SMFParams>();

            byte?[] lcInputs;
            byte?[] msInputs;
            byte?[] ovInputs;
            byte? muteEnableInput;
            byte? muteFaultResetInput;

            SeparateInputConfigs(out lcInputs, out msInputs, out ovInputs,
                out muteEnableInput, out muteFaultResetInput);

            GetLightCurtainConfigs(lcInputs);
            GetMutingConfigs(msInputs);
            GetOverrideConfigs(ovInputs);

            smfParamsList.Add(LightCurtainParams);
            smfParamsList.Add(MutingParams);
            if (OverrideParams != null)
            {
                smfParamsList.Add(OverrideParams);
            }

            return smfParamsList;
        }

        public override byte GetInputFilter(TerminalVMBase terminal)
        {
            byte? terminalNum = terminal.TerminalNumber;
            byte filter = 0;

            byte?[] lcInputs;
            byte?[] msInputs;
            byte?[] ovInputs;
            byte? muteEnableInput;
            byte? muteFaultResetInput;

            SeparateInputConfigs(out lcInputs, out msInputs, out ovInputs,
                out muteEnableInput, out muteFaultResetInput);

            // Groups are checked in order (light curtain, muting sensors, override), so the first
            // group containing the terminal decides the filter. A mute enable or fault reset
            // terminal matches none of them and gets 0.
            if (lcInputs.Contains(terminalNum))
            {
                filter = LCInputFilter;
            }
            else if (msInputs.Contains(terminalNum))
            {
                filter = MSInputFilter;
            }
            else if (null != ovInputs && ovInputs.Contains(terminalNum))
            {
                filter = OverrideVm.InputFilter;
            }

            return filter;
        }

        public override void SetConfigurationData(List<SMFParams> smfParamsList, InputsType overrideInputType, byte overridePulseTesting)
        {
            if (null == smfParamsList)
            {
                throw new ArgumentNullException("smfParamsList");
            }

            Logger.DebugFormat("Enter into SetConfigurationData, parameters list count is '{0}', Override Input type is '{1}', override Pulse Testing is '{2}'",
                smfParamsList.Count, overrideInputType, overridePulseTesting);

            var inputsConfigsList = new List<byte?>();

            // The list must hold at least three entries; fewer causes an index exception here.
            SMFParams lcParams = smfParamsList[0];
            SMFParams muteParams = smfParamsList[1];
            SMFParams ovParams = smfParamsList[2];

            // Each restore step appends to inputsConfigsList in turn, so call order reproduces the
            // input array layout.
            RestoreLightCurtainConfigs(lcParams, inputsConfigsList);
            RestoreMutingConfigs(muteParams, inputsConfigsList);
            RestoreOverrideConfigs(ovParams, overrideInputType, overridePulseTesting, inputsConfigsList);

            ParentFunctionBlockVm.InputsConfigs = inputsConfigsList.ToArray();
            // Filters are restored only after InputsConfigs is assigned, because they are derived
            // from it.
            RestoreInputFiltersParameters();
            Logger.Debug("Exit SetConfigurationData");
        }

        protected override void RestoreLightCurtainConfigs(SMFParams lcParams, List<byte?> inputsList)
        {
            Logger.DebugFormat("Enter RestoreLightCurtainConfigs, parameters info: {0}", lcParams.ToString());
            LightCurtainParams = lcParams;
            // Param4 and Param3, in that order, become the two light curtain inputs.
            inputsList.Add(lcParams.Param4);
            inputsList.Add(lcParams.Param3);

            // A non-zero Param2 switches mute enable on, and the stored value 255 becomes an input
            // entry of 0. Setting the flag runs its backup, rebuild and restore sequence; a zero
            // Param2 leaves the flag as it was.
            if (lcParams.Param2 != 0)
            {
                if (lcParams.Param2 != 255)
                {
                    inputsList.Add(lcParams.Param2);
                }
                else
                {
                    inputsList.Add(0);
                }
                IsMuteEnableOn = true;
            }

            // Param1 is decoded into the fault reset input the same way.
            if (lcParams.Param1 != 0)
            {
                if (lcParams.Param1 != 255)
                {
                    inputsList.Add(lcParams.Param1);
                }
                else
                {
                    inputsList.Add(0);
                }
                IsMuteFaultResetOn = true;
            }

            LCDiscrepancyTime = lcParams.Param0;
        }

        protected override void RestoreOverrideConfigs(SMFParams ovParams, InputsType overrideInputType, byte overridePulseTesting, List<byte?> inputsList)
        {
            base.RestoreOverrideConfigs(ovParams, overrideInputType, overridePulseTesting, inputsList);

            // Exit-ends-override is read from Param2 (non-zero gives true) only when the override
            // params have a non-zero type.
            if (ovParams.Type != 0)
            {
                IsExitEndsOvOn = Convert.ToBoolean(ovParams.Param2);
            }
        }

        protected override void RestoreInputFiltersParameters()
        {
            Logger.Debug("Enter RestoreInputFiltersParameters");

            byte?[] lcInputs;
            byte?[] msInputs;
            byte?[] ovInputs;
            byte? muteEnableInput;
            byte? muteFaultResetInput;

            SeparateInputConfigs(out lcInputs, out msInputs, out ovInputs,
                out muteEnableInput, out muteFaultResetInput);

            IIOConfiguration ioConfig = EditorVM.SafetyConfigDataModel.IOConfig;

            // Each group's filter is looked up from its terminals in the editor's I/O
            // configuration.
            MSInputFilter = GetInputFilter(msInputs, ioConfig);
            Logger.DebugFormat("Input filter for Muting is '{0}'", MSInputFilter);

            LCInputFilter = GetInputFilter(lcInputs, ioConfig);
            Logger.DebugFormat("Input filter for Light Curtain is '{0}'", LCInputFilter);

            // The override filter is updated only when override inputs exist; otherwise the
            // previous value stays.
            if (ovInputs != null && ovInputs.Count() > 0)
            {
                OverrideVm.InputFilter = GetInputFilter(ovInputs, ioConfig);
                Logger.DebugFormat("Input filter for Override is '{0}'", OverrideVm.InputFilter);
            }
        }

        protected override void UpdateOverrideUI()
        {
            base.UpdateOverrideUI();

            // Enabling override clears both extra override options. Clearing IsOvO2On also
            // rebuilds the block definition through its setter.
            if (SelectedOverrideOptionItem.EnumItemValue == OverrideOptions.Enabled)
            {
                IsOvO2On = false;
                IsExitEndsOvOn = false;
            }
        }
    }
}
