using System;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Safety editor view model.
    /// </summary>
    public class SafetyEditorVmV7 : SafetyEditorVM
    {
        /// <summary>
        /// Function type of the mute lamp.
        /// </summary>
        private const byte MuteLampFunctionType = 16;

        /// <summary>
        /// Function type of the LLB assign (pass through).
        /// </summary>
        private const byte AssignFunctionType = 4;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="editorView">The view that owns this vm</param>
        public SafetyEditorVmV7(ISafetyEditorView editorView)
            : base(editorView)
        {
        }

        /// <summary>
        /// Gets or sets the safety config data model
        /// </summary>
        private ISafetyLogicEditorModelV7 SafetyConfigDataModelV7
        {
            get { return this.SafetyConfigDataModel as ISafetyLogicEditorModelV7; }
        }

        #region - Automatic output allocation -

        protected override void AutoAssignOutputTerminal(FunctionBlockVM fbVm, 
                                                         OutputTerminalVM outputVM,
                                                         bool isAdditionalTerminal)
        {
            // Mute lamp outputs follow their own order of preference; every other block uses the
            // common allocation.
            if (fbVm.Type == MuteLampFunctionType)
            {
                this.AutoAssignOutputTerminalForMuteLamp(outputVM);
            }
            else
            {
                this.AutoAssignOutputTerminalForCommonBlock(outputVM);
            }
        }

        protected void AutoAssignOutputTerminalForMuteLamp(OutputTerminalVM outputVM)
        {
            var succ = this.AutoAssignMultiFunctionalTerminal(outputVM);

            // A multi-functional terminal is tried first and forced to a non-pulsed output type.
            // If that fails, an embedded terminal is tried, then any other terminal.
            if (succ)
            {
                outputVM.ChangeSelectedOutputConfigItemToNoPulseType();
                return;
            }

            succ = this.AutoAssignEmbeddedTerminal(outputVM);

            if (succ)
            {
                return;
            }

            this.AutoAssignOtherTerminal(outputVM);
        }
        #endregion

        #region - Create function block VM -

        /// <summary>
        /// Generate output terminal view model according to function type.
        /// </summary>
        /// <param name="functionType">function type for generating terminal vm.</param>
        /// <returns>Output terminal view model.</returns>
        protected override OutputTerminalVM CreateOutputTerminalVm(byte functionType)
        {
            if (functionType == MuteLampFunctionType)
            {
                return new MuteLampOutputTerminalVmV7(this);
            }

            return new OutputTerminalVM(this);
        }

        /// <summary>
        /// Generate SMF/SOF/LLA/LLB function block view model.
        /// </summary>
        /// <param name="data">Toolbox item.</param>
        /// <param name="instanceId">Instance Id.</param>
        /// <returns>View model of toolbox item.</returns>
        public override FunctionBlockVM CreateFunctionBlockVm(ToolboxItemData data, int instanceId)
        {
            // The block's lane decides the view model class; Lane A and Lane C then refine it by
            // category or function type.
            switch (data.FunctionGroup)
            {
                // Safety Monitoring Function (SMF)
                case SafetyFunctionLane.SMF:
                    // Mute
                    if (data.FBCategory == FunctionBlockCategory.Muting)
                    {
                        return new MuteFunctionBlockVmV7(data, instanceId, this);
                    }
                    // standard in																							   
                    else if (data.FBCategory == FunctionBlockCategory.StandardSignal)
                    {
                        return new StandardInputFBVM(data, instanceId, this);
                    }

                    return new SMFFunctionBlockVmV7(data, instanceId, this);
                // Logic Lane A (LLA) 
                case SafetyFunctionLane.LLA:
                    return new LLAFunctionBlockVM(data, instanceId, this);
                // Safety Output Function (SOF)
                case SafetyFunctionLane.SOF:
                    return new SOFFunctionBlockVmV7(data, instanceId, this);
                // Logic Lane B (LLB)
                case SafetyFunctionLane.LLB:
                    // Assign blocks in Lane C become pass-through VMs, which take no toolbox data.
                    if (data.FunctionType == AssignFunctionType)
                    {
                        return new LLBPassThroughVM(instanceId, this);
                    }
                    return new LLBFunctionBlockVM(data, instanceId, this);
                default:
                    // program should not reach to this point, add this to make the compiler happy
                    var exceptioninfo = System.String.Format("Unknown safety function group '{0}'", data.FunctionGroup);
                    Logger.Debug(exceptioninfo);
                    // An unknown lane is logged and then raised as an error.
                    throw new Exception(exceptioninfo);
            }
        }
        #endregion

        #region - save/restore alias of function block

        /// <summary>
        /// Save the alias of function block.
        /// </summary>
        /// <param name="fbVm">The function block.</param>
        protected override void SaveFunctionBlockAlias(FunctionBlockVM fbVm)
        {
            // Aliases are stored only for Lane A and Lane D blocks; logic lane blocks keep their
            // alias in memory only.
            switch (fbVm.FunctionLane)
            {
                case SafetyFunctionLane.SMF:
                    this.SafetyConfigDataModelV7.FBAliasConfig.SetSMFAlias(fbVm.InstanceID, fbVm.Alias);
                    break;
                case SafetyFunctionLane.SOF:
                    this.SafetyConfigDataModelV7.FBAliasConfig.SetSOFAlias(fbVm.InstanceID, fbVm.Alias);
                    break;
            }
        }

        /// <summary>
        /// Restore the alias of function block.
        /// </summary>
        /// <param name="fbVm">The function block.</param>
        protected override void RestoreFunctionBlockAlias(FunctionBlockVM fbVm)
        {
            // Blocks in other lanes keep their current alias unchanged.
            var alias = fbVm.Alias;
            switch (fbVm.FunctionLane)
            {
                case SafetyFunctionLane.SMF:
                    alias = this.SafetyConfigDataModelV7.FBAliasConfig.GetSMFAlias(fbVm.InstanceID);
                    break;
                case SafetyFunctionLane.SOF:
                    alias = this.SafetyConfigDataModelV7.FBAliasConfig.GetSOFAlias(fbVm.InstanceID);
                    break;
            }

            fbVm.Alias = alias;
        }
        #endregion
    }
}
