namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Finds the installed firmware flash tool (185's ControlFlashPathProvider).
    /// </summary>
    public interface IControlFlashPathProvider
    {
        /// <summary>
        /// Full path of the tool's executable, empty when it is not installed; its folder holds
        /// the firmware kits.
        /// </summary>
        string ControlFlashExecutablePath { get; }
    }
}
