namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// An Universal Plug trim pot exension data element.
    /// </summary>
    public interface IUPTrimPot : IUPModule
    {
        /// <summary>
        /// Gets the number of available trim pots.
        /// </summary>
        int NumInputChan
        {
            // For a trim pot module, this count is the number of pots, not the number of I/O
            // channels.
            get;
        }
    }
}
