/*
 * Converts an LLB-lane function block's input connections to and from LogicFunctionConnectionData,
 * and reports which upstream instances feed it. GetConnectionData walks each input pin to the
 * parent of the connected output pin and turns that parent into a PinConnectionInformation through
 * GetPinConnectionInformation and GetConnectedFunctionType. SetConnectionData does the reverse: it
 * sets the pin count, updates the parameter VM to match, then redraws one cross-lane line per
 * saved pin through RestorePinInformation and the editor VM. SMFInstanceList and LLAInstanceList
 * rebuild their contents from the live pin connections on every read. The base input-config hooks
 * are overridden with empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using TORLELIX.ContextHelper;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    public class LLBFunctionBlockVM : FunctionBlockVM
    {
        /// <summary>
        /// Instance id saved for an input pin that has no connection. RestorePinInformation returns
        /// early on it, so no line is drawn for that pin.
        /// </summary>
        private const byte FreeInputInstanceId = 254;

        #region Constructors

        /// <summary>
        /// Fixes the lane to LLB and passes everything else to FunctionBlockVM unchanged.
        /// </summary>
        public LLBFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, SafetyFunctionLane.LLB, instanceID, parent)
        {
             
        }

        #endregion

        #region Attribute

        #region SMF Instances List

        /// <summary>
        /// Get and set the lit of connected SMF and SOF IDs
        /// </summary>
        public List<byte> SMFInstanceList
        {
            get
            {
                // The list is rebuilt on every read and the same field instance is returned each
                // time. The next read clears it, so a caller that keeps the reference will see its
                // contents change.
                GetConnectedSMFInstanceList();
                return smfInstanceList_;
            }
            private set { smfInstanceList_ = value; }
        }

        private List<byte> smfInstanceList_ = new List<byte>();


        /// <summary>
        /// Get the connected SMF and SOF instance lust 
        /// </summary>
        private void GetConnectedSMFInstanceList()
        {
            smfInstanceList_.Clear();
            // Only pins fed by an LLAPassThroughVM contribute here. For such a pass-through with
            // exactly one input line, the id recorded is that line's VMOutput instance, not the
            // pass-through's own id. For example, a pass-through fed by SMF instance 5 adds 5. A
            // pass-through with no input lines adds nothing.
            for (int i = 0; i < InputPinCount; i++)
            {
                InputPinVM inputPin = InputPinVMs[i];
                OutputPinVM sourceOutputPin = inputPin.GetConnectedOutputPinVM();

                // Check it is an LLA pass thorough or LLA function block
                if (sourceOutputPin != null)
                {
                    VMBase parent = sourceOutputPin.VMParent;

                    // It is connected with LLA pass through
                    if (parent is LLAPassThroughVM)
                    {
                        LLAPassThroughVM temp = parent as LLAPassThroughVM;

                        int inputLineCount = temp.InputLines.Count;

                        switch (inputLineCount)
                        {
                            case 0:
                                break;
                            case 1:
                                smfInstanceList_.Add((byte)temp.InputLines[0].VMOutput.InstanceID);
                                break;
                            // A pass-through with two or more input lines is logged and throws, so
                            // the property read fails instead of returning a partial list.
                            default:
                                string errorInfo = string.Format("There are too much input lines for the Pass through function block which is connected with the {0} input pin of LLB function block (instance Id={1})", i, InstanceID);
                                Logger.Error(errorInfo);
                                throw new Exception(errorInfo);
                        }
                    }
                }
            }
        }


        #endregion

        #region LLA Instances List

        /// <summary>
        /// Get and set the lit of connected LLA IDs
        /// </summary>
        public List<byte> LLAInstanceList
        {
            get
            {
                // Rebuilt on every read, like SMFInstanceList, and it shares the same caveat about
                // reusing the returned reference.
                GetConnectedLLAInstanceList();
                return llaInstanceList_;
            }
            private set { llaInstanceList_ = value; }
        }

        private List<byte> llaInstanceList_ = new List<byte>();


        /// <summary>
        /// Get the connected LLA instance list 
        /// </summary>
        private void GetConnectedLLAInstanceList()
        {
            llaInstanceList_.Clear();
            for (int i = 0; i < InputPinCount; i++)
            {
                InputPinVM inputPin = InputPinVMs[i];
                OutputPinVM sourceOutputPin = inputPin.GetConnectedOutputPinVM();

                // Check it is an LLA pass thorough or LLA function block
                if (sourceOutputPin != null)
                {
                    VMBase parent = sourceOutputPin.VMParent;

                    // Pass-throughs are excluded explicitly. Only a direct link from an
                    // LLAFunctionBlockVM adds an entry, which is that block's own InstanceID
                    // truncated to a byte.
                    if (!(parent is LLAPassThroughVM) && parent is LLAFunctionBlockVM)
                    {
                        // Make sure the connected FB is LLA one.
                        // Add the LLA id
                        LLAFunctionBlockVM temp = parent as LLAFunctionBlockVM;
                        llaInstanceList_.Add((byte)temp.InstanceID);
                    }
                }
            }
        }
 
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// V8.00 Beta Phase 2, Because the LLB does not have any input configs (lane,  start Required)
        /// </summary>
        /// <param name="inputConfigs"></param>
        protected override void UpdateInputPinCount(byte?[] inputConfigs)
        {
        }

        /// <summary>
        /// V8.00 Beta Phase 2, Because the LLB does not have any input configs (lane,  start Required)
        /// </summary>
        /// <param name="inputPinVm"></param>
        /// <param name="configuredInput"></param>
        protected override void SetConfiguredInput(InputPinVM inputPinVm, byte? configuredInput)
        {
        }

        /// <summary>
        /// Restores pins from saved data. Order matters: InputPinCount is assigned before the loop
        /// reads InputPinVMs[j] for every j below InputCount, and the parameter VM's
        /// SelectedInputNumber is kept equal to it. Null data, or a ParamsConfigVM that is not an
        /// LFParamsConfigVMBase, is logged at debug level and throws.
        /// </summary>
        public void SetConnectionData(LogicFunctionConnectionData llbConnectionData)
        {
            if (llbConnectionData == null)
            {
                string error = "The connection data of LLB is null";
                Logger.Debug(error);
                throw new Exception(error);
            }
            InputPinCount = llbConnectionData.InputCount;
            LFParamsConfigVMBase llbParamVm = ParamsConfigVM as LFParamsConfigVMBase;
            if (llbParamVm == null)
            {
                string error = "The ParamsConfigVM is not the type of LFParamsConfigVMBase";
                Logger.Debug(error);
                throw new Exception(error);
            }
            llbParamVm.SelectedInputNumber = InputPinCount;
            for (int j = 0; j < llbConnectionData.InputCount; j++)
            {
                InputPinVM inputPinVm = InputPinVMs[j];
                PinConnectionInformation pinConnectionInformation = llbConnectionData.GetPinConnectInformation(j);
                RestorePinInformation(pinConnectionInformation, inputPinVm);
            }
        }

        /// <summary>
        /// Draws one cross-lane line for a saved pin, always from output pin 0 of the source block.
        /// A pass-through source is found by both its instance id and its Index. An LLA source is
        /// found by lane and instance id only. A pass-through that cannot be found throws.
        /// </summary>
        protected virtual void RestorePinInformation(PinConnectionInformation pinConnectionInformation, InputPinVM inputPinVm)
        {
            byte connectedInstanceId = pinConnectionInformation.InstanceID;
            if (connectedInstanceId == FreeInputInstanceId)
            {
                //Downloading safety configuration projects into device with unused input pins, can't be drawn connect.
                return;
            }
            if (pinConnectionInformation.PinDataType == ConnectedFunctionType.LLAPassThrough)
            {
                FunctionBlockVM passThroughVm = EditorVM.GetLLAPassThroughVM(connectedInstanceId, pinConnectionInformation.Index);
                if (passThroughVm == null)
                {
                    string error = "The pass through does not exist";
                    Logger.Debug(error);
                    throw new Exception(error);
                }
                OutputPinVM outputPinVm = passThroughVm.OutputPinVMs[0];
                EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, outputPinVm);
            }
            else if (pinConnectionInformation.PinDataType == ConnectedFunctionType.LLA)
            {
                FunctionBlockVM llaVm = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.LLA, connectedInstanceId);
                OutputPinVM outputPinVm = llaVm.OutputPinVMs[0];
                EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, outputPinVm);
            }
        }

        /// <summary>
        /// Builds the record to save: the instance id, UniqueId and pin count, then one
        /// PinConnectionInformation for each connected pin. Unconnected pins get no
        /// SetPinConnectInformation call. isInverted is always passed as false from here.
        /// </summary>
        public virtual LogicFunctionConnectionData GetConnectionData()
        {
            LogicFunctionConnectionData llbConnectionData = new LogicFunctionConnectionData((byte)InstanceID, UniqueId, (byte)InputPinCount);
            for (int inputIndex = 0; inputIndex < InputPinCount; inputIndex++)
            {
                InputPinVM inputPinVm = InputPinVMs[inputIndex];
                OutputPinVM connectedOutputPin = inputPinVm.GetConnectedOutputPinVM();
                if (connectedOutputPin != null)
                {
                    VMBase outputPinVmParent = connectedOutputPin.VMParent;
                    llbConnectionData.SetPinConnectInformation(GetPinConnectionInformation(outputPinVmParent, inputIndex, false), inputIndex);
                }
            }
            return llbConnectionData;
        }

        /// <summary>
        /// Maps the block that owns the connected output pin to a saved pin record. A pass-through
        /// with zero or one input line gives type LLAPassThrough with its InstanceID and Index. Any
        /// other FunctionBlockVM gives the type from GetConnectedFunctionType with its InstanceID.
        /// A parent of neither kind returns null. isInverted is copied into the record unchanged.
        /// </summary>
        protected PinConnectionInformation GetPinConnectionInformation(VMBase outputPinVmParent, int inputPinIndex, bool isInverted)
        {
            PinConnectionInformation pinConnectionInformation = null;
            if (outputPinVmParent is LLAPassThroughVM)
            {
                LLAPassThroughVM passThroughVm = outputPinVmParent as LLAPassThroughVM;
                int count = passThroughVm.InputLines.Count;
                // Zero input lines are accepted here, whereas SMFInstanceList records nothing for
                // such a pass-through. Two or more lines throw with the same message as in
                // GetConnectedSMFInstanceList.
                if(count == 0 || count == 1)
                {
                    pinConnectionInformation = new PinConnectionInformation(
                       ConnectedFunctionType.LLAPassThrough, (byte)passThroughVm.InstanceID, (byte)passThroughVm.Index, isInverted);
                }
                else
                {
                    string errorInfo = 
                        string.Format("There are too much input lines for the Pass through function block which is connected with the {0} input pin of LLB function block (instance Id={1})",
                        inputPinIndex, InstanceID);
                    Logger.Error(errorInfo);
                    throw new Exception(errorInfo);
                }
            }
            else if (outputPinVmParent is FunctionBlockVM)
            {
                FunctionBlockVM connectedFb = outputPinVmParent as FunctionBlockVM;
                pinConnectionInformation = new PinConnectionInformation(GetConnectedFunctionType(connectedFb), (byte)connectedFb.InstanceID, isInverted);
            }
            return pinConnectionInformation;
        }

        /// <summary>
        /// Accepts only a block on the LLA lane. A null block, or a block on any other lane, throws
        /// GsrException. The method is virtual, so a derived block can widen the allowed lanes.
        /// </summary>
        protected virtual ConnectedFunctionType GetConnectedFunctionType(FunctionBlockVM connectedFb)
        {
            if (connectedFb != null)
            {
                if (connectedFb.FunctionLane == SafetyFunctionLane.LLA)
                {
                    return ConnectedFunctionType.LLA;
                }
            }

            throw new GsrException(GetType().Name, "Before V8.01, LLB can only be connected with LLA");
        }
        #endregion
    }
}
