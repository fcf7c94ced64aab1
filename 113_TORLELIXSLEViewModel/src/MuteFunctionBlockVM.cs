/*
 * An SMF-lane muting block that uses three consecutive instance ids: the mute at InstanceID, a
 * light curtain at InstanceID + 1 and an override at InstanceID + 2. When the mute type switches
 * between two-sensor and four-sensor, UpdateDefinition captures the override's input settings,
 * runs the base definition update, and then writes those settings back to shifted pin indexes
 * through SetInputTerminal. SaveExtraData writes one SMFExtraParams record for each of the three
 * ids. OnlineMonitoring sets IsOverrideHighLevel from live diagnostics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ContextHelper;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;

namespace TORLELIX.SLE.ViewModel
{
    public class MuteFunctionBlockVM : SMFFunctionBlockVM
    {
        protected bool isOverrideHighLevel_;

        /// <summary>
        /// MutingConfigVm is used in this body, so it must already be assigned when the body runs.
        /// An override status in the toolbox data is applied before InputsType is copied.
        /// </summary>
        public MuteFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, instanceID, parent, false)
        {
            if (data.OverrideStatus != null)
            {
                MutingConfigVm.SelectedOverrideOption = (OverrideOptions)data.OverrideStatus;
            }
            // V8.00 Beta Phase 2
            InputsType = data.InputsType;
        }
        public MutingConfigVM MutingConfigVm { get; set; }

        #region methods
        /// <summary>
        /// Update function block that's input config changed in Mute Function Block
        /// </summary>
        /// <param name="mutingFb">WPF Function block structure</param>
        /// <param name="oldMuteType">Mute type before changed</param>
        /// <param name="newMuteType">Mute type after changed</param>
        /// <param name="overrideOption">Override option/style</param>
        /// <param name="overrideVm">Override UI settings</param>
        internal virtual void UpdateDefinition(IFunctionBlock mutingFb, MuteType? oldMuteType, MuteType? newMuteType, OverrideOptions overrideOption, MuteOverrideVM overrideVm)
        {
            Logger.DebugFormat("Old Mute type is '{0}', New Mute type is '{1}', Override option is '{2}'", oldMuteType, newMuteType, overrideOption);

            // When there is no type change to reconcile (override enabled, or either type
            // unknown), only the base definition update runs and no terminals are reassigned.
            if (overrideOption == OverrideOptions.Enabled || oldMuteType == null || newMuteType == null)
            {
                UpdateDefinition(mutingFb);
                return;
            }
            
            bool twoSensorToFourSensor = false;
            bool fourSensorToTowSensor = false;
            // This check runs first, so it applies whenever the new type is FourSensor. The
            // four-to-two branch is reached only when the new type is something else and the old
            // type was FourSensor. Any other change sets neither flag.
            if (newMuteType == MuteType.FourSensor && newMuteType != null)
            {
                twoSensorToFourSensor = true;
            }
            else if (oldMuteType == MuteType.FourSensor && oldMuteType != null)
            {
                fourSensorToTowSensor = true;
            }
            // The list stays empty when overrideVm or its SelectedInputsType is null. In that case
            // ReAssignInputTerminals writes no override pins.
            List<byte?> overrideInputConfigs = new List<byte?>();
            if (twoSensorToFourSensor || fourSensorToTowSensor)
            {
                // Get Override sensors number.
                if (overrideVm != null)
                {
                    if (overrideVm.SelectedInputsType != null)
                    {
                        // This read happens before UpdateDefinition(mutingFb), so the values come
                        // from InputsConfigs as it was before the definition update.
                        overrideInputConfigs = GetOverrideInputSettings((InputsType)overrideVm.SelectedInputsType);
                    }
                }
            }
            UpdateDefinition(mutingFb);
            ReAssignInputTerminals(twoSensorToFourSensor, fourSensorToTowSensor, overrideInputConfigs);
        }

        /// <summary>
        /// Writes the saved override values back after the update. Two-to-four: override values go
        /// to pins 6 and up, and pins 4 and 5 take the last two entries of InputsConfigs, indexed
        /// from InputPinCount. Four-to-two: override values go to pins 4 and up. For example, a
        /// TwoNO backup [a, b] lands on pins 6 and 7 in the first case and on pins 4 and 5 in the
        /// second.
        /// </summary>
        private void ReAssignInputTerminals(bool twoSensorToFourSensor, bool fourSensorToTwoSensor, List<byte?> backupOverrideInputs)
        {
            if (twoSensorToFourSensor)
            {
                byte?[] oldInputsBackup = InputsConfigs;
                for (int i = 0; i < backupOverrideInputs.Count; ++i)
                {
                    SetInputTerminal(6 + i, backupOverrideInputs[i]);
                }
                SetInputTerminal(4, oldInputsBackup[InputPinCount - 2]);
                SetInputTerminal(5, oldInputsBackup[InputPinCount - 1]);
            }
            else if (fourSensorToTwoSensor)
            {
                for (int i = 0; i < backupOverrideInputs.Count; ++i)
                {
                    SetInputTerminal(4 + i, backupOverrideInputs[i]);
                }
            }
        }

        /// <summary>
        /// The override's inputs sit at the end of InputsConfigs. TwoNO copies the last two values
        /// in order, OneNO copies the last one, and any other type returns an empty list. For
        /// example, configs [1, 2, 3, 4] give [3, 4] for TwoNO and [4] for OneNO.
        /// </summary>
        protected List<byte?> GetOverrideInputSettings(InputsType overrideInputType)
        {
            byte?[] oldInputsBackup = InputsConfigs;
            // Restore some input sensors value of Override
            List<byte?> overrideInputConfigs = new List<byte?>();
            switch (overrideInputType)
            {
                case InputsType.TwoNO:
                    overrideInputConfigs.Add(oldInputsBackup[oldInputsBackup.Count() - 2]);
                    overrideInputConfigs.Add(oldInputsBackup[oldInputsBackup.Count() - 1]);
                    break;

                case InputsType.OneNO:
                    overrideInputConfigs.Add(oldInputsBackup[oldInputsBackup.Count() - 1]);
                    break;
                default:
                    break;
            }
            return overrideInputConfigs;
        }

        /// <summary>
        /// Accepts indexes from 0 to InputPinVMs.Count - 1 and throws ArgumentOutOfRangeException
        /// otherwise. The value is stored through SetConfiguredInput, so any override of that hook
        /// decides what happens. A null value is logged as 0.
        /// </summary>
        protected void SetInputTerminal(int index, byte? inputValue)
        {
            if (index < 0 || index >= InputPinVMs.Count)
            {
                string error = string.Format("The specified index '{0}' is out of range {{0, {1}}}", index, InputPinVMs.Count);
                Logger.Debug(error);
                throw new ArgumentOutOfRangeException("index", error);
            }
            InputPinVM inputPinVm = InputPinVMs[index];
            SetConfiguredInput(inputPinVm, inputValue);
            Logger.DebugFormat("Set the input terminal whose index is {0} with the value '{1}'", index, inputValue ?? 0);
        }

        /// <summary>
        /// Writes three records at InstanceID, +1 and +2. The first is the mute, with UniqueId and
        /// the override's PulseTesting byte. The second is the light curtain, with fixed constants.
        /// The third is the one-channel override type id, with the same pulse byte. A null
        /// OverrideVm throws before anything is written. index advances by one, not three.
        /// </summary>
        public override void SaveExtraData(ISafetyConfigExtraData extraData, ref int index)
        {
            MuteOverrideVM overrideVm = MutingConfigVm.OverrideVm;
            if (overrideVm == null)
            {
                throw new GsrException(GetType().Name, "fbVM.MutingConfigVm.OverrideVm return null");
            }

            byte pulseData = overrideVm.PulseTesting;

            SMFExtraParams smfInfo = new SMFExtraParams(UniqueId, pulseData);
            extraData.SetSmfExtraParams(smfInfo, InstanceID);
                
            SMFExtraParams lightCurtainInfo = new SMFExtraParams((byte)ConstDefines.LightCurtainUniqueId, (byte)ConstDefines.SMFParamNotUsedValue);
            extraData.SetSmfExtraParams(lightCurtainInfo, InstanceID + 1);

            SMFExtraParams overrideInfo = new SMFExtraParams((byte)ConstDefines.OneChannelOverrideTypeId, pulseData);
            extraData.SetSmfExtraParams(overrideInfo, InstanceID + 2);

            index = index + 1;
        }
        #endregion

        #region id cluster

        public virtual bool IsOverrideHighLevel
        {
            get { return isOverrideHighLevel_; }
            set { isOverrideHighLevel_ = value; }
        }

        /// <summary>
        /// Together with MuteInstanceId and OverrideInstanceId, this encodes the fixed three-id
        /// layout. For example, InstanceID 6 gives mute 6, light curtain 7 and override 8.
        /// </summary>
        public virtual int LightCurtainInstanceId
        {
            get { return InstanceID + 1; }
        }

        public virtual int MuteInstanceId
        {
            get { return InstanceID; }
        }

        public virtual int OverrideInstanceId
        {
            get { return InstanceID + 2; }
        }

        #endregion
    }
}
