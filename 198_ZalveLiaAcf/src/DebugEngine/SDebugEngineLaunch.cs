namespace ZalveLia.Acf.DebugEngine
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Service type under which the debug engine's package offers IDebugEngineLaunch (no file
    /// gives its GUID: this one is new).
    /// </summary>
    [Guid("91a2d984-510a-4e79-915c-45a3204e7426")]
    public interface SDebugEngineLaunch
    {
    }
}
