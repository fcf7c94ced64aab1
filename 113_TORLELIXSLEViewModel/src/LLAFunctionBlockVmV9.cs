/*
 * Keeps the LLA block's definition id in step with its first pins: whether the first input comes
 * from a block in the same lane, and whether the first input and the first output are inverted.
 * The constructor hooks pin events that call UpdateDefinition, and Cleanup unhooks the same three
 * handlers, so the two lists must change together. The other members decide which neighbours may
 * be wired, restore saved wiring, and turn the current wiring into inversion parameters and
 * per-pin connection data.
 */
using System;
using System.Collections.Generic;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// The LLAFunctionBlock inherited from <see cref="LLAFunctionBlockVM"/> class
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLAFunctionBlockVmV9 : LLAFunctionBlockVM
    {
        public LLAFunctionBlockVmV9(ToolboxItemData data, int instanceId, VMBase parent) : base(data, instanceId, parent)
        {
            if (InputPinVMs.Count > 0)
            {
                InputPinVMs[0].StateChangedEventHandler += OnFirstInputPinStateChanged;
                InputPinVMs[0].IsInvertedChangedEventHandler += OnFirstInputPinIsInvertedChangedEventHandler;
            }
            if (OutputPinVMs.Count > 0)
                OutputPinVMs[0].IsInvertedChangedEventHandler += OnFirstOutputPinIsInvertedChangedEventHandler;
        }

        /// <summary>
        /// True only when the first input has a line and the owner of that first line's output is a
        /// FunctionBlockVM in this block's lane. No line, or a source in another lane, gives false.
        /// </summary>
        public bool IsNestedInput
        {
            get
            {
                var isNested = false;
                if (InputPinVMs[0].ConnectLines.Count > 0)
                {
                    var connectedFb = InputPinVMs[0].ConnectLines[0].VMOutput.VMParent as FunctionBlockVM;
                    if (connectedFb != null && connectedFb.FunctionLane == FunctionLane)
                        isNested = true;
                }
                return isNested;
            }
        }

        public bool IsFirstInputInverted
        {
            get { return InputPinVMs[0].IsInverted; }
            set { InputPinVMs[0].IsInverted = value; }
        }

        public bool IsOutputInverted
        {
            get { return OutputPinVMs[0].IsInverted; }
            set { OutputPinVMs[0].IsInverted = value; }
        }

        /// <summary>
        /// When the output invert state is changed, update the LLA definition, and the output connected line is enable also update.
        /// </summary>
        private void OnFirstOutputPinIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            UpdateDefinition();
        }
        /// <summary>
        /// When the input invert state is changed, and the LLA is nested then this function would be call. 
        /// Update the definition for this LLA, and the input line is enable also update.
        /// </summary>
        private void OnFirstInputPinIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            if (IsNestedInput)
                UpdateDefinition();
        }
        /// <summary>
        /// Asks FunctionDefs for the id that matches the current nesting and inversion, and
        /// rebuilds only when that id differs from UniqueId, so events that change nothing do
        /// nothing. InputCount is set on the Clone() result to this block's pin count before the
        /// result is passed to the base UpdateDefinition overload.
        /// </summary>
        public void UpdateDefinition()
        {
            var newUniqueId = FunctionDefs.GetLLAUniqueId(UniqueId, IsNestedInput, IsFirstInputInverted, IsOutputInverted);
            if (newUniqueId != UniqueId)
            {
                var logicDefinition = FunctionDefs.GetLLADefinition(newUniqueId).Clone();
                logicDefinition.InputCount = InputPinCount;
                UpdateDefinition(logicDefinition);
            }
        }

        protected override void Cleanup()
        {
            if (InputPinVMs.Count > 0)
            {
                InputPinVMs[0].StateChangedEventHandler -= OnFirstInputPinStateChanged;
                InputPinVMs[0].IsInvertedChangedEventHandler -= OnFirstInputPinIsInvertedChangedEventHandler;
            }
            if (OutputPinVMs.Count > 0)
                OutputPinVMs[0].IsInvertedChangedEventHandler -= OnFirstOutputPinIsInvertedChangedEventHandler;

            base.Cleanup();
        }

        /// <summary>
        /// Every state change of the first input recomputes the definition; UpdateDefinition itself
        /// skips the rebuild when the id is unchanged.
        /// </summary>
        private void OnFirstInputPinStateChanged(object sender, EventArgs eventArgs)
        {
            UpdateDefinition();
        }

        /// <summary>
        /// Maps the source block's lane to the pin's connection type. SMF and LLA lanes are
        /// accepted; a null block or any other lane throws GsrException, which also aborts
        /// GetConnectionData.
        /// </summary>
        protected override ConnectedFunctionType GetConnectedFunctionType(FunctionBlockVM connectedFb)
        {
            if (null != connectedFb)
            {
                if (connectedFb.FunctionLane == SafetyFunctionLane.SMF)
                    return ConnectedFunctionType.SMF;
                if (connectedFb.FunctionLane == SafetyFunctionLane.LLA)
                    return ConnectedFunctionType.LLA;
            }
            throw new GsrException(GetType().Name, "LLA can only be connected with SMF or LLA");
        }

        protected override InputPinVM CreateInputPinVm(string inputPinLabel)
        {
            return new InputPinVmV9(this, inputPinLabel);
        }

        protected override OutputPinVM CreateOutputPinVm(string outputPinLabel)
        {
            return new OutputPinVmV9(this, outputPinLabel);
        }

        /// <summary>
        /// Refuses null and blocks that are already connected. Within one lane, only direct
        /// neighbours may be wired, and the block with the higher InstanceID must have a free first
        /// input. For example, with this block at 3 and fbVm at 2, the link is allowed when this
        /// block's first input has no line. All other cases go to the base rule.
        /// </summary>
        public override bool CanDrawConnectionWith(FunctionBlockVM fbVm)
        {
            if (fbVm == null || IsConnectWith(fbVm))
                return false;

            if (FunctionLane == fbVm.FunctionLane)
            {
                if (InstanceID == fbVm.InstanceID + 1 && InputPinVMs[0].ConnectLines.Count == 0)
                    return true;

                if (InstanceID == fbVm.InstanceID - 1 && fbVm.InputPinVMs[0].ConnectLines.Count == 0)
                    return true;
            }

            return base.CanDrawConnectionWith(fbVm);
        }

        /// <summary>
        /// Searches the editor's line list for a line in either direction, matching the VMID of
        /// each line's output and input owners. The second search runs only when the first finds
        /// nothing.
        /// </summary>
        public override bool IsConnectWithDirectly(FunctionBlockVM fbVm)
        {
            if (null == fbVm)
                return false;

            var line = EditorVM.ConnectLineVMList.Find(el => el.VMOutput.VMParent.VMID == VMID && el.VMInput.VMParent.VMID == fbVm.VMID) ??
                       EditorVM.ConnectLineVMList.Find(el => el.VMOutput.VMParent.VMID == fbVm.VMID && el.VMInput.VMParent.VMID == VMID);
            return (null != line);
        }

        /// <summary>
        /// A saved LLA source is rewired by looking up the LLA with the stored instance id and
        /// drawing a line from its first output pin; every other source type is restored by the
        /// base class.
        /// </summary>
        protected override void RestorePinInformation(PinConnectionInformation pinConnectionInformation, InputPinVM inputPinVm)
        {
            var instanceId = pinConnectionInformation.InstanceID;

            if (ConnectedFunctionType.LLA == pinConnectionInformation.PinDataType)
            {
                var lla = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.LLA, instanceId);
                var llaOutput = lla.OutputPinVMs[0];
                EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, llaOutput);
            }
            else
            {
                base.RestorePinInformation(pinConnectionInformation, inputPinVm);
            }
            // Inversion is set after the line exists, so any inversion handler that reads
            // IsNestedInput sees the restored connection.
            inputPinVm.IsInverted = pinConnectionInformation.IsInverted;
        }

        /// <summary>
        /// Reads the inversion style bound to the current UniqueId. The first input takes its
        /// inversion from that style only for nested styles, while the output's inversion is always
        /// set.
        /// </summary>
        public override void SetIOInvertedStates()
        {
            var styleStruct = FunctionDefs.GetLogicLLAStyleStruct(UniqueId);
            if (styleStruct.IsNested)
                IsFirstInputInverted = styleStruct.IsInputInverted;
            IsOutputInverted = styleStruct.IsOutputInverted;
        }

        /// <summary>
        /// Returns null when the instance id is at or above the LLA target count, when the block is
        /// a pass-through, or when no inverted input has a source. Otherwise the instance ids of
        /// the outputs that feed inverted inputs are packed into three parameter bytes.
        /// </summary>
        public override SafetyParams GetInputsInvertedParams()
        {
            if (InstanceID >= (byte)ConstDefines.LLATargetsCount)
                return null;

            if (Type == (byte)ConstDefines.PassThroughTypeId)
                return null;

            var safetyEditorVm = VMParent as SafetyEditorVM;
            if (null == safetyEditorVm)
                throw new GsrException(GetType().Name, "The parent is not SafetyEditorVM");

            var smfs = new List<byte>();
            foreach (var input in InputPinVMs)
            {
                if (!input.IsInverted)
                    continue;
                var output = input.GetConnectedOutputPinVM();
                if (null == output)
                    continue;
                smfs.Add((byte)output.InstanceID);
            }


            if (smfs.Count == 0)
                return null;

            FWMatrixHelper.ConvertSMFListToLLAParams(smfs, out byte param0, out byte param1, out byte param2);

            var p = new LLAParams
            {
                Type = (byte)ConstDefines.NotUsedTypeId,
                Param2 = param2,
                Param1 = param1,
                Param0 = param0
            };
            return p;
        }

        /// <summary>
        /// Builds one entry per input pin. An unconnected pin keeps NoSource with instance id 0xFE.
        /// A connected pin gets its type from GetConnectedFunctionType and the InstanceID of the
        /// block that owns the output. A source that is not a FunctionBlockVM, or lies in another
        /// lane, throws.
        /// </summary>
        public override LogicFunctionConnectionData GetConnectionData()
        {
            var data = new LogicFunctionConnectionData((byte)InstanceID, UniqueId, (byte)InputPinCount);

            for (var i = 0; i < InputPinCount; ++i)
            {
                var connectedPinType = ConnectedFunctionType.NoSource;
                byte instanceID = 0xFE;
                var currentInputPin = InputPinVMs[i];
                var connectedOutputPin = currentInputPin.GetConnectedOutputPinVM();

                FunctionBlockVM connectedFb;
                if (null != connectedOutputPin)
                {
                    connectedFb = connectedOutputPin.VMParent as FunctionBlockVM;
                    if (null == connectedFb)
                        throw new GsrException(GetType().Name, "LLA can be only connected with another function block.");

                    
                    // Get the connected Type
                    connectedPinType = GetConnectedFunctionType(connectedFb);

                    // Get the connected instanceId
                    instanceID = (byte)connectedFb.InstanceID;
                }



                var pinConnectionInformation = new PinConnectionInformation(connectedPinType, instanceID, currentInputPin.IsInverted);
                data.SetPinConnectInformation(pinConnectionInformation, i);
            }

            return data;
        }
    }
}
