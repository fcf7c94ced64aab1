/*
 * Applies one diagnostic snapshot from the device to the safety editor's view models.
 * RefreshSafetyEditorState wraps the ICIPFile in DiagnosticData and runs each method in
 * refreshMethodsList in the order InitRefreshMethodsList added them. Every refresh reads states
 * from the diagnostic data and passes them to the OnlineMonitorManager, which applies them to the
 * editor. Lanes are scanned by instance id up to fixed limits: 16 for LLA, LLB and SOF, and 24 for
 * SMF, where a muting block spans three ids and is read as one unit. ClearSafetyEditorState only
 * disables monitoring in the manager.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;

namespace TORLELIX.SLE.ViewModel
{
    public class OnlineMonitoring
    {
        private delegate void RefreshMethod(IDiagnosticData diagnosticData);
        private List<RefreshMethod> refreshMethodsList = new List<RefreshMethod>();
        /// <summary>
        /// Number of consecutive SMF ids one MuteFunctionBlockVM occupies. The SMF loops read this
        /// many ids for a mute and then step past them.
        /// </summary>
        private static readonly byte MuteInstanceCounts = 3;

        /// <summary>
        /// Exclusive upper bound of the instance ids scanned for LLA, LLB and SOF.
        /// </summary>
        private const byte LaneMaxInstanceCount = 16;
        /// <summary>
        /// Status-terminal ids passed to the manager's SetSOFStatusTerminalState and
        /// SetSMFStatusTerminalState to select which status flag is updated.
        /// </summary>
        private const byte IsSOFRunningStatusTerminalId = 22;
        private const byte IsFaultedStatusTerminalId = 26;
        private const byte IsReadyToStartStatusTerminalId = 27;

        private static GSRLogger logger_;

        protected OnlineMonitorManager onlineMonitorMgr_;
        protected SafetyEditorVM safetyEditorVm_;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                // Created on first use and shared by all instances through the static field.
                // GetCurrentMethod here is the property getter, so DeclaringType is
                // OnlineMonitoring.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #region Constructor

        /// <summary>
        /// OnlineMonitoring class constructor.
        /// </summary>
        /// <param name="editorVm">The editor VM.</param>
        public OnlineMonitoring(SafetyEditorVM editorVm)
        {
            // The manager is built from the same editor VM, and the refresh list is filled last,
            // so every refresh can rely on both fields.
            safetyEditorVm_ = editorVm;
            onlineMonitorMgr_ = new OnlineMonitorManager(safetyEditorVm_);
            InitRefreshMethodsList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes ViewModel according to DiagnosticFile.
        /// </summary>
        /// <param name="diagnosticFile">The diagnostic file.</param>
        public void RefreshSafetyEditorState(ICIPFile diagnosticFile)
        {
            if (diagnosticFile == null)
            {
                const string error = "The diagnostic file should not be null!";
                Logger.Error(error);
                throw new ArgumentNullException("diagnosticFile", error);
            }

            IDiagnosticData diagnosticData = new DiagnosticData(diagnosticFile);

            // Methods run synchronously in list order. An exception in one stops the remaining
            // refreshes for this snapshot.
            refreshMethodsList.ForEach(method => method(diagnosticData));
        }

        /// <summary>
        /// Clears the safety editor state.
        /// </summary>
        public void ClearSafetyEditorState()
        {
            onlineMonitorMgr_.DisableOnlineMonitor();
        }

        /// <summary>
        /// Each added method runs on every snapshot. Order: embedded and safety plug-in terminals,
        /// SMF, LLA, LLB and SOF states, SOF ready-to-start, SMF then SOF faults, cross loops, host
        /// plug-in terminals, and Modbus inputs.
        /// </summary>
        private void InitRefreshMethodsList()
        {
            refreshMethodsList.Add(RefreshEmbeddedTerminalState);
            refreshMethodsList.Add(RefreshSafetyPluginTerminalState);
            refreshMethodsList.Add(RefreshSMFState);
            refreshMethodsList.Add(RefreshLLAState);
            refreshMethodsList.Add(RefreshLLBState);
            refreshMethodsList.Add(RefreshSOFState);
            refreshMethodsList.Add(RefreshSOFReadyToStartState);
            refreshMethodsList.Add(RefreshSMFFault);
            refreshMethodsList.Add(RefreshSOFFault);
            refreshMethodsList.Add(RefreshCrossLoopState);
            refreshMethodsList.Add(RefreshHostPluginTerminalState);
            refreshMethodsList.Add(RefreshModbusInputsState);
        }


        /// <summary>
        /// Only terminals whose selected item has source Modbus are handled. The item's Number is
        /// both the index into the Modbus states and the key passed to the manager.
        /// </summary>
        private void RefreshModbusInputsState(IDiagnosticData diagnosticData)
        {
            foreach (TerminalVMBase terminalVmBase in this.safetyEditorVm_.TerminalVMList)
            {
                TerminalItemVM terminalItemVM = terminalVmBase.SelectedItem;
                if (terminalItemVM != null
                    && terminalItemVM.Source == IOSource.Modbus)
                {
                    // We should use the actual terminal Number stored in diaDataFile.
                    bool terminalState = diagnosticData.GetModbusState(terminalItemVM.Number);
                    onlineMonitorMgr_.SetModbusInputState(terminalItemVM.Number, terminalState);
                }
            }
        }

        /// <summary>
        /// Host plug-in terminals are those with source Plugin_1. They are read under the Host slot
        /// index, using the item's Type and Number.
        /// </summary>
        private void RefreshHostPluginTerminalState(IDiagnosticData diagnosticData)
        {
            // For Host Plugin Input Terminals
            foreach (TerminalVMBase terminalVmBase in safetyEditorVm_.TerminalVMList)
            {
                TerminalItemVM terminalItemVM = terminalVmBase.SelectedItem;
                if (terminalItemVM != null && terminalItemVM.Source == IOSource.Plugin_1)
                {
                    bool terminalState = diagnosticData.GetPluginTerminalState((int)TORLELIX.ModuleExtensionInterface.PluginSlotIndex.Host,
                        terminalItemVM.Type, terminalItemVM.Number);

                    onlineMonitorMgr_.SetPlugInTerminalsState(IOSource.Plugin_1, terminalItemVM.Type,
                        terminalItemVM.Number, terminalState);
                }
            }
        }

        /// <summary>
        /// Unlike the other terminal refreshes, which walk TerminalVMList, this one reads every
        /// terminal the IO VM returns for Multi_Functional, keyed by its Number.
        /// </summary>
        private void RefreshCrossLoopState(IDiagnosticData diagnosticData)
        {
            // Get full test pattern sources status
            IList<TerminalItemVM> fullTestPatternSources =
                safetyEditorVm_.IOVm.GetTerminalsByType(IOPinType.Multi_Functional);
            foreach (TerminalItemVM terminalItemVm in fullTestPatternSources)
            {
                bool terminalState = diagnosticData.GetCrossTerminalState(terminalItemVm.Number);
                onlineMonitorMgr_.SetTestSourceCrossLoopState(terminalItemVm.Number, terminalState);
            }
        }

        /// <summary>
        /// Covers SOF ids 0 to 15. Each retrigger fault goes to the block and also to the faulted
        /// flag on the SOF status terminal.
        /// </summary>
        private void RefreshSOFFault(IDiagnosticData diagnosticData)
        {
            // Set retrigger faults on UI
            for (byte i = 0; i < 16; i++)
            {
                bool isFaulted = diagnosticData.GetSOFRetriggerFault(i);
                onlineMonitorMgr_.SetSOFRetriggerFault(i, isFaulted);
                // Set retrigger fault flags on SOF status output terminals
                onlineMonitorMgr_.SetSOFStatusTerminalState(IsFaultedStatusTerminalId, i, isFaulted);
            }
        }

        /// <summary>
        /// Refreshes the SMF fault.
        /// </summary>
        /// <param name="diagnosticData">The diagnostic data.</param>
        private void RefreshSMFFault(IDiagnosticData diagnosticData)
        {
            // Scans SMF ids 0 to 23. A muting block collects the fault codes of its three ids into
            // one list, and the loop then skips the other two. For example, at id 3 it reads 3, 4
            // and 5, and the extra +2 plus the loop's ++ continues at 6. Every other id reports a
            // single code and is flagged faulted when that code differs from SMFParamNotUsedValue.
            for (byte instanceId = 0; instanceId < 24; instanceId++)
            {
                MuteFunctionBlockVM muteFunctionBlockVm = this.safetyEditorVm_.GetFunctionBlockVm(SafetyFunctionLane.SMF, instanceId) as MuteFunctionBlockVM;
                if (muteFunctionBlockVm != null)
                {
                    List<byte> muteFaults = new List<byte>();
                    for (byte i = 0; i < MuteInstanceCounts; i++)
                    {
                        muteFaults.Add(diagnosticData.GetSMFFaultCode((byte)(instanceId + i)));
                    }
                    this.onlineMonitorMgr_.SetMuteFunctionBlockFault(instanceId, muteFaults);
                    // For a mute, the faulted flag comes from the block's IsFault, not from
                    // comparing the codes.
                    this.onlineMonitorMgr_.SetSMFStatusTerminalState(IsFaultedStatusTerminalId, instanceId, muteFunctionBlockVm.IsFault);
                    instanceId += (byte)(MuteInstanceCounts - 1);
                }
                else
                {
                    byte fault = diagnosticData.GetSMFFaultCode(instanceId);
                    this.onlineMonitorMgr_.SetSMFFunctionBlockFault(instanceId, fault);
                    this.onlineMonitorMgr_.SetSMFStatusTerminalState(IsFaultedStatusTerminalId, instanceId, !fault.Equals(ConstDefines.SMFParamNotUsedValue));
                }
            }  
        }

        /// <summary>
        /// Refreshes the SOF ready to start.
        /// </summary>
        /// <param name="diagnosticData">The diagnostic data.</param>
        private void RefreshSOFReadyToStartState(IDiagnosticData diagnosticData)
        {
            // Unlike the lane scans, ready-to-start is read only for SOFFunctionBlockVM blocks
            // that exist in FBVMList, each by its own InstanceID. The same state goes to the block
            // and to the ready-to-start status terminal.
            List<FunctionBlockVM> lstSofBlocks = this.safetyEditorVm_.FBVMList.FindAll(fb => fb is SOFFunctionBlockVM);
            // Find all Output Loop blocks and update their instance status.
            foreach (FunctionBlockVM functionBlockVm in lstSofBlocks)
            {
                bool contactInstanceState = diagnosticData.GetSOFReadyToStartState((byte)functionBlockVm.InstanceID);
                // Set Ready To Start flag on function block
                this.onlineMonitorMgr_.SetReadyToStart((byte)functionBlockVm.InstanceID, contactInstanceState);
                // Set Ready To Start flag on SOF status output terminals
                this.onlineMonitorMgr_.SetSOFStatusTerminalState(IsReadyToStartStatusTerminalId, (byte)functionBlockVm.InstanceID, contactInstanceState);
            }
        }

        private void RefreshSOFState(IDiagnosticData diagnosticData)
        {
            RefreshFunctionBlockState(diagnosticData, SafetyFunctionLane.SOF, LaneMaxInstanceCount);
        }

        private void RefreshLLBState(IDiagnosticData diagnosticData)
        {
            RefreshFunctionBlockState(diagnosticData, SafetyFunctionLane.LLB, LaneMaxInstanceCount);
        }

        private void RefreshLLAState(IDiagnosticData diagnosticData)
        {
            RefreshFunctionBlockState(diagnosticData, SafetyFunctionLane.LLA, LaneMaxInstanceCount);
        }

        /// <summary>
        /// Refreshes the SMF state.
        /// </summary>
        /// <param name="diagnosticData">The diagnostic data.</param>
        protected virtual void RefreshSMFState(IDiagnosticData diagnosticData)
        {
            // Walks SMF ids 0 to 23 as RefreshSMFFault does, with one extra case: for a mode
            // selection block no state is read, and the +2 plus the loop's ++ moves past three
            // ids.
            for (byte agentInstanceID = 0; agentInstanceID < 24; agentInstanceID++)
            {
                if (safetyEditorVm_ != null)
                {
                    if (safetyEditorVm_.IsModeSelectionFunctionBlock(agentInstanceID))
                    {
                        agentInstanceID += 2;
                        continue;
                    }
                }

                bool contactInstanceState = false;

                MuteFunctionBlockVM muteFunctionBlockVm = this.safetyEditorVm_.GetFunctionBlockVm(SafetyFunctionLane.SMF, agentInstanceID) as MuteFunctionBlockVM;
                if (muteFunctionBlockVm != null)
                {
                    // For mute function blocks, we should update the output based on its instance 0,1,or 2
                    bool overrideInstanceState = false;
                    // A mute's displayed state is the OR of its three instance states. The last
                    // one (id + 2) is also stored as IsOverrideHighLevel. For example, states
                    // false, false, true give a state of true and a high override.
                    for (byte i = 0; i < MuteInstanceCounts; i++)
                    {
                        bool instanceState = diagnosticData.GetFunctionBlockInstanceState(SafetyFunctionLane.SMF, (byte)(agentInstanceID + i));

                        // Get override instance state. the third one.
                        if (i == MuteInstanceCounts - 1)
                        {
                            overrideInstanceState = instanceState;
                        }
                        contactInstanceState |= instanceState;
                    }

                    this.onlineMonitorMgr_.SetFunctionBlockState(SafetyFunctionLane.SMF, agentInstanceID, contactInstanceState);
                    muteFunctionBlockVm.IsOverrideHighLevel = overrideInstanceState;
                    agentInstanceID += (byte)(MuteInstanceCounts - 1);
                }
                else
                {
                    contactInstanceState = diagnosticData.GetFunctionBlockInstanceState(SafetyFunctionLane.SMF, agentInstanceID);
                    this.onlineMonitorMgr_.SetFunctionBlockState(SafetyFunctionLane.SMF, agentInstanceID, contactInstanceState);
                }
            }
        }

        /// <summary>
        /// Reads every id from 0 to maxInstanceCount - 1, whether or not a block exists there. For
        /// the SOF lane, the same state also drives the running flag on the SOF status terminal.
        /// </summary>
        private void RefreshFunctionBlockState(IDiagnosticData diagnosticData, SafetyFunctionLane lane, byte maxInstanceCount)
        {
            for (byte instanceId = 0; instanceId < maxInstanceCount; instanceId++)
            {
                bool contactInstanceState = diagnosticData.GetFunctionBlockInstanceState(lane, instanceId);
                this.onlineMonitorMgr_.SetFunctionBlockState(lane, instanceId, contactInstanceState);
                if (lane == SafetyFunctionLane.SOF)
                {
                    this.onlineMonitorMgr_.SetSOFStatusTerminalState(IsSOFRunningStatusTerminalId, instanceId, contactInstanceState);
                }
            }
        }

        /// <summary>
        /// Safety plug-in terminals are those with source Plugin_2. They are read under the Safety
        /// slot index, using the item's Type and Number.
        /// </summary>
        private void RefreshSafetyPluginTerminalState(IDiagnosticData diagnosticData)
        {
            // For Safety Plugin Input Terminals
            foreach (TerminalVMBase terminalVmBase in safetyEditorVm_.TerminalVMList)
            {
                TerminalItemVM terminalItemVM = terminalVmBase.SelectedItem;
                if (terminalItemVM != null && terminalItemVM.Source == IOSource.Plugin_2)
                {
                    bool terminalState = diagnosticData.GetPluginTerminalState((int)TORLELIX.ModuleExtensionInterface.PluginSlotIndex.Safety,
                        terminalItemVM.Type, terminalItemVM.Number);

                    onlineMonitorMgr_.SetPlugInTerminalsState(IOSource.Plugin_2, terminalItemVM.Type,
                        terminalItemVM.Number, terminalState);
                }
            }
        }

        /// <summary>
        /// Terminals are selected by the item's class rather than by Source: any selected item that
        /// is an EmbeddedTerminalItemVM, read by its Number.
        /// </summary>
        private void RefreshEmbeddedTerminalState(IDiagnosticData diagnosticData)
        {
            // For Embedded Input Terminals
            foreach (TerminalVMBase terminalVmBase in safetyEditorVm_.TerminalVMList)
            {
                EmbeddedTerminalItemVM terminalItemVM = terminalVmBase.SelectedItem as EmbeddedTerminalItemVM;
                if (terminalItemVM != null)
                {
                    bool terminalState = diagnosticData.GetEmbeddedTerminalState(terminalItemVM.Number);
                    onlineMonitorMgr_.SetEmbeddedTerminalState(terminalItemVM.Number, terminalState);
                }
            }
        }

        #endregion
    }
}
