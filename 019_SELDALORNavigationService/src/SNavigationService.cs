namespace SELDALOR.NavigationService
{
    /// <summary>
    /// Service type under which the package registers the global INavigationService.
    /// </summary>
    public interface SNavigationService
    {
    }
}
