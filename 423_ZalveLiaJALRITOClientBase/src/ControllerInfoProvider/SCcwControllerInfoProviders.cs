using System.Runtime.InteropServices;

namespace ZalveLia.JALRITO.ClientBase.ControllerInfoProvider
{
    /// <summary>
    /// Service type under which the controller information package offers the controller
    /// information of the open project (LocalControllerInfoProvider). No file gives its GUID: this
    /// one is new.
    /// </summary>
    [Guid("0cea6244-ea48-4295-a18f-c04531bd363f")]
    public interface SCcwLocalControllerInfoProvider
    {
    }

    /// <summary>
    /// Service type under which the controller information package offers the controller
    /// information read from an import file (ImportControllerInfoProvider). No file gives its
    /// GUID: this one is new.
    /// </summary>
    [Guid("bdae6b74-1d86-49a6-8b85-8c0c3bf63fc3")]
    public interface SCcwImportControllerInfoProvider
    {
    }
}
