/*
 * Holds the memory settings: the temporary variable size and a reserve space size chosen from a
 * fixed set.
 */
using System.ComponentModel;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory
{
    public interface IMicro800MemorySettings
    {
        ushort TempVariableSize { get; set; }

        RmcReserveSpaceSize RMCReserveSpace { get; set; }
    }   // IMicro800MemorySettings

    /// <summary>
    /// Each member's value equals the number in its Description attribute. For example, Medium is
    /// 4096 and its description reads 4096, so casting and reading the description give the same
    /// figure.
    /// </summary>
    public enum RmcReserveSpaceSize : uint
    {
        [Description("0")]
        None = 0,
        [Description("2048")]
        Small = 2048,
        [Description("4096")]
        Medium = 4096,
        [Description("8192")]
        Large = 8192,
        [Description("16384")]
        LargeMemory = 16384
    }
}
