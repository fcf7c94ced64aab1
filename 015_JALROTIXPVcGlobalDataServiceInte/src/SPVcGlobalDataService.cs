namespace JALROTIX.PVcGlobalDataService.Interfaces
{
    /// <summary>
    /// Service type under which the panel bridge package offers IPVcGlobalDataService in the shell.
    /// </summary>
    public interface SPVcGlobalDataService
    {
    }
}
