/*
 * After each SMF refresh, pushes instance states to mode selection blocks, and uses the mute
 * lookups from OnlineMonitorManagerV10. SMF instances 0 to 23 are scanned, and each mode selection
 * block found receives the states of its own instance and the next two.
 */
using System.Diagnostics;
using System.Reflection;

using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class OnlineMonitoringV10 : OnlineMonitoring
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
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }
        #endregion

        public OnlineMonitoringV10(SafetyEditorVM editorVm)
            : base(editorVm)
        {
            // Assigns the manager whose mute type IDs and prefixes are used for this monitoring.
            this.onlineMonitorMgr_ = new OnlineMonitorManagerV10(this.safetyEditorVm_);
        }

        /// <summary>
        /// Refresh function block state.
        /// </summary>
        /// <param name="diagnosticData">Diagnostic data.</param>
        protected override void RefreshSMFState(IDiagnosticData diagnosticData)
        {
            base.RefreshSMFState(diagnosticData);

            this.ReFreshModeSelectionState(diagnosticData);
        }

        private void ReFreshModeSelectionState(IDiagnosticData diagnosticData)
        {
            for (byte i = 0; i < 24; i++)
            {
                bool[] states = new bool[3]{ false, false, false };

                var fbVm = this.safetyEditorVm_.GetFunctionBlockVm(SafetyFunctionLane.SMF, i) as ModeSelectionFunctionBlockVM;
                if (fbVm != null)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // Reads instance i+j, so a block at instance 5 gets the states of
                        // instances 5, 6 and 7.
                        var state = diagnosticData.GetFunctionBlockInstanceState(SafetyFunctionLane.SMF, (byte)(i + j));
                        states[j] = state;
                    }

                    fbVm.UpdateModeSelectionStates(states);

                    // Skips the two instances just read. With the loop increment, the scan resumes
                    // at i+3, so for i = 5 the next instance checked is 8.
                    i += 2;
                }
            }
        }
    }
}
