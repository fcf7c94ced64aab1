/*
 * A single entry point that generates a report and takes no arguments.
 */
namespace TORLELIX.ModelInterface.Reporting
{
    public interface IReportingManager
    {
        void GenerateReport();
    }
}
