/*
 * Supplies the mute-specific lookups used during online monitoring: the type IDs used to find a
 * mute block's online image bits, and the message prefixes shown for it. The type list starts with
 * two fixed entries and may gain a third from the override input type. The prefix list always has
 * three entries.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    public class OnlineMonitorManagerV10 : OnlineMonitorManager
    {
        #region Log

        private static GSRLogger logger_;

        /// <summary>
        /// Gets the logger for this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                // The logger is created on first use and named after the declaring type found by
                // reflection.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }
        #endregion

        public OnlineMonitorManagerV10(SafetyEditorVM editorVm)
            : base(editorVm)
        {
        }

        protected override List<byte> GetMuteTypeIDs(MuteFunctionBlockVM fbVm)
        {
            var lsTypeIDs = new List<byte>();

            var functionTypeId = OnlineMonitorManager.GetFunctionTypeId(fbVm);

            // The list always begins with 6, followed by the block's own function type id.
            lsTypeIDs.Add(6);
            lsTypeIDs.Add(functionTypeId);

            // If mute is Standard with override type, ajust typeID list to find related online image bit.
            switch (fbVm.MutingConfigVm.SelectedOverrideOption)
            {
                case OverrideOptions.Enabled:
                    if (fbVm.MutingConfigVm.OverrideVm.SelectedInputsType != null)
                    {
                        // The override is Double Channel PB, typeID is 19.
                        if (fbVm.MutingConfigVm.OverrideVm.SelectedInputsType.Value == InputsType.TwoNO)
                        {
                            lsTypeIDs.Add(19);
                        }
                        // The override is Push Button, typeID is 18.
                        else if (fbVm.MutingConfigVm.OverrideVm.SelectedInputsType.Value == InputsType.OneNO)
                        {
                            lsTypeIDs.Add(18);
                        }
                    }

                    break;
            }

            return lsTypeIDs;
        }

        protected override List<string> GetMuteMessagePrefixs(MuteFunctionBlockVM fbVm)
        {
            // The three prefixes are the light curtain caption with a dash, an empty one, and the
            // override label with a dash.
            return new List<string> { string.Format("{0} - ", SafetyLogicEditorViewRes.LightCurtainCaption),
                                                                string.Empty, 
                                                                string.Format("{0} - ", SafetyLogicEditorViewRes.OverrideLabel) };
        }
    }
}
