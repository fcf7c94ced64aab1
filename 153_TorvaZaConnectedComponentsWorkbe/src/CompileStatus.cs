/*
 * UpToDate is 0, so a default CompileStatus value reads as up to date.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Indicating the CCW Solution compilation status.
    /// </summary>
    public enum CompileStatus
    {
        UpToDate,
        NotUpToDate,
    }
}
