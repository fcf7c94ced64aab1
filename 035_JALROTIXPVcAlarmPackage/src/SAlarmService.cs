using System.Runtime.InteropServices;

namespace JALROTIX.PVcAlarmPackage
{
    /// <summary>
    /// Service type under which the alarm package offers IAlarmService in the shell.
    /// </summary>
    [Guid("f5cebb71-8aab-4086-9ff2-626d0156f32f")]
    public interface SAlarmService
    {
    }
}
