using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;

namespace ZalveLia.JALRITO.ClientBase.Rmdd
{
    /// <summary>
    /// The data memory of a resource as the run-mode download keeps it: what is allocated and
    /// used, and how much room is left for variables added while the controller runs.
    /// </summary>
    public interface ICcwRmddDataMemoryInfo
    {
        uint DataSpaceAllocatedSize { get; }

        uint DataSpaceUsage { get; }

        uint TemporaryDataSpaceUsage { get; }

        uint MaxTemporaryVariablesSize { get; }

        uint MaxUserVariablesSize { get; }

        uint BiggestFreeContinuousUserVariableBlockSize { get; }
    }

    /// <summary>
    /// Gives the run-mode download's memory figures of a resource, or null where it has none.
    /// </summary>
    public interface ICcwRmddMemoryInfoProvider
    {
        ICcwRmddDataMemoryInfo GetResourceDataMemoryInfo(IAcfResource resource);
    }

    /// <summary>
    /// Service type under which the run-mode download offers its memory figures (no file gives
    /// its GUID: this one is new).
    /// </summary>
    [Guid("ef1f271c-82f4-4623-8788-333d5a6578f4")]
    public interface SCcwRmddMemoryInfoProvider
    {
    }
}
