namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// Counts and offsets of a module's inputs, outputs, status and control words.
    /// </summary>
    public interface IModuleChannel
    {
        byte NumOfInputs { get; }
        byte InputsOffset { get; }
        byte NumOfInputConfigGrps { get; }
        byte NumOfOutputs { get; }
        byte OutputsOffset { get; }
        byte NumOfOutputConfigGrps { get; }
        byte NumOfStatus { get; }
        byte StatusOffset { get; }
        byte NumOfControls { get; }
        byte ControlOffset { get; }
        byte NumOfUnusedInputs { get; }
        byte NumOfUnusedOutputs { get; }
    }
}
