/*
 * Output kinds where each long name and its one-letter alias share one number, so either name
 * compares equal. Value 5 has three names, and 4 has only X. ToString on a shared value may return
 * any one of its names.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration indicating what the output power supply type of the controller could be 
    /// </summary>
    public enum ControllerOutputType
    {
        // DontCare = 0
        DontCare = 0,

        // Relay = W = 1
        Relay = 1,
        W = 1,

        // Source24 = B = 2
        Source24 = 2,
        B = 2,

        // Sink24 = V = 3
        Sink24 = 3,
        V = 3,

        // Unused = 4
        X = 4,

        // SourceRelay24 = SinkRelay24 = Y = 5
        /// <summary>
        /// SourceRelay24 = 5,
        /// </summary>
        SourceRelay24 = 5,
        /// <summary>
        /// SinkRelay24 = 5,
        /// </summary>
        SinkRelay24 = 5,
        /// <summary>
        /// Y = 5,
        /// </summary>
        Y = 5
    }
}
