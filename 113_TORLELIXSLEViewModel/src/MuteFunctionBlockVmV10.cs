using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Muting block whose definition is rebuilt from the ME, FR and OvO2 options. It spans three
    /// consecutive instance IDs: light curtain, mute, and the second override output.
    /// </summary>
    public class MuteFunctionBlockVmV10 : MuteFunctionBlockVmV7
    {
        #region -- Properties and constant fields --

        /// <summary>
        /// Input terminal type of the ME and FR auxiliary inputs.
        /// Firmware normally uses 'this.InputPinVMs.InputTerminalType';
        /// the special value lets the diagnostic display the specific line instead of line 99 (s_nowire) after upload.
        /// </summary>
        private const byte MuteEnabledAndFaultResetInputTerminalType = 57;

        /// <summary>
        /// The label of auxiliary input pin for Mute enable. 
        /// </summary>
        private const string MuteEnableLable = "ME";

        /// <summary>
        /// The label of auxiliary input pin for Mute Fault Reset. 
        /// </summary>
        private const string MuteFaultResetLable = "FR";

        /// <summary>
        /// The label of auxiliary output pin for OvO2 of V8 Mute. 
        /// </summary>
        private const string OverrideOutput2Label = "O2";

        /// <summary>
        /// Mute enable's index always is 2.
        /// </summary>
        public const int StandardMuteEnableInputIndex = 2;

        /// <summary>
        /// Mute fault reset's index always is 3.
        /// </summary>
        public const int StandardMuteFaultResetInputIndex = StandardMuteEnableInputIndex + 1;

        /// <summary>
        /// OvO2's index always is 1.
        /// </summary>
        public const int OverrideOutput2Index = 1;

        const int TwoSensorInputsCount = 2;
        const int FourSensorInputsCount = 4;

        /// <summary>
        /// Extra parameters of the light curtain instance.
        /// </summary>
        private const byte LightCurtainExtraType = 11;
        private const byte LightCurtainExtraSubType = 8;

        #endregion

        #region -- Constructor -- 

        public MuteFunctionBlockVmV10(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, instanceID, parent)
        {
        }

        #endregion

        #region -- Readonly properties ---

        /// <summary>
        /// Is ME option on which is new added in V8 firmware.
        /// </summary>
        private bool IsMuteEnableOn
        {
            get
            {
                // A configuration of any other type reports the option as off, so no ME terminal
                // is inserted.
                var mutingConfigV8 = this.MutingConfigVm as MutingConfigVmV10;

                return mutingConfigV8 != null && mutingConfigV8.IsMuteEnableOn;
            }
        }

        /// <summary>
        /// Is FR option on which is new added in V8 firmware.
        /// </summary>
        private bool IsMuteFaultResetOn
        {
            get
            {
                var mutingConfigV8 = this.MutingConfigVm as MutingConfigVmV10;

                return mutingConfigV8 != null && mutingConfigV8.IsMuteFaultResetOn;
            }
        }

        /// <summary>
        /// Is OvO2 option on which is new added in V8 firmware.
        /// </summary>
        public bool IsOvO2On
        {
            get
            {
                var mutingConfigV8 = this.MutingConfigVm as MutingConfigVmV10;

                return mutingConfigV8 != null && mutingConfigV8.IsOvO2On;
            }
        }

        /// <summary>
        /// Mute Fault Input's index in MuteFault's input list (<see cref="FunctionBlockVM.InputPinVMs"/>).
        /// </summary>
        public int MuteFaultResetInputIndex
        {
            get
            {
                // FR sits directly after ME when ME is present, otherwise it takes ME's slot,
                // index 2.
                return this.IsMuteEnableOn ? StandardMuteFaultResetInputIndex : StandardMuteEnableInputIndex;
            }
        }

        /// <summary>
        /// The start index of Sensor Inputs of Standard 2/4.
        /// </summary>
        public int SensorInputStartIndex
        {
            get
            {
                // With ME and FR on, sensors start at 4; with only one of them, at 3; with
                // neither, at 2.
                return this.IsMuteFaultResetOn ? this.MuteFaultResetInputIndex + 1 : this.MuteFaultResetInputIndex;
            }
        }

        /// <summary>
        /// How many sensor inputs that Standard-2/4 required.
        /// </summary>
        public int SensorsInputsCount
        {
            get
            {
                var sensorInputCount = 0;

                // Any mute type other than Standard2, Standard4 or StandardBoth, or no type at
                // all, gives zero sensor inputs.
                switch (MutingConfigVm.SelectedMuteType)
                {
                    case MuteType.FourSensor:
                        sensorInputCount = FourSensorInputsCount;
                        break;
                    case MuteType.TwoSensorTType:

                    case MuteType.TwoSensorLType:
                        sensorInputCount = TwoSensorInputsCount;
                        break;
                }

                return sensorInputCount;
            }
        }

        /// <summary>
        /// Calculate the start index of OvO2 inputs dynamically:
        /// the OvO2 inputs follow the sensor inputs.
        /// </summary>
        public int OverrideInputStartIndex
        {
            get
            {
                // Example: ME and FR on with Standard4 gives 4 + 4 = 8 as the first override
                // input.
                return this.SensorInputStartIndex + this.SensorsInputsCount;
            }
        }

        /// <summary>
        /// How many inputs that OvO2 required.
        /// </summary>
        public int OverrideInputsCount
        {
            get
            {
                var overrideInputsCount = 0;

                // Only OvO2 with a chosen input type has override inputs; every other case counts
                // zero.
                if ((this.MutingConfigVm.SelectedOverrideOption == OverrideOptions.Enabled)
                    && (this.MutingConfigVm.OverrideVm != null)
                    && (this.MutingConfigVm.OverrideVm.SelectedInputsType != null))
                {
                    switch (this.MutingConfigVm.OverrideVm.SelectedInputsType.Value)
                    {
                        case InputsType.TwoNO:
                            overrideInputsCount = 2;
                            break;
                        case InputsType.OneNO:
                            overrideInputsCount = 1;
                            break;
                    }
                }

                return overrideInputsCount;
            }
        }

        /// <summary>
        /// Get the <see cref="IFunctionBlock"/> definition according to <see cref="MutingConfigVM"/> configuration.
        /// </summary>
        public IFunctionBlock FunctionBlockDefine
        {
            get
            {
                // A missing configuration, selected type or override view model gives no
                // definition. With override disabled the input type is null and None is looked up.
                if (this.MutingConfigVm == null
                    || this.MutingConfigVm.SelectedMuteType == null
                    || this.MutingConfigVm.OverrideVm == null)
                {
                    return null;
                }

                return VMBase.FunctionDefs.GetMutingDefinition(this.MutingConfigVm.SelectedMuteType.Value,
                                                                        this.MutingConfigVm.SelectedOverrideOption, 
                                                                        this.MutingConfigVm.OverrideVm.SelectedInputsType.GetValueOrDefault());
            }
        }

        /// <summary>
        /// The light curatin from Instance ID.
        /// </summary>
        public override int LightCurtainInstanceId
        {
            get
            {
                return this.InstanceID;
            }
        }

        /// <summary>
        /// The mute instance ID is the second instance where the light curtain was defined.
        /// </summary>
        public override int MuteInstanceId
        {
            get
            {
                // The mute instance directly follows the light curtain instance, which is this
                // block's own ID.
                return this.InstanceID + 1;
            }
        }

        #endregion

        #region -- Public methods --

        /// <summary>
        /// Create <see cref="InputTerminalVM"/> with <see cref="EditorVM"/> that current function block was belonged and <see cref="InputTerminalDefine"/> that current function block used.
        /// </summary>
        /// <returns>The input pin that connected with Tracking sensor.</returns>
        public override InputTerminalVM CreateInputTerminal()
        {
            return new InputTerminalVmV10(this.EditorVM);
        }

        /// <summary>
        /// Update output property.
        /// </summary>
        /// <param name="outputInformation"></param>
        public override void SetOutputInformation(SMFOutputInformation outputInformation)
        {
            // Output information for other instances is ignored.
            if (this.InstanceID != outputInformation.Instance)
            {
                return;
            }

            // More than one reported output means OvO2 was enabled in the loaded configuration, so
            // the option is switched back on.
            if (outputInformation.OutputCount > 1)
            {
                var mutingConfigVm = this.MutingConfigVm as MutingConfigVmV10;
                if (mutingConfigVm != null)
                {
                    mutingConfigVm.IsOvO2On = true;
                }
            }
        }

        /// <summary>
        /// 1. Coerce the inputs allocation if parameters were changed.
        /// 2. Coerce the output properties if parameters are changed.
        /// 3. Force to redesign drawing if parameters were changed. 
        /// </summary>
        public override void UpdateDefinition(IFunctionBlock fbDefines)
        {
            // Coercion must happen before the base update so that pins are built from the extended
            // terminal list.
            var coercedFbDefines = CoerceDefinition(fbDefines);

            base.UpdateDefinition(coercedFbDefines);

            // Runs after the base update because it works on the output pins that the base update
            // creates.
            this.CoerceOverrideOutputProperty();
        }

        public override void SaveExtraData(ISafetyConfigExtraData extraData, ref int index)
        {
            var overrideVm = this.MutingConfigVm.OverrideVm;

            if (overrideVm == null)
            {
                throw new GsrException(this.GetType().Name, "fbVM.MutingConfigVm.OverrideVm return null");
            }

            // The three extra parameter records go to InstanceID, InstanceID + 1 and InstanceID +
            // 2, matching the three instances this block spans.
            var lightCurtainExtra = new SMFExtraParams(LightCurtainExtraType, LightCurtainExtraSubType);
            extraData.SetSmfExtraParams(lightCurtainExtra, this.InstanceID);

            var pulseTest = overrideVm.PulseTesting;

            var muteExtra = new SMFExtraParams(this.UniqueId, pulseTest);
            extraData.SetSmfExtraParams(muteExtra, this.InstanceID + 1);

            var muteExtra2 = new SMFExtraParams((byte)OverrideOptions.Disabled, pulseTest);
            extraData.SetSmfExtraParams(muteExtra2, this.InstanceID + 2);

            // The index advances once, even though three records were written.
            index++;
        }

        #endregion

        #region -- Coerce function definition for inputs/outputs ---

        /// <summary>
        /// Coerce the inputs according to ME/FR options and output O2.
        /// </summary>
        /// <param name="mutingFb">The definition that this VM was generated.</param>
        /// <returns>Correct definition against current configuration.</returns>
        public IFunctionBlock CoerceDefinition(IFunctionBlock mutingFb)
        {
            // After apply the auxiliary additions, current definition will be read-only.
            // To adapt writing, here we clone a new instance.
            var definition = mutingFb.Clone();

            // Coerce Mute enable options.
            if (this.IsMuteEnableOn)
            {
                // ME is inserted first, so FR's index computed next already accounts for it.
                this.InsertInputTerminalDefinition(definition, StandardMuteEnableInputIndex, MuteEnabledAndFaultResetInputTerminalType, MuteEnableLable);
            }

            // Coerce Mute fault reset options.
            if (this.IsMuteFaultResetOn)
            {
                this.InsertInputTerminalDefinition(definition, this.MuteFaultResetInputIndex, MuteEnabledAndFaultResetInputTerminalType, MuteFaultResetLable);
            }

            // Coerce OvO2 options.
            if (this.IsOvO2On)
            {
                this.InsertOutputTerminalDefinition(definition, OverrideOutput2Index, OverrideOutput2Label);
            }

            return definition;
        }

        /// <summary>
        /// Back up inputs that will be lost after Standard-2 and Standard-4 changing.
        /// </summary>
        /// <param name="sensorsInputs">Essential parameter for sensors inputs (usually empty / 0).</param>
        /// <param name="overrideInputs">Essential parameter for OvO2 inputs (usually empty / 0).</param>
        /// <param name="muteEnableInput">Essential parameter for ME input (usually empty / 0).</param>
        /// <param name="muteFaultResetInput">Essential parameter for FR input (usually empty / 0).</param>
        public void BackupInputs(out List<byte?> sensorsInputs, out List<byte?> overrideInputs, out List<byte?> muteEnableInput, out List<byte?> muteFaultResetInput)
        {
            // Each backup is read with the current option layout. Take it before the configuration
            // changes, or the indices will not match the stored inputs.
            sensorsInputs = this.BackupSensorsInputs();

            overrideInputs = this.BackupOverrideInputs();

            muteEnableInput = this.BackupMuteEnable();

            muteFaultResetInput = this.BackupMuteFaultReset();
        }

        /// <summary>
        /// Your selection will be changed after your new configuration.
        /// So try to restore your configuration as much as possible.
        /// </summary>
        /// <param name="sensorsInputs">. sensor inputs.</param>
        /// <param name="overrideInputs">. override inputs.</param>
        /// <param name="muteEnableInput">ME input.</param>
        /// <param name="muteFaultResetInput">FR input.</param>
        public void RestoreInputs(List<byte?> sensorsInputs, 
                                  List<byte?> overrideInputs,
                                  List<byte?> muteEnableInput,
                                  List<byte?> muteFaultResetInput)
        {
            // Override and sensor inputs are restored before FR and ME. The FR and ME restore
            // first clears the terminal after their slot, so they run last.
            this.RestoreOverrideInputs(overrideInputs);
            this.RestoreSensorsInputs(sensorsInputs);
            this.RestoreMuteFaultResetInput(muteFaultResetInput);
            this.RestoreMuteEnableInput(muteEnableInput);
        }

        /// <summary>
        /// Restore OvO2's input1 and input2.
        /// </summary>
        /// <param name="inputs">OvO2's input1 and input2.</param>
        public void RestoreOverrideInputs(List<byte?> inputs)
        {
            this.RestoreInputs(this.OverrideInputStartIndex, this.OverrideInputsCount, inputs);
        }

        /// <summary>
        /// Restore Sensor1~n inputs.
        /// </summary>
        /// <param name="inputs">Sensor inputs.</param>
        public void RestoreSensorsInputs(List<byte?> inputs)
        {
            this.RestoreInputs(this.SensorInputStartIndex, this.SensorsInputsCount, inputs);

            // A positive value means the new mute type has more sensors than were backed up; these
            // extra terminals are cleared and then optionally auto-assigned.
            var restoreCount = this.SensorsInputsCount - inputs.Count;
            if (restoreCount > 0)
            {
                for (int i = 0; i < restoreCount; i++)
                {
                    var inputVM = this.EditorVM.FindInputTerminal(this.InstanceID, this.SensorInputStartIndex + restoreCount + i + 1);
                    if (inputVM != null)
                    {
                        inputVM.SelectedItem = null;
                    }
                }

                if (this.EditorVM.IsAutoAssignTerminalEnabled)
                {
                    for (var i = 0; i < restoreCount; i++)
                    {
                        var inputVM = this.EditorVM.FindInputTerminal(this.InstanceID, this.SensorInputStartIndex + restoreCount + i + 1);
                        if (inputVM != null)
                        {
                            inputVM.SelectFirstAvailableItem();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Restore the input4(MuteEnable) when there is Mute Fault.
        /// </summary>
        /// <param name="input">Input4 value (or empty).</param>
        public void RestoreMuteEnableInput(List<byte?> input)
        {
            if (this.IsMuteEnableOn)
            {
                // AutoAssign(or coerce) should be prior to restore. (after restore we will assign null to new auto set?).
                var muteEnableInputVM = this.EditorVM.FindInputTerminal(this.InstanceID, StandardMuteFaultResetInputIndex);
                // This clears index 3, the slot after ME, which may hold an auto-assigned value.
                if (muteEnableInputVM != null)
                {
                    muteEnableInputVM.SelectedItem = null;
                }

                // An empty backup means ME was off before; a null entry leaves the terminal
                // unassigned.
                if (input.Count > 0)
                {
                    var firstInput = input.First();
                    if (firstInput != null)
                    {
                        this.RestoreInputs(StandardMuteEnableInputIndex, new List<byte?> { firstInput });
                    }
                }
                else if (muteEnableInputVM != null && this.EditorVM.IsAutoAssignTerminalEnabled)
                {
                    muteEnableInputVM.SelectFirstAvailableItem();
                }
            }
        }

        /// <summary>
        /// Restore the Inpu5(MuteFaultReset) when there is Moute Fault Reset.
        /// </summary>
        /// <param name="input">Input5 value (or empty).</param>
        public void RestoreMuteFaultResetInput(List<byte?> input)
        {
            if (this.IsMuteFaultResetOn)
            {
                // This clears the slot after FR.
                var muteFaultResetInputVM = this.EditorVM.FindInputTerminal(this.InstanceID, this.MuteFaultResetInputIndex + 1);
                if (muteFaultResetInputVM != null)
                {
                    muteFaultResetInputVM.SelectedItem = null;
                }

                if (input.Count > 0)
                {
                    var firstInput = input.First();
                    if (firstInput != null)
                    {
                        this.RestoreInputs(this.MuteFaultResetInputIndex, new List<byte?> { firstInput });
                    }
                }
                else if (muteFaultResetInputVM != null && this.EditorVM.IsAutoAssignTerminalEnabled)
                {
                    muteFaultResetInputVM.SelectFirstAvailableItem();
                }
            }
        }

        // Insert new input terminal definition
        // The items that have been defined with 'AppendInputTerminal' will not be affected.
        //
        //   *----------------------*
        //   |+----+                |
        //   ||    |   MuteFunction |
        //   |+----+                |
        //   |      add @index here |
        //   |+----+                |
        //   ||    |      add @index+1 here
        //   |+----+                |
        //   *----------------------*
        // 
        // @param muteFb:       Standard Mute function definition.
        // @param terminalType: Input connection terminal type.
        // @param terminalLabel:Input terminal label.
        private void InsertInputTerminalDefinition(IFunctionBlock mutingFb, int index, byte terminalType, string terminalLabel)
        {
            // Definition strings are ';'-separated lists, and the label list must stay aligned
            // with the type list at the same index.
            var inputTerminalTypes = SplitDefinitionString(mutingFb.InputTerminalTypes);
            inputTerminalTypes.Insert(index, terminalType.ToString()); 
            mutingFb.InputTerminalTypes = ComposeToString(inputTerminalTypes);

            var inputPinLabels = SplitDefinitionString(mutingFb.InputPinLabels);
            inputPinLabels.Insert(index, terminalLabel);
            mutingFb.InputPinLabels = ComposeToString(inputPinLabels);

            mutingFb.InputCount += 1;
        }

        // Insert new output terminal definition.
        // The items that have been defined with 'AppendOutputTerminal' will not be affected.
        //
        //   *-------------------*
        //   |              +----+
        //   | MuteFunction ||    |-----> output1
        //   |              +----+
        //   | @index  o2   +----+
        //   |              ||    |-----> output2
        //   |              +----+
        //   *-------------------*
        // 
        // @param muteFb        : Standard Mute function definition.
        // @param terminalLabel : Output terminal label.
        private void InsertOutputTerminalDefinition(IFunctionBlock mutingFb, int index, string terminalLabel)
        {
            var outputPinLabels = SplitDefinitionString(mutingFb.OutputPinLabels);
            outputPinLabels.Insert(index, terminalLabel);

            mutingFb.OutputPinLabels = ComposeToString(outputPinLabels);

            mutingFb.OutputCount += 1;
        }

        // Split string defintion to enumerable.
        // 
        // Source: Define parameters like '8;6;28;28'
        private List<string> SplitDefinitionString(string str)
        {
            // Empty entries are dropped, so a trailing or doubled separator does not create a
            // terminal.
            return str.Split(new[] { FunctionBlockVM.VmDescArgsSplitter }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        // Compose String definition.
        // 
        // Source: Define parameters like { 8, 6, 28, 28 } 
        // We need compose result like '8;6;28;28'.
        private string ComposeToString(List<string> lst)
        {
            var sb = new StringBuilder();
            lst.ForEach(i => { sb.Append(i + ";"); });
            var result = sb.ToString();
            // This trims the final ';'. An empty list gives Substring(0, -1), which throws.
            return result.Substring(0, result.Length - 1);
        }

        // Only core function block has the second output pin.
        // Meanwhile, only the standard-4 when override option is defaultblock, 
        // And is OvO2 (FirstTriggerOn, SecondTriggerOn are invalid).
        private void CoerceOverrideOutputProperty()
        {
            // Only the core VM with exactly two output pins is changed. O2 then belongs to
            // instance InstanceID + 2.
            if (this.IsOvO2On && this.OutputPinVMs.Count == 2)
            {
                OutputPinVMs[1].InstanceID = this.InstanceID + 2;
                OutputPinVMs[1].AllowManualConnect = true;
            }
        }

        #endregion

        #region -- Backup / restore inputs ---

        private List<byte?> BackupInputs(int startIndex, int count)
        {
            var lsInput = new List<byte?>();
            // The values are copied so the backup does not change when the inputs are later
            // reassigned. GetRange throws if start + count exceeds the input count.
            lsInput.AddRange(InputsConfigs);

            return lsInput.GetRange(startIndex, count);
        }

        private void RestoreInputs(int startIndex, List<byte?> inputs)
        {
            for (var i = 0; i < inputs.Count; i++)
            {
                this.SetInputTerminal(startIndex + i, inputs[i]);
            }
        }

        private void RestoreInputs(int startIndex, int count, List<byte?> inputs)
        {
            if (inputs.Count > 0)
            {
                // Entries past the backup count are skipped, and a count smaller than the backup
                // drops the surplus.
                for (var i = 0; i < count; i++)
                {
                    if (i < inputs.Count)
                    {
                        this.SetInputTerminal(startIndex + i, inputs[i]);
                    }
                }
            }
        }

        private List<byte?> BackupSensorsInputs()
        {
            var startIndex = this.SensorInputStartIndex;
            var count = 0;

            if (this.MutingConfigVm.SelectedMuteType != null)
            {
                // StandardBoth and Standard2 both back up two sensors.
                count = (this.MutingConfigVm.SelectedMuteType.Value == MuteType.FourSensor) ? FourSensorInputsCount : TwoSensorInputsCount;
            }

            return this.BackupInputs(startIndex, count);
        }

        private List<byte?> BackupOverrideInputs()
        {
            var lsInput = new List<byte?>();
            if ((this.MutingConfigVm.SelectedOverrideOption == OverrideOptions.Enabled)
                    && (this.MutingConfigVm.OverrideVm != null)
                    && (this.MutingConfigVm.OverrideVm.SelectedInputsType != null))
            {
                lsInput = this.GetOverrideInputSettings(this.MutingConfigVm.OverrideVm.SelectedInputsType.Value);
            }

            return lsInput;
        }

        private List<byte?> BackupMuteEnable()
        {
            var lsInput = new List<byte?>();

            if (this.IsMuteEnableOn)
            {
                lsInput.Add(this.InputsConfigs[StandardMuteEnableInputIndex]);
            }

            return lsInput;
        }

        private List<byte?> BackupMuteFaultReset()
        {
            var lsInput = new List<byte?>();

            if (this.IsMuteFaultResetOn)
            {
                lsInput.Add(this.InputsConfigs[this.MuteFaultResetInputIndex]);
            }

            return lsInput;
        }
        #endregion

        #region -- implement high active pin state --

        protected override void OnFunctionHighLevelChanged()
        {
            var outputLine = OutputLines[0];

            var gsrPenColor = this.BorderColor;

            outputLine.LineColor = gsrPenColor;
            outputLine.VMInput.PinBackground = gsrPenColor;
            outputLine.VMOutput.PinBackground = gsrPenColor;
        }

        public override bool IsOverrideHighLevel
        {
            set
            {
                this.isOverrideHighLevel_ = value;
                this.OnOverrideHighLevelChanged(value);
            }
        }

        private void OnOverrideHighLevelChanged(bool isHigh)
        {
            if (!this.IsOvO2On)
            {
                return;    // not core vm, see CoerceOverrideOutputProperty.
            }

            // Index 1 is O2 and exists only while OvO2 is on.
            var outputLines = OutputPinVMs[1].ConnectLines;
            if (outputLines == null)
                return;

            foreach (var line in outputLines)
            {
                line.SetColor(isHigh ? this.BorderColor : "#787878");

                UpdateLLAPassThroughHighLevelState(line .VMInput.VMParent as LLAPassThroughVM, isHigh);
            }
        }

        private void UpdateLLAPassThroughHighLevelState(LLAPassThroughVM passThrough, bool isHighLevel)
        {
            if (passThrough != null)
            {
                passThrough.IsHighLevel = isHighLevel;
            }
        }

        public override void ClearOnlineState()
        {
            base.ClearOnlineState();

            // This goes through the setter so that O2's lines are also repainted.
            this.IsOverrideHighLevel = false;
        }
        #endregion
    }
}
