namespace SELDALOR.InstructionLibrary.Interop
{
    /// <summary>
    /// The service type under which the instruction library package (313) offers its
    /// <see cref="IInstructionLibraryService"/>; editors (291) ask the service provider for it.
    /// </summary>
    public interface SInstructionLibraryService
    {
    }
}
