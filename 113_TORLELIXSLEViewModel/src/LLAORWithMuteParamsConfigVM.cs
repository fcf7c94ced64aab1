/*
 * Builds LLA parameters for an OR block with a single input pin that is expected to be fed by a
 * muting function block. The instance IDs derived from that muting block are packed into Param0 to
 * Param2 by the same helper used for SMF lists.
 */
using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
namespace TORLELIX.SLE.ViewModel
{
    public class LLAORWithMuteParamsConfigVM:LLAParamsConfigVMBase
    {
        public LLAORWithMuteParamsConfigVM(FunctionBlockVM parent) : base(parent)
        {
        }

        /// <summary>
        /// Minimum and maximum are both 1, so the input count list holds only the value 1.
        /// </summary>
        protected override int MaxInputCount
        {
            get { return 1; }         
        }

        protected override int MinInputCount
        {
            get { return 1; }
        }
        private List<byte> GetConnectedFBInstanceIDs()
        {
            var instanceIDs = new List<byte>();

            try
            {
                // A missing pin or line, or a source that is not a muting block, fails somewhere
                // in this block; the error is caught and rethrown with the block's name and
                // instance ID.
                var pinVm = FunctionBlockVm.InputPinVMs[0];
                var muteVm = pinVm.ConnectLines[0].VMOutput.VMParent as MuteFunctionBlockVM;
                bool isOverideEnabled = muteVm.MutingConfigVm.IsOverrideEnabled;
                //vid 630157 parameter always reference to mute function
                instanceIDs.Add((byte)muteVm.InstanceID);
                // For example, a muting block with instance 5 gives [5, 6], and 7 is added when
                // override is enabled.
                instanceIDs.Add((byte)(muteVm.InstanceID + 1));
                //vid 306157  last param, see vid for detail
                if (isOverideEnabled)
                {
                    instanceIDs.Add((byte)(muteVm.InstanceID + 2));
                }

            }
            catch (Exception e)
            {
                string error = string.Format("Exception occurred while get the instance Id list for the function '{0}'-Instance Id '{1}', detailed information is: {2}",
                    FunctionBlockVm.ShortName,FunctionBlockVm.InstanceID, e.Message);
                Logger.Debug(error);
                throw new Exception(error);
            }
            return instanceIDs;
        }

        public override SafetyParams GetConfigData()
        {

            // Can throw, as described in GetConnectedFBInstanceIDs.
            var inputs = GetConnectedFBInstanceIDs();

            byte param0;
            byte param1;
            byte param2;

            FWMatrixHelper.ConvertSMFListToLLAParams(inputs, out param0, out param1, out param2);
            LlaParams.Type = FunctionBlockVm.Type;
            LlaParams.Param2 = param2;
            LlaParams.Param1 = param1;
            LlaParams.Param0 = param0;

            return LlaParams;
        }
    }
}
