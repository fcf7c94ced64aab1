using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Internal.Control
{
    /// <summary>
    /// The images built on this machine for a resource: the latest build and the one before it.
    /// </summary>
    public interface IIsa5CompiledImageInfoProvider
    {
        IIsa5ResourceImageInfo GetLocalCompiledImageInfo(IAcfResource resource);

        IIsa5ResourceImageInfo GetPreviousLocalCompiledImageInfo(IAcfResource resource);
    }

    /// <summary>
    /// The image of a resource that runs on the controller.
    /// </summary>
    public interface IIsa5RunningImageInfoProvider
    {
        IIsa5ResourceImageInfo GetControllerRunningImageInfo(IAcfResource resource);
    }

    /// <summary>
    /// The image of a resource that the controller keeps stored.
    /// </summary>
    public interface IIsa5StoredImageInfoProvider
    {
        IIsa5ResourceImageInfo GetControllerStoredImageInfo(IAcfResource resource);
    }

    /// <summary>
    /// Service types under which the engine's package offers the three providers (no file gives
    /// their GUIDs: these are new).
    /// </summary>
    [Guid("12359ce6-f868-4c64-b100-01646a6e0c02")]
    public interface SIsa5CompiledImageInfoProvider
    {
    }

    [Guid("a747376c-98ab-42dc-b8fa-d886c3a4f630")]
    public interface SIsa5RunningImageInfoProvider
    {
    }

    [Guid("84e45513-c810-4589-82c5-28c9f6f41e22")]
    public interface SIsa5StoredImageInfoProvider
    {
    }
}
