/*
 * Severity levels Warning, Error and Information, with fixed values 0, 1 and 2.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    internal enum Status
    {
        Warning = 0,
        Error = 1,
        Information = 2
    }
}
