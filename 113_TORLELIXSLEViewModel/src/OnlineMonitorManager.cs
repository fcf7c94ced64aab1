using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Class for real time update.
    /// </summary>
    public partial class OnlineMonitorManager
    {
        private static GSRLogger logger_;

        /// <summary>
        /// Gets the Logger for OnlineMonitoring module.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // Created lazily on first use and shared by every instance; the null check is
                    // not locked, so concurrent first calls may each create a logger.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Gets the editor view model.
        /// </summary>
        /// <value>The editor view model.</value>
        public SafetyEditorVM EditorVM { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineMonitorManager" /> class.
        /// </summary>
        /// <param name="editorVM">The editor view model.</param>
        public OnlineMonitorManager(SafetyEditorVM editorVM)
        {
            this.EditorVM = editorVM;
        }

        /// <summary>
        /// Sets the state of the Modbus TCP input terminals.
        /// </summary>
        /// <param name="addressNumber">The address number.</param>
        /// <param name="isHigh">if set to <c>true</c> the state is high.</param>
        public void SetModbusInputState(byte addressNumber, bool isHigh)
        {
            // Every terminal bound to this Modbus address follows the state; if none matches,
            // nothing changes.
            var terminalsList = EditorVM.TerminalVMList.FindAll(e => e.SelectedItem != null && e.SelectedItem.Source == IOSource.Modbus && e.SelectedItem.Number == addressNumber);
            foreach (TerminalVMBase terminal in terminalsList)
            {
                terminal.IsHighLevel = isHigh;
            }
        }



        /// <summary>
        /// Sets the state of the embedded terminal.
        /// </summary>
        /// <param name="terminalNumberOnUI">The terminal number on UI.</param>
        /// <param name="isHigh">if set to <c>true</c> the state is high.</param>
        public void SetEmbeddedTerminalState(byte terminalNumberOnUI, bool isHigh)
        {
            // Matches on the number shown on the UI, not on an internal index.
            List<TerminalVMBase> terminalList = this.EditorVM.TerminalVMList.FindAll(e => e.SelectedItem is EmbeddedTerminalItemVM && (e.SelectedItem.Number == terminalNumberOnUI));
            foreach (TerminalVMBase termialVM in terminalList)
            {
                termialVM.IsHighLevel = isHigh;
            }
        }

        /// <summary>
        /// Sets the SOF status terminal state.
        /// </summary>
        /// <param name="fBType">The function block type.</param>
        /// <param name="sofInstanceId">The sof instance id.</param>
        /// <param name="isHigh">if set to <c>true</c> the state is high.</param>
        public void SetSOFStatusTerminalState(byte fBType, byte sofInstanceId, bool isHigh)
        {
            List<TerminalVMBase> terminalList = this.EditorVM.TerminalVMList.FindAll(e => e.SelectedItem is SOFStatusTerminalItemVM && (e.SelectedItem.Number == sofInstanceId));
            foreach (TerminalVMBase termialVM in terminalList)
            {
                // Status items are numbered per instance, so the block type is also compared to
                // tell apart terminals with the same number. A terminal with no connected block is
                // skipped.
                if (termialVM.ConnectedFBVM != null && fBType == termialVM.ConnectedFBVM.Type)
                {
                    termialVM.IsHighLevel = isHigh;
                }
            }
        }
        
        /// <summary>
        /// Sets the SMF status terminal state.
        /// </summary>
        /// <param name="fBType">The function block type.</param>
        /// <param name="smfInstanceId">The smf instance id.</param>
        /// <param name="isHigh">if set to <c>true</c> the state is high.</param>
        public void SetSMFStatusTerminalState(byte fBType, byte smfInstanceId, bool isHigh)
        {
            List<TerminalVMBase> terminalList = this.EditorVM.TerminalVMList.FindAll(e => e.SelectedItem is SMFStatusTerminalItemVM && (e.SelectedItem.Number == smfInstanceId));
            foreach (TerminalVMBase termialVM in terminalList)
            {
                if (termialVM.ConnectedFBVM != null && fBType == termialVM.ConnectedFBVM.Type)
                {
                    termialVM.IsHighLevel = isHigh;
                }
            }
        }

        public void SetPlugInTerminalsState(IOSource source, IOPinType pinType, byte terminalNumberOnUI, bool isHigh)
        {
            // Source, pin type and number must all match, because plug-ins can reuse the same
            // terminal number.
            var pluginTerminals = this.EditorVM.TerminalVMList.FindAll(e => e.SelectedItem is PluginTerminalItemVM && e.SelectedItem.Source == source && e.SelectedItem.Type == pinType && e.SelectedItem.Number == terminalNumberOnUI);
            foreach (var termialVM in pluginTerminals)
            {
                termialVM.IsHighLevel = isHigh;
            }
        }

        /// <summary>
        /// Sets the state of the function block.
        /// </summary>
        /// <param name="lane">The lane.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="isHigh">if set to <c>true</c> the state is high.</param>
        public void SetFunctionBlockState(SafetyFunctionLane lane, byte instanceId, bool isHigh)
        {
            FunctionBlockVM fbVm = EditorVM.GetFunctionBlockVm(lane, instanceId);
            if (fbVm != null)
            {
                fbVm.IsHighLevel = isHigh;
            }
        }

        /// <summary>
        /// Sets the ready to start of the SOF function block.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="isReadyToStart">if set to <c>true</c> the state is high.</param>
        public void SetReadyToStart(byte instanceId, bool isReadyToStart)
        {
            SOFFunctionBlockVM fbVm = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.SOF, instanceId) as SOFFunctionBlockVM;
            if (fbVm != null)
            {
                fbVm.IsReadyToStart = isReadyToStart;
            }
        }

        /// <summary>
        /// Sets the SMF function block fault.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="faultCode">The fault code meaning each bit means a fault.</param>
        public void SetSMFFunctionBlockFault(byte instanceId, byte faultCode)
        {
            FunctionBlockVM fbVm = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.SMF, instanceId);
            if (fbVm != null)
            {
                // Any nonzero bit counts as a fault; the messages are built from each set bit.
                fbVm.IsFault = faultCode != 0;

                // Calculate the tooltip messages
                var faultMessageList = new List<SMFFaultMatrix.FaultMessage>();
                if (fbVm.IsFault)
                {
                    var fbTypeId = GetFunctionTypeId(fbVm);
                    // Muting blocks are looked up by their mute type ID, not their block type, so
                    // the matrix gets the right table.
                    faultMessageList = SMFFaultMatrix.GetSMFFaultMessageList(fbTypeId, faultCode, string.Empty, 0);
                }

                // If there is change on this btFaultCode or tooltip messages, report
                if (fbVm.FaultCode != faultCode)
                {
                    fbVm.FaultCode = faultCode;
                    fbVm.UpdateManualToolTipMessages(faultMessageList);
                }
            }
        }

        /// <summary>
        /// Sets the test source B/C cross loop state of the SMF function block.
        /// </summary>
        /// <param name="terminalNumber">The terminal number.</param>
        /// <param name="crossState">The cross state.</param>
        public void SetTestSourceCrossLoopState(byte terminalNumber, bool crossState)
        {
            var smfBlocks = this.EditorVM.FBVMList.Where(e => e is SMFFunctionBlockVM);
            foreach (var fb in smfBlocks)
            {
                // Blocks without a test source configuration, such as muting blocks with override
                // off, are skipped.
                var testSourceVm = this.GetTestSourceConfigVmForSMFBlock(fb as SMFFunctionBlockVM);
                if (testSourceVm != null)
                {
                    this.SetCrossLoopStates(testSourceVm, terminalNumber, crossState);
                }
            }
        }

        /// <summary>
        /// Disables the online monitor.
        /// </summary>
        public void DisableOnlineMonitor()
        {
            // Block, terminal and tooltip state are all reset so no stale live values stay on
            // screen after monitoring stops.
            ClearFunctionBlockState();
            ClearTerminalIOState();
            ClearManualToolTips();
        }

        /// <summary>
        /// Gets the test source configuration VM.
        /// </summary>
        /// <param name="fbVm">The FB VM.</param>
        /// <returns>Test source configuration of function block.</returns>
        private TestSrcsWithAdvSettingsVM GetTestSourceConfigVmForSMFBlock(SMFFunctionBlockVM fbVm)
        {
            var testSrcVM = default(TestSrcsWithAdvSettingsVM);

            if (fbVm is MuteFunctionBlockVM)
            {
                var muteFbVm = fbVm as MuteFunctionBlockVM;
                var muteCfgVm = muteFbVm.MutingConfigVm;
                // A muting block exposes test sources only through its override configuration, and
                // only when override is on; otherwise null is returned.
                if (muteCfgVm.IsOverrideEnabled)
                {
                    testSrcVM = muteCfgVm.OverrideVm;
                }
            }
            else if (fbVm != null)
            {
                testSrcVM = fbVm.ParamsConfigVM as TestSrcsWithAdvSettingsVM;
            }
            return testSrcVM;
        }

        /// <summary>
        /// Sets the cross loop state to the attached test source terminal state.
        /// </summary>
        /// <param name="testSrcVM">The test SRC configuration of an SMF block.</param>
        /// <param name="terminalNumber">The terminal number.</param>
        /// <param name="crossState">State of the cross.</param>
        private void SetCrossLoopStates(TestSrcsWithAdvSettingsVM testSrcVM, byte terminalNumber, bool crossState)
        {
            if (testSrcVM != null)
            {
                // Only the first matching slot is updated; if A and B share a terminal, B is never
                // set.
                if (testSrcVM.TestSourceA == terminalNumber)
                {
                    testSrcVM.IsTestSourceACrossLoop = crossState;
                }
                else if (testSrcVM.TestSourceB == terminalNumber)
                {
                    testSrcVM.IsTestSourceBCrossLoop = crossState;
                }
                else if (testSrcVM.TestSourceC == terminalNumber)
                {
                    testSrcVM.IsTestSourceCCrossLoop = crossState;
                }
            }
        }

        /// <summary>
        /// Clears the state of the function block.
        /// </summary>
        private void ClearFunctionBlockState()
        {
            foreach (FunctionBlockVM fbVM in this.EditorVM.FBVMList)
            {
                fbVM.ClearOnlineState();

                //For SMF common
                switch (fbVM.FunctionLane)
                {
                    // Main-lane blocks are passed with "as", so a block that is not SMF yields
                    // null and is skipped by the null check.
                    case SafetyFunctionLane.SMF: //Main Lane SMF
                        var testSrcVM = this.GetTestSourceConfigVmForSMFBlock(fbVM as SMFFunctionBlockVM);
                        if (testSrcVM != null)
                        {
                            testSrcVM.IsTestSourceACrossLoop = false;
                            testSrcVM.IsTestSourceBCrossLoop = false;
                            testSrcVM.IsTestSourceCCrossLoop = false;
                        }
                        break;
                    case SafetyFunctionLane.SOF: //SOF
                        var sofVM = fbVM as SOFFunctionBlockVM;
                        if (sofVM != null)
                        {
                            sofVM.IsReadyToStart = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the state of the terminal I/O.
        /// </summary>
        private void ClearTerminalIOState()
        {
            foreach (TerminalVMBase terminalVM in this.EditorVM.TerminalVMList)
            {
                terminalVM.IsHighLevel = false;
            }
        }

        // Get the Type ID of a Function Block
        protected static byte GetFunctionTypeId(FunctionBlockVM fbVm)
        {
            var retTypeID = (byte)0;
            if (fbVm != null)
            {
                // Muting blocks report their type through the muting configuration; 0 is returned
                // for a null block or a missing configuration.
                if (fbVm is MuteFunctionBlockVM)
                {
                    // Failed to cast to MuteFunctionBlockVM because of the derived classes.
                    var muteFbVm = fbVm as MuteFunctionBlockVM;
                    if (muteFbVm.MutingConfigVm != null)
                    {
                        retTypeID = muteFbVm.MutingConfigVm.GetMuteTypeId();
                    }
                }
                else
                {
                    retTypeID = fbVm.Type;
                }
            }
            return retTypeID;
        }
    }
}
