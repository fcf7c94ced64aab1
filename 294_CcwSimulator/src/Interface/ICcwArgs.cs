/*
 * Read-only settings: edition, version-match flag, timer limit, controller catalog and process id.
 */
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
    public interface ICcwArgs
    {
        CcwEdition Edition { get; }
        bool IsCcwVersionMatch { get; }
        CcwStandardLimitation CcwStandardTimerLimit { get; }
        string CcwControllerCatalog { get; }
        int CcwProcessId { get; }
    }
}
