/*
 * Extends the V9 LLA block in two ways: its pins are created as V10 pin view models, and its
 * connection data records the instance id of each connected output pin rather than that of the
 * block that owns the pin. Which sources are accepted is still decided by the inherited
 * GetConnectedFunctionType, which allows only SMF or LLA lanes.
 */
using TORLELIX.ContextHelper;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLAFunctionBlockVmV10 : LLAFunctionBlockVmV9
    {
        public LLAFunctionBlockVmV10(ToolboxItemData data, int instanceId, VMBase parent) : base(data, instanceId, parent) { }

        /// <summary>
        /// Builds one entry per input pin. An unconnected pin gets NoSource with instance id 0xFE,
        /// a connected pin gets the source lane type and the output pin's InstanceID cast to byte,
        /// and every entry carries the pin's inversion flag.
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

                    connectedPinType = GetConnectedFunctionType(connectedFb);

                    // Get the connected instanceId
                    instanceID = (byte)connectedOutputPin.InstanceID;
                }


                var pinConnectionInformation = new PinConnectionInformation(connectedPinType, instanceID, currentInputPin.IsInverted);
                data.SetPinConnectInformation(pinConnectionInformation, i);
            }

            return data;
        }


        protected override InputPinVM CreateInputPinVm(string inputPinLabel)
        {
            return new InputPinVmV10(this, inputPinLabel);
        }

        protected override OutputPinVM CreateOutputPinVm(string outputPinLabel)
        {
            return new OutputPinVmV10(this, outputPinLabel);
        }
    }
}
