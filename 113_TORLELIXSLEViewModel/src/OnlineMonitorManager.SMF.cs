using System;
using System.Collections.Generic;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Class for real time update.
    /// </summary>
    public partial class OnlineMonitorManager
    {
        #region Public Methods
        
        /// <summary>
        /// Sets SMF the FB FaultCode to show the Tooltips and set the IsFault property.
        /// Override this method to add specific fault messages.
        /// </summary>
        public virtual void SetMuteFunctionBlockFault(byte instanceId, List<byte> faultCodes)
        {
            var fbVm = this.EditorVM.GetFunctionBlockVm(TORLELIX.SLE.Interfaces.SafetyFunctionLane.SMF, instanceId) as MuteFunctionBlockVM;
            if (fbVm != null)
            {
                // Cleared first, then OR-ed with each part, so the block is faulted if any part's
                // code is nonzero.
                fbVm.IsFault = false;

                var fbTypeIDs = GetMuteTypeIDs(fbVm);
                var prefixList = GetMuteMessagePrefixs(fbVm);

                int retELFaultCode = 0;
                var sfMsgList = new List<SMFFaultMatrix.FaultMessage>();
                // One fault code per type ID. faultCodes must have at least as many entries as
                // fbTypeIDs, and prefixList at least as many, or indexing throws.
                for (int faultCodeIndex = 0; faultCodeIndex < fbTypeIDs.Count; faultCodeIndex++)
                {
                    byte faultCode = faultCodes[faultCodeIndex];
                    fbVm.IsFault |= faultCode != 0;

                    // The running count is passed on so message numbering carries on across parts
                    // instead of restarting.
                    sfMsgList.AddRange(SMFFaultMatrix.GetSMFFaultMessageList(fbTypeIDs[faultCodeIndex], faultCode, prefixList[faultCodeIndex], sfMsgList.Count));
                    // Packs the codes by shifting 8 bits per part, one byte each. Example: codes
                    // 1,0,1 give 0x010001.
                    retELFaultCode <<= 8;
                    retELFaultCode += faultCodes[faultCodeIndex];
                }

                // If there is change on this btFaultCode or tooltip messages, report
                if (fbVm.FaultCode != retELFaultCode)
                {
                    fbVm.FaultCode = retELFaultCode;
                    fbVm.UpdateManualToolTipMessages(sfMsgList);
                }
            }
        }

        /// <summary>
        /// Sets the SOF retrigger fault state to the SOF function block.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="retriggerFault">if set to <c>true</c> the state is hight.</param>
        public void SetSOFRetriggerFault(byte instanceId, bool retriggerFault)
        {
            FunctionBlockVM fbVm = this.EditorVM.GetFunctionBlockVm(TORLELIX.SLE.Interfaces.SafetyFunctionLane.SOF, instanceId);
            if (fbVm != null)
            {
                // The fault flag, code and single message are always set together; the code
                // becomes 1 or 0.
                fbVm.IsFault = retriggerFault;

                var retriggerMessage = new FaultMessage(null)
                {
                    Title = SafetyLogicEditorVMRes.SOFOffDelayFaultBit0TooltipTitle,
                    Detail = SafetyLogicEditorVMRes.SOFOffDelayFaultBit0TooltipMsg
                };

                fbVm.FaultCode = Convert.ToInt32(retriggerFault);
                // The message list is replaced even when there is no fault, so the tooltip text is
                // always there and only IsFault decides if it shows.
                fbVm.ManualToolTipMsgList = new System.Collections.ObjectModel.ObservableCollection<FaultMessage>() { retriggerMessage };
            }
        }

        #endregion

        #region Private & protected Methods

        /// <summary>
        /// Clear all the faults shown in ManualToolTip.
        /// </summary>
        private void ClearManualToolTips()
        {
            EditorVM.EditorView.ClearAllFaults();
        }

        // Get all the Type IDs of a Mute Function Block no matter what its Override option is.
        protected virtual List<byte> GetMuteTypeIDs(MuteFunctionBlockVM fbVm)
        {
            List<byte> retInt = new List<byte>();

            // Order is fixed: root type, light curtain, then the override type in latch mode. It
            // must match the prefix order in GetMuteMessagePrefixs.
            var rootTypeID = GetFunctionTypeId(fbVm);

            retInt.Add(rootTypeID);
            retInt.Add((byte)TORLELIX.SLE.Interfaces.ConstDefines.LightCurtainTypeId);

            var overrideOption = fbVm.MutingConfigVm.SelectedOverrideOption;

            // The third ID is added only for latch override with a known input type, so the list
            // has 2 or 3 entries.
            if (overrideOption == TORLELIX.SLE.Interfaces.OverrideOptions.Enabled)
            {
                var overrideInputType = fbVm.MutingConfigVm.OverrideVm.SelectedInputsType;
                switch (overrideInputType)
                {
                    case TORLELIX.SLE.Interfaces.InputsType.OneNO:
                        retInt.Add((byte)TORLELIX.SLE.Interfaces.ConstDefines.OneChannelOverrideTypeId);
                        break;
                    case TORLELIX.SLE.Interfaces.InputsType.TwoNO:
                        retInt.Add((byte)TORLELIX.SLE.Interfaces.ConstDefines.TwoChannelOverrideTypeId);
                        break;
                    case null:
                    default:
                        break;
                }
            }

            return retInt;
        }

        // Get the IDs of the messages that will be displayed in the FB fault tooltips.
        protected virtual List<string> GetMuteMessagePrefixs(MuteFunctionBlockVM fbVm)
        {
            List<string> prefixList = new List<string>();

            string lcPrefix = SafetyLogicEditorViewRes.LightCurtainCaption + " - ";
            string override_Prefix = SafetyLogicEditorViewRes.OverrideLabel + " - ";

            // The root entry has no prefix; the light curtain and override entries follow in the
            // same order as the type IDs.
            prefixList.Add(string.Empty);
            prefixList.Add(lcPrefix);
            prefixList.Add(override_Prefix);

            return prefixList;
        }

        #endregion
    }
}
