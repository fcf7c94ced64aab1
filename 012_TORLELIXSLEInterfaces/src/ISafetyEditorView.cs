namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// SLE Editor View interface.
    /// </summary>
    public interface ISafetyEditorView
    {
        /// <summary>
        /// Add Function Block in a give lane 
        /// </summary>
        /// <param name="functionLane">function lane</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="data">ToolboxItemData</param>
        /// <returns>FunctionBlockVm</returns>
        IFunctionBlockVM AddFunctionBlock(SafetyFunctionLane functionLane, int instanceId, ToolboxItemData data);

        /// <summary>
        /// Calculate the turning radius of a given function block in View
        /// </summary>
        /// <param name="functionBlockVm">function block instance</param>
        /// <returns>Turning %</returns>
        float CalcTurningPercentForFunctionBlock(IFunctionBlockVM functionBlockVm);

        /// <summary>
        /// Calculate the turning radius of a given function block in View
        /// </summary>
        /// <param name="functionBlockVm">function block instance</param>
        /// <param name="ioPinVm">IO pin vm</param>
        /// <returns>Turning %</returns>
        float CalcTurningPercentForFunctionBlock(IFunctionBlockVM functionBlockVm, IIOPinVM ioPinVm);

        /// <summary>
        /// Represents the connect line vm between two IO pins.
        /// </summary>
        /// <param name="lineVm">IConnectLineVM</param>
        void CreateAndDrawConnectLine(IConnectLineVM lineVm);

        /// <summary>
        /// Add the LLA PassThrough block in LLALane.
        /// </summary>
        /// <param name="instanceID">PassThrough instanceid</param>
        /// <param name="passThroughVm">passThrough FunctionBlockVm</param>
        void AddPassThroughBlockCtrlInLLALane(int instanceID, IFunctionBlockVM passThroughVm);

        /// <summary>
        /// Add the LLA PassThrough block in LLALane.
        /// </summary>
        /// <param name="llaInstanceId">passThrough instanceid</param>
        /// <param name="sofInstanceId">SOF instance</param>
        /// <returns>PassThrough functionblockVM</returns>
        IFunctionBlockVM AddPassThroughBlockCtrlInLLBLane(int llaInstanceId, int sofInstanceId);

        /// <summary>
        /// Add Terminal display.
        /// </summary>
        /// <param name="inputTerminalVm">ITerminalVMBase vm</param>
        /// <param name="fbInstanceId">fbInstanceId</param> 
        void AddInputTerminal(ITerminalVMBase inputTerminalVm, int fbInstanceId);

        /// <summary>
        /// Add Terminal.
        /// </summary>
        /// <param name="outputVm">ITerminalVMBase vm</param>
        /// <param name="functionBlockInstanceId">Function Block InstanceId</param>
        void AddOutputTerminal(ITerminalVMBase outputVm, int functionBlockInstanceId);

        /// <summary>
        /// Drew manual tooltip
        /// </summary>
        /// <param name="lane">Safety function lane</param>
        /// <param name="instanceId">InstanceId</param>
        void DrawManualTooltip(SafetyFunctionLane lane, int instanceId);

        /// <summary>
        /// Remove manual tooltip from UI
        /// </summary>
        /// <param name="lane">Safety Lane</param>
        /// <param name="instanceId">InstanceId</param>
        void RemoveManualTooltip(SafetyFunctionLane lane, int instanceId);

        /// <summary>
        /// Clean up all faults.
        /// </summary>
        void ClearAllFaults();
    }
}
