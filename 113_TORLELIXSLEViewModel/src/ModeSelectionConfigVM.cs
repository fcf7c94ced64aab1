/*
 * Edits a mode-selection block that spans consecutive SMF slots: its own slot plus one slave slot
 * after it for each extra position, each slave handled by a ModeSelectionSlaveVM. Choosing 2 or 3
 * positions marks the slaves available or unavailable and swaps the block's definition for the
 * matching two- or three-position one. Loading infers the position count from whether the last
 * slave slot holds a used record. Saving writes the block first and then every slave to its own
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class ModeSelectionConfigVM : SMFParamsConfigVM
    {
        #region Field
        /// <summary>
        /// 模式選擇會發給外部安控裝置的SMF指標
        /// </summary>
        private const int ModeSelectionMinPositionNumber = 2;
        private const int ModeSelectionMaxPositionNumber = 3;

        private ObservableCollection<int> positions_;
        private int selectedPosition_;
        private List<ModeSelectionSlaveVM> slaves_;
        #endregion Field

        #region Constructor
        public ModeSelectionConfigVM(FunctionBlockVM parent) : base(parent)
        {
            // The slaves must exist before InitPositionData runs, because setting SelectedPosition
            // updates their availability.
            InitSlavesData();
            InitPositionData();
        }

        #endregion Constructor

        private int InstanceId
        {
            get
            {
                var parent = VMParent as FunctionBlockVM;

                if (parent != null)
                {
                    return parent.InstanceID;
                }
                // Without a FunctionBlockVM parent the ID is -1, so the slaves built from it take
                // slots 0 and 1.
                return -1;
            }
        }

        /// <summary>
        /// Gets the position value list.
        /// </summary>
        /// <value>
        /// The positions.
        /// </value>
        public ObservableCollection<int> Positions => positions_ ?? (positions_ = new ObservableCollection<int>());

        /// <summary>
        /// Module selection shall always be safe when in any selection status.
        /// So, To avoid automatically command to activate mechanically position at any point,
        /// it is required to activate first the pin of the second position where it will never require to activate.
        /// </summary>
        public int SelectedPosition
        {
            get { return selectedPosition_; }
            set
            {
                if (selectedPosition_ != value)
                {
                    selectedPosition_ = value;
                    this.UpdateSlaveStates(value);
                    this.UpdateFunctionBlockDefinition(value);
                    OnPropertyChangedAndTriggerDirty("SelectedPosition");
                }
            }
        }

        private List<ModeSelectionSlaveVM> Slaves => slaves_ ?? (slaves_ = new List<ModeSelectionSlaveVM>());

        public ISafetyLogicEditorModel SafetyConfigDataModel
        {
            get
            {
                if (DataMgr != null)
                {
                    return DataMgr.ActiveModel as ISafetyLogicEditorModel;
                }
                return null;
            }
        }

        public override void SaveConfigData(ISafetyLogicEditorModel dataModel)
        {
            base.SaveConfigData(dataModel);

            // Each slave writes to its own slot, so an unavailable slave overwrites its slot with
            // the zeroed record from its GetConfigData.
            Slaves.ForEach(e =>
            {
                e.SaveConfigData(dataModel);
            });
        }

        public override void SetConfigData(SafetyParams safetyParams)
        {
            if (!(safetyParams is SMFParams smfParam))
            {
                return;
            }

            // The incoming record is only type-checked; the position count comes from the slot at
            // InstanceId + 2, which is the second slave's slot. A used record there means 3
            // positions, otherwise 2.
            smfParam = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(InstanceId + ModeSelectionMinPositionNumber);
            if (smfParam != null && smfParam.Type != (Byte)ConstDefines.NotUsedTypeId)
            {
                SelectedPosition = ModeSelectionMaxPositionNumber;
            }
            else
            {
                SelectedPosition = ModeSelectionMinPositionNumber;
            }
            // The position is settled before the block and its slaves load their records.
            base.SetConfigData(safetyParams);

            Slaves.ForEach(e =>
            {
                // Each slave reads the record stored in its own slot.
                smfParam = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(e.InstanceId);
                e.SetConfigData(smfParam);
            });
        }

        private void InitPositionData()
        {
            for (var pos = ModeSelectionMinPositionNumber; pos <= ModeSelectionMaxPositionNumber; pos++)
            {
                Positions.Add(pos);
            }
            SelectedPosition = ModeSelectionMinPositionNumber;
        }

        private void InitSlavesData()
        {
            // Creates max - 1 = 2 slaves at InstanceId + 1 and InstanceId + 2, for example slots 6
            // and 7 for a block in slot 5.
            for (var index = 0; index < (ModeSelectionMaxPositionNumber - 1); index++)
            {
                var functionBlockVm = VMParent as FunctionBlockVM;
                var instanceId = InstanceId + index + 1;
                Slaves.Add(new ModeSelectionSlaveVM(functionBlockVm, instanceId));
            }
        }

        private void UpdateSlaveStates(int positionValue)
        {
            // Slaves with an index below position - 1 are available: 2 positions enable only the
            // first slave and 3 enable both. An unavailable slave saves a record of type 0 with
            // all parameters 0.
            var availableSlaveEnd = positionValue - 1;
            for (var index = 0; index < Slaves.Count; index++)
            {
                if (index < availableSlaveEnd)
                {
                    Slaves[index].IsAvailable = true;
                }
                else
                {
                    Slaves[index].IsAvailable = false;
                }
            }
        }

        private void UpdateFunctionBlockDefinition(int position)
        {
            // Only 2 maps to the two-position definition; any other value uses the three-position
            // one.
            var fbType = position == ModeSelectionMinPositionNumber ? (Byte)ConstDefines.ModeSelectionTwoPositionUniqueId : (Byte)ConstDefines.ModeSelectionThreePositionUniqueId;

            var functionBlockVM = VMParent as FunctionBlockVM;
            if (functionBlockVM != null)
            {
                var safetyFunctionDefinitions = DataMgr.GetSafetyFunctionDefs(GSRActiveDeviceMetaData.FunctionBlockDefinitionFileName);
                // Without loaded definitions the block keeps its current definition.
                if (safetyFunctionDefinitions != null)
                {
                    var functionBlockDefinition = safetyFunctionDefinitions.GetSMFDefinition((byte)fbType);
                    functionBlockVM.UpdateDefinition(functionBlockDefinition);
                }
            }
        }
    }
}
