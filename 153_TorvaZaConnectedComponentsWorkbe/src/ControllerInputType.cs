/*
 * Input supply kinds where each long name and its one-letter alias share one value, so AC equals
 * A, DC_24 equals Q and DC_12_24 equals D; DontCare is 0, the default of an unset field.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration indicating what the input power supply type of the controller could be 
    /// </summary>
    public enum ControllerInputType
    {
        // DontCare = 0
        DontCare = 0,

        /// <summary>
        /// AC = A = 1
        /// </summary>
        AC = 1,
        A = 1,

        /// <summary>
        /// DC_24 = Q = 2
        /// </summary>
        DC_24 = 2,
        Q = 2,

        /// <summary>
        /// DC_12_24 = D = 3
        /// </summary>
        DC_12_24 = 3,
        D = 3
    }
}
