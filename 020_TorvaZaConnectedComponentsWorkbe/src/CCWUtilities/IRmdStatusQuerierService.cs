namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Defines contract for the RMD Status Query Service
    /// </summary>
    public interface IRmdStatusQuerierService
    {
        /// <summary>
        /// Tells whether the RMD state named by this interface is active.
        /// </summary>
        bool IsInRmd();
        bool IsInTestLogic();
        void RefreshButtonIcons();
    }
}
