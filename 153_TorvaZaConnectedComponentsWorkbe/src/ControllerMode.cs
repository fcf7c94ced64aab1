/*
 * Unknown is 0, the default of an unset field; Run and Program follow as 1 and 2.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration for what would be the controller mode  could be 
    /// </summary>
    public enum ControllerMode
    {
        Unknown = 0,
        Run,
        Program
    }
}
