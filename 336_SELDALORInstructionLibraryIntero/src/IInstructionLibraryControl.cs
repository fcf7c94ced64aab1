namespace SELDALOR.InstructionLibrary.Interop
{
    /// <summary>
    /// An instruction library control created by <see cref="IInstructionLibraryService"/>; hosts
    /// cast it to the UI element that they place in their toolbox.
    /// </summary>
    public interface IInstructionLibraryControl
    {
    }
}
