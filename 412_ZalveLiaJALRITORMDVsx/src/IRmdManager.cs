using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.JALRITO.RMD.Vsx
{
    /// <summary>
    /// Keeps the run-mode-download state of a controller project: whether the project has to be
    /// rebuilt before a run-mode download. A controller project hands it out as a service
    /// (IServiceProvider.GetService(typeof(IRmdManager))).
    /// </summary>
    public interface IRmdManager
    {
        /// <summary>Tells whether the project must be rebuilt before a run-mode download.</summary>
        bool IsRebuildNeeded(IIsa5Library library);

        /// <summary>Records that the project must be rebuilt (its transient cache is stale).</summary>
        void SetNeedToRebuild(IIsa5Library library);
    }
}
