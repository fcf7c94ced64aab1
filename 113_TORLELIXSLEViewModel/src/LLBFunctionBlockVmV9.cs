/*
 * Keeps the LLB block's definition id in step with whether its first input comes from a block in
 * the same lane, and with the inversion of its first input and first output. Pin events hooked in
 * the constructor call UpdateDefinition, and Cleanup removes the same handlers. The remaining
 * members limit wiring to neighbours in the lane, restore saved LLB links, and convert the wiring
 * into inversion parameters and connection data. The sources they handle are LLA blocks, LLB
 * blocks and LLA pass-throughs.
 */
using System;
using System.Collections.Generic;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// The LLBFunctionBlock inherited from <see cref="LLBFunctionBlockVM"/> class.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLBFunctionBlockVmV9 : LLBFunctionBlockVM
    {
        public LLBFunctionBlockVmV9(ToolboxItemData data, int instanceId, VMBase parent) : base(data, instanceId, parent)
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
        /// True only when the first input has a line whose output owner is a FunctionBlockVM in
        /// this block's lane. With no line, or with a source in another lane, it is false.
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
        /// When the output invert state is changed, update the LLB definition, and the output connected line is enable also update.
        /// </summary>
        private void OnFirstOutputPinIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            UpdateDefinition();
        }
        /// <summary>
        /// When the input invert state is changed, and the LLB is nested then this function would be call. 
        /// Update the definition for this LLB, and the input line is enable also update.
        /// </summary>
        private void OnFirstInputPinIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            if (IsNestedInput)
                UpdateDefinition();
        }
        /// <summary>
        /// Rebuilds only when FunctionDefs returns an id different from UniqueId. The Clone()
        /// result gets this block's current InputCount before it is handed to the base
        /// UpdateDefinition overload.
        /// </summary>
        public void UpdateDefinition()
        {
            var newUniqueId = FunctionDefs.GetLLBUniqueId(UniqueId, IsNestedInput, IsFirstInputInverted, IsOutputInverted);
            if (newUniqueId != UniqueId)
            {
                var logicDefinition = FunctionDefs.GetLLBDefinition(newUniqueId).Clone();
                logicDefinition.InputCount = InputPinCount;
                UpdateDefinition(logicDefinition);
            }
        }

        /// <summary>
        /// Get the LLB Unique id. If the first input is connected within the same lane, the LLB UniqueId will be changed.
        /// </summary>
        public static byte GetUniqueId(byte uniqueId, bool isNested, bool isFirstInputInverted, bool isOutputInverted)
        {
            // Collapses each id group to a base id chosen by nesting alone. 1, 49, 52 and 55 give
            // 49 when nested and 1 otherwise; 2, 50, 53 and 56 give 50 or 2; 3, 51, 54 and 57 give
            // 51 or 3. Any other id is returned unchanged, and the two inversion flags do not
            // affect the result. For example, 55 with isNested false returns 1.
            var newUniqueId = uniqueId;
            switch (uniqueId)
            {
                case 1:
                case (49)://LLB 2 input, with Input1 / Output connection same lane. 

                case (52)://LLB 3 input, with Input1 connection same lane.       
                case (55): //LLB 4 input, with Input1 connection same lane. 
                    newUniqueId = isNested ? (byte)49 : (byte)1;
                    break;
                case 2:
                case (50):
                case (53):
                case (56):
                    newUniqueId = isNested ? (byte)50 : (byte)2;
                    break;
                case 3:
                case (51):
                case (54):
                case (57):
                    newUniqueId = isNested ? (byte)51 : (byte)3;
                    break;
            }
            return newUniqueId;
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

        private void OnFirstInputPinStateChanged(object sender, EventArgs eventArgs)
        {
            UpdateDefinition();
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
        /// Same-lane links are allowed only between direct neighbours, and the block with the
        /// higher InstanceID must have a free first input. For example, this block at 4 and fbVm at
        /// 5 is allowed when fbVm's first input has no line. Null and already connected blocks are
        /// refused, and other cases go to the base rule.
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
        /// Searches the editor's line list by owner VMID, first for a line from this block to fbVm
        /// and then, only if none is found, for one in the opposite direction.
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
        /// LLA and LLB lanes are the only accepted sources; a null block or any other lane throws
        /// GsrException.
        /// </summary>
        protected override ConnectedFunctionType GetConnectedFunctionType(FunctionBlockVM connectedFb)
        {
            if (null != connectedFb)
            {
                if (connectedFb.FunctionLane == SafetyFunctionLane.LLA)
                    return ConnectedFunctionType.LLA;
                if (connectedFb.FunctionLane == SafetyFunctionLane.LLB)
                    return ConnectedFunctionType.LLB;
            }
            throw new GsrException(GetType().Name, "LLB can only be connected with LLA or LLB");
        }

        /// <summary>
        /// Only saved LLB sources are rewired here, from the first output of the LLB with the
        /// stored instance id; LLA and other sources are restored by the base class.
        /// </summary>
        protected override void RestorePinInformation(PinConnectionInformation pinConnectionInformation, InputPinVM inputPinVm)
        {
            if (ConnectedFunctionType.LLB == pinConnectionInformation.PinDataType)
            {
                var llb = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.LLB, pinConnectionInformation.InstanceID);
                var llbOutput = llb.OutputPinVMs[0];
                EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, llbOutput);
            }
            else
            {
                base.RestorePinInformation(pinConnectionInformation, inputPinVm);
            }

            // Inversion is set after the line is restored, so any handler that reads IsNestedInput
            // sees the connection.
            inputPinVm.IsInverted = pinConnectionInformation.IsInverted;
        }

        /// <summary>
        /// The output's inversion always follows the style bound to UniqueId; the first input's
        /// inversion follows it only for nested styles.
        /// </summary>
        public override void SetIOInvertedStates()
        {
            var styleStruct = FunctionDefs.GetLogicLLBStyleStruct(UniqueId);
            if (styleStruct.IsNested)
                IsFirstInputInverted = styleStruct.IsInputInverted;
            IsOutputInverted = styleStruct.IsOutputInverted;
        }

        /// <summary>
        /// Returns null when the instance id is at or above the LLB target count, when the block is
        /// a pass-through, or when neither list below collects an entry. The two lists are packed
        /// together into five parameter bytes.
        /// </summary>
        public override SafetyParams GetInputsInvertedParams()
        {
            if (InstanceID >= (byte)ConstDefines.LLBTargetsCount)
                return null;

            if (Type == (byte)ConstDefines.PassThroughTypeId)
                return null;

            var safetyEditorVm = VMParent as SafetyEditorVM;
            if (null == safetyEditorVm)
                throw new GsrException(GetType().Name, "The parent is not SafetyEditorVM");

            var smfs = new List<byte>();
            var llas = new List<byte>();
            foreach (var input in InputPinVMs)
            {
                if (!input.IsInverted)
                    continue;
                var output = input.GetConnectedOutputPinVM();
                if (null == output)
                    continue;
                var fb = output.VMParent;

                // An LLA pass-through source is traced back one step. Only when it has exactly one
                // input line is that line's output InstanceID recorded as an SMF. Zero or several
                // lines skip the pin, and a line without an output throws.
                if (fb is LLAPassThroughVM)
                {
                    var passThrough = fb as LLAPassThroughVM;
                    var smfLineList = passThrough.InputLines;
                    if (0 == smfLineList.Count)
                        continue;

                    if (1 != smfLineList.Count)
                        continue;
                    var smfOutput = smfLineList[0].VMOutput;
                    if (null == smfOutput)
                        throw new GsrException(GetType().Name, "Find Smf failed.");
                    smfs.Add((byte)smfOutput.InstanceID);
                }
                else
                {
                    // Any other source is recorded only if it is an LLAFunctionBlockVM; other
                    // block types are ignored.
                    var lla = fb as LLAFunctionBlockVM;
                    if (null != lla)
                        llas.Add((byte)lla.InstanceID);
                }
            }

            if ((smfs.Count == 0) && (llas.Count == 0))
                return null;

            FWMatrixHelper.ConvertInputsListToLLBParams(smfs, llas, out byte param0, out byte param1, out byte param2, out byte param3, out byte param4);

            var p = new LLBParams
            {
                Type = (byte)ConstDefines.NotUsedTypeId,
                Param4 = param4,
                Param3 = param3,
                Param2 = param2,
                Param1 = param1,
                Param0 = param0
            };
            return p;
        }

        /// <summary>
        /// Each input pin starts as NoSource with instance id 0xFE. A connected pin is replaced by
        /// the result of GetPinConnectionInformation for the owner of the connected output, passing
        /// the pin index and inversion flag.
        /// </summary>
        public override LogicFunctionConnectionData GetConnectionData()
        {
            var data = new LogicFunctionConnectionData((byte)InstanceID, UniqueId, (byte)InputPinCount);

            for (var i = 0; i < InputPinCount; ++i)
            {
                var inputPin = InputPinVMs[i];
                var pinConnectionInformation = new PinConnectionInformation(ConnectedFunctionType.NoSource, 0xFE, inputPin.IsInverted);
                var outputPinVM = inputPin.GetConnectedOutputPinVM();
                if (null != outputPinVM)
                    pinConnectionInformation = GetPinConnectionInformation(outputPinVM.VMParent, i, inputPin.IsInverted);

                data.SetPinConnectInformation(pinConnectionInformation, i);
            }

            return data;
        }
    }
}
