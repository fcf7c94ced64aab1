/*
 * Edits a feedback function block whose parameters live in one of two record forms: a four-input
 * form (FeedbackStandardConfig, one SOF instance in Param0) or a three-input form
 * (FeedbackReuseConfig, a 16-bit SOF bit mask in Param0/Param1). Either the chosen input count or
 * a loaded record's type selects the active form. Each switch converts the current SmfParams into
 * the new form and then replaces SmfParams with that form's record. Adding or removing SOF
 * instances goes through the active form and then limits which input counts can be chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    public class FeedbackConfigVmV10 : FeedbackConfigVM
    {
        #region Fields
        /// <summary>
        /// Starts in the three-input form; the constructor re-selects the form from the current
        /// input count right away.
        /// </summary>
        private FeedbackConfigBase feedbackConfigBase_ = new FeedbackReuseConfig();
        #endregion

        #region Constructors
        public FeedbackConfigVmV10(FunctionBlockVM parent)
            : base(parent)
        {
            SmfParams.Param0 = (Byte)byte.MinValue; //Initial state.
            UpdateParamsData(selectedInputNumber_);
        }
        #endregion

        #region Public Properties
        public FeedbackConfigBase FeedbackConfig
        {
            get { return feedbackConfigBase_; }
            set { feedbackConfigBase_ = value; }
        }

        public override int SelectedInputNumber
        {
            get { return selectedInputNumber_; }
            set
            {
                if (selectedInputNumber_ != value)
                {
                    selectedInputNumber_ = value;

                    // The block's input pin count follows the selection before the record form is
                    // switched.
                    FunctionBlockVm.InputPinCount = value;

                    OnPropertyChangedAndTriggerDirty("SelectedInputNumber");
                    // Selecting 4 switches to the standard form and any other value to the reuse
                    // form; going from 3 to 4 turns a reuse bit mask into a single instance
                    // through FeedbackStandardConfig.ConvertParams.
                    UpdateParamsData(value);
                }
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Converts the existing SmfParams into the chosen form and makes that form's record the
        /// new SmfParams; a not-used record makes the conversion return early, and GetConfigData
        /// then only stamps the form's type.
        /// </summary>
        private void UpdateParamsData(int selectedInputNumber)
        {
            if (selectedInputNumber == 4)
            {
                FeedbackConfig = new FeedbackStandardConfig();
            }
            else
            {
                FeedbackConfig = new FeedbackReuseConfig();
            }
            FeedbackConfig.ConvertParams(SmfParams);
            SmfParams = FeedbackConfig.GetConfigData();
        }
        #endregion

        #region Override Methods
        protected override void CollectParameters()
        {
            var inputTerminals = FunctionBlockVm.InputsConfigs.Where(e => e != null).ToList();
            // Pads the non-null input configs with nulls up to the form's MaxInputCount (3 or 4);
            // two configured inputs in the standard form give [a, b, null, null]. A list already
            // at or above the maximum passes through unchanged.
            for (int i = inputTerminals.Count; i < FeedbackConfig.MaxInputCount; i++)
            {
                inputTerminals.Add(null);
            }

            SmfParams.SetInputTerminals(inputTerminals.ToArray());
        }

        public override SafetyParams GetConfigData()
        {
            CollectParameters();
            FeedbackConfig.ConvertParams(SmfParams);
            // The copy is taken before the terminals on SmfParams are cleared below, so the
            // returned record keeps them.
            var returnData = ((SafetyParams)FeedbackConfig.GetConfigData()).Clone();
            SmfParams.ClearInputTerminals(FunctionBlockVm.InputsConfigs.Count());
            return returnData;
        }

        public override void SetConfigData(SafetyParams safetyParams)
        {
            // Any other SafetyParams subtype is ignored.
            if (safetyParams is SMFParams smfParams)
            {
                SmfParams.Type = smfParams.Type;

                SmfParams.Param4 = smfParams.Param4;
                SmfParams.Param3 = smfParams.Param3;
                SmfParams.Param2 = smfParams.Param2;
                SmfParams.Param1 = smfParams.Param1;
                SmfParams.Param0 = smfParams.Param0;

                AssignParameters(smfParams);

                SmfParams.ClearInputTerminals(FunctionBlockVm.InputsConfigs.Count());
            }
        }

        protected void AssignParameters(SMFParams smfParams)
        {
            if (smfParams.Type == (Byte)ConstDefines.FeedbackTypeId)
            {
                FeedbackConfig = new FeedbackStandardConfig();
            }
            else
            {
                FeedbackConfig = new FeedbackReuseConfig();
            }
            FeedbackConfig.ConvertParams(smfParams);
            SmfParams = FeedbackConfig.GetConfigData();
            var inputsConfig = FeedbackConfig.GetInputsConfigs();
            // When the count differs from the current selection, this setter runs UpdateParamsData
            // and can switch form again: a standard-type record with three inputs is first read as
            // standard, then converted to the reuse form.
            SelectedInputNumber = inputsConfig.Count;
            FunctionBlockVm.InputsConfigs = inputsConfig.ToArray();
            SetInputFilterParameter(FunctionBlockVm.InputsConfigs);
        }
        #endregion

        #region FeedbackConfigBase supper method

        /// <summary>
        /// 追加被分配的SOF的實例(依實例連接SOF的DDL Server與之前的不同)
        /// </summary>
        /// <param name="sofInstance"></param>
        public override void AddSofConfigValue(byte sofInstance)
        {
            FeedbackConfig.AddSofConfig(sofInstance);

            SmfParams = FeedbackConfig.GetConfigData();

            // Rebuilt after every change because the active form may now report several SOFs.
            UpdateInputSelectionList();
        }

        /// <summary>
        /// 刪除被分配的SOF的實例(依實例連接SOF的DDL Server與之前的不同)
        /// </summary>
        /// <param name="sofInstance"></param>
        public override void RemoveSofConfigValue(byte sofInstance)
        {
            FeedbackConfig.RemoveSofConfig(sofInstance);

            SmfParams = FeedbackConfig.GetConfigData();

            UpdateInputSelectionList();
        }

        /// <summary>
        /// 是否有連接至指定實例SOF的DDL Server
        /// </summary>
        /// <param name="sofInstance"></param>
        /// <returns></returns>
        public bool ContainSofConfig(byte sofInstance)
        {
            return FeedbackConfig.ContainSofConfig(sofInstance);
        }

        /// <summary>
        /// FW已被分配給其他SOF的instance時, 改變input的max數量。
        /// </summary>
        private void UpdateInputSelectionList()
        {
            // Several assigned SOFs rule out 4 inputs, since the four-input form stores only one
            // SOF instance; a mask with instances 0 and 2 set leaves the choices 1, 2 and 3.
            var maxInput = FeedbackConfig.IsAssignToMultiSofs ? 3 : 4;

            inputsNumbers_ = new List<int>();

            for (int i = 1; i <= maxInput; i++)
            {
                inputsNumbers_.Add(i);
            }

            OnPropertyChanged("InputsNumbers");
        }
        #endregion

        #region Expose to Property Window

        /// <summary>
        /// FW已被分配給其他SOF的instance時, 無法再被設定給其他SOF
        /// </summary>
        public bool CanBeAssigned => FeedbackConfig.CanBeAssigned;
        #endregion Expose to Property Window
    }
}
