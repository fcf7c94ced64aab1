namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Service type under which the firmware flash package offers IFirmwareUpdateService in the shell.
    /// </summary>
    public interface SFirmwareUpdateService
    {
    }
}
