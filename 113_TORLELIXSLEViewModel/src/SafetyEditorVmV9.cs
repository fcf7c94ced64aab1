namespace TORLELIX.SLE.ViewModel
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ModuleExtensionInterface;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.Logger;

    using LogLevel = TORLELIX.Logger.LogLevel;

    /// <summary>
    /// this SafetyEditorVM class is designed for GSR FW version 8.3.x
    /// </summary>
    public class SafetyEditorVmV9 : SafetyEditorVmV7
    {
        public SafetyEditorVmV9(ISafetyEditorView editorView) : base(editorView)
        {
        }

        /// <summary>
        /// Creates a functionBlock vm based on the specified toolboxItemData
        /// </summary>
        /// <param name="data">The toolboxItemData used to create the FunctionBlockVm</param>
        /// <param name="instanceId">The newly allocated unique instance id of the FunctionBlockVM</param>
        /// <returns>The newly created FunctionBlockVM</returns>
        public override FunctionBlockVM CreateFunctionBlockVm(ToolboxItemData data, int instanceId)
        {
            switch (data.FunctionGroup)
            {
                case SafetyFunctionLane.SMF:
                    switch (data.FBCategory)
                    {
                        case FunctionBlockCategory.Muting:
                            return new MuteFunctionBlockVmV7(data, instanceId, this);
                        case FunctionBlockCategory.StandardSignal:
                            return new StandardInputFBVM(data, instanceId, this);
                        case FunctionBlockCategory.OutputLoop:
                            return new OutputLoopFunctionBlockVM(data, instanceId, this);
                        default:
                            return new SMFFunctionBlockVmV7(data, instanceId, this);
                    }
                case SafetyFunctionLane.LLA:
                    return new LLAFunctionBlockVmV9(data, instanceId, this);
                case SafetyFunctionLane.SOF:
                    return new SOFFunctionBlockVmV7(data, instanceId, this);
                case SafetyFunctionLane.LLB:
                    // A pass-through is chosen by function type before the lane default, so LLB
                    // pass-through blocks never become ordinary LLB blocks.
                    if (data.FunctionType == (byte)ConstDefines.PassThroughTypeId)
                    {
                        return new LLBPassThroughVmV9(instanceId, this);
                    }
                    return new LLBFunctionBlockVmV9(data, instanceId,this);
                // An unrecognised lane is a hard error rather than a fallback block.
                default:
                    string exceptionDescription = string.Format("Unknown safety function group '{0}'", data.FunctionGroup);
                    throw new GsrException(this.GetType().Name, exceptionDescription);
            }
        }

        /// <summary>
        /// Mthod to create one connectLine view model
        /// </summary>
        /// <param name="input">Input pin view model</param>
        /// <param name="output">Output pin view model</param>
        /// <param name="isSelectable">Indicate that this line can be selected by user</param>
        /// <returns>Connect line view model</returns>
        protected override ConnectLineVM CreateConnectLineVm(InputPinVM input, OutputPinVM output, float tunningPercent, bool isSelectable = true)
        {
            if (isSelectable)
            {
                return new ConnectLineVmV9(input, output, tunningPercent, this);
            }
            return new UnselectableConnectLineVmV9(input, output, tunningPercent, this);
        }

        /// <summary>
        /// A six-point route is the backward route built by ConnectLineVmV9; its fifth point is
        /// where the branch leaves the shared output, and the branch dot is shown only when more
        /// than one line starts at that output.
        /// </summary>
        protected override void UpdateBranchPoint(ConnectLineVM lineToUpdate, ConnectLineVM highestLine, ConnectLineVM lowestLine, OutputPinVM outputVm)
        {
            List<ConnectLineVM> lines = this.ConnectLineVMList.FindAll(line => line.VMOutputID == lineToUpdate.VMOutputID);
            if (lineToUpdate.VMPoints.Count == 6)
            {
                lineToUpdate.BranchPoint = lineToUpdate.VMPoints[4]; // the last point of branch
                lineToUpdate.BranchPointVisibility = lines.Count > 1;
            }
            else
            {
                base.UpdateBranchPoint(lineToUpdate, highestLine, lowestLine, outputVm);
            }
        }

        /// <summary>
        /// Get the highest line 
        /// Highest line is defined as the line with the smallest Y value of point[1]
        /// other lines going up are also considered in the same level
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        protected override ConnectLineVM GetHighestLine(List<ConnectLineVM> lines)
        {
            // Only lines whose start is not left of their end are compared; if every line runs
            // rightward the result is null.
            double lowestY = double.MaxValue;
            ConnectLineVM highestLine = null;
            foreach (var line in lines)
            {
                if (!(line.StartPoint.XPos < line.EndPoint.XPos))
                {
                    lowestY = Math.Min(lowestY, line.VMPoints[1].YPos);
                    // After the running minimum is updated, a line whose second point equals it
                    // within 1e-6 becomes the candidate, so on equal heights the last such line in
                    // the list wins.
                    if (Math.Abs(lowestY - line.VMPoints[1].YPos) < 0.000001)
                    {
                        highestLine = line;
                    }

                }
            }
            return highestLine;
        }

        /// <summary>
        /// Search for the lowest line
        /// The lowest line is defined as the line with the highest Y value of point[1]
        /// other lines going up are also considered in the same level
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        protected override ConnectLineVM GetLowestLine(List<ConnectLineVM> lines)
        {
            // Mirror of GetHighestLine: the largest Y of the second point wins, ties go to the
            // last line, and null is returned when no line runs backward.
            double highestY = double.MinValue;
            ConnectLineVM lowestLine = null;
            foreach (var line in lines)
            {
                if (!(line.StartPoint.XPos < line.EndPoint.XPos))
                {
                    highestY = Math.Max(highestY, line.VMPoints[1].YPos);
                    if (Math.Abs(highestY - line.VMPoints[1].YPos) < 0.000001)
                    {
                        lowestLine = line;
                    }
                }
            }
            return lowestLine;
        }

        /// <summary>
        /// Returns 0 when the stored data has no connection entry for this instance.
        /// </summary>
        protected override byte GetLLAUniqueId(byte instanceId)
        {
            Byte id = 0;
            LogicFunctionConnectionData logicFunctionData = this.SafetyConfigDataModel.ExtraData.GetLLAConnectionData(instanceId);

            if (null != logicFunctionData)
            {
                id = logicFunctionData.UniqueID;
            }

            return id;
        }

        /// <summary>
        /// Returns 0 when the stored data has no connection entry for this instance.
        /// </summary>
        protected override byte GetLLBUniqueId(byte instanceId)
        {
            Byte id = 0;
            LogicFunctionConnectionData logicFunctionData = this.SafetyConfigDataModel.ExtraData.GetLLBConnectionData(instanceId);

            if (null != logicFunctionData)
            {
                id = logicFunctionData.UniqueID;
            }

            return id;
        }

        protected override LLAPassThroughVM CreateLLAPassThroughVm(int instanceId)
        {
            return new LLAPassThroughVmV9(instanceId, this);
        }
    }
}
