/*
 * Declares lookups that return function block definitions by lane and id, by category and input
 * wiring, or by muting settings, plus unique id derivation and style data for the LLA and LLB
 * lanes.
 */
using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    public interface ISafetyFunctionDefinition
    {
        IFunctionBlock GetSMFDefinition(byte uniqueId);
        IFunctionBlock GetSMFDefinition(FunctionBlockCategory fbCategory, InputsType type);
        IFunctionBlock GetMutingDefinition(MuteType muteType, OverrideOptions overrideStatus, InputsType OverrideInputType);
        List<InputsType> GetInputsTypes(FunctionBlockCategory fbCategory);
        IFunctionBlock GetLLADefinition(byte uniqueId);
        IFunctionBlock GetLLBDefinition(byte typeId);
        IFunctionBlock GetSOFDefinition(byte typeId);
        IFunctionBlock GetFunctionBlockDefinition(SafetyFunctionLane lane, byte id);
        /// <summary>
        /// Combines a base id with nesting and inversion flags into a byte id; the LLB form takes
        /// the same four arguments.
        /// </summary>
        byte GetLLAUniqueId(byte uniqueId, bool isNested, bool isInputInverted, bool isOutputInverted);
        byte GetLLBUniqueId(byte uniqueId, bool isNested, bool isInputInverted, bool isOutputInverted);
        LogicFBStyleStruct GetLogicLLAStyleStruct(byte uniqueId);
        LogicFBStyleStruct GetLogicLLBStyleStruct(byte uniqueId);
    }
}
