namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Service type under which the settings package offers ISettingsService in the shell.
    /// </summary>
    public interface SSettingsService
    {
    }
}
