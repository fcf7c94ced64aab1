/*
 * Selects whether a fault log is formatted for display or for export.
 */
namespace TORLELIX.ModelInterface.Common
{
    public enum FaultLogFormatType
    {
        Display,
        Export
    }
}
