namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    /// <summary>
    /// Service type under which the project organizer package offers IPVcPrjOrgService in the shell.
    /// </summary>
    public interface SPVcPrjOrgService
    {
    }
}
