/*
 * Holds scan tasks: adds and removes them, fetches one by type through GetScanTask, and cleans up.
 */
using TORLELIX.ModelInterface.Comms;

namespace TORLELIX.ModelInterface.ScannerTask
{
    public interface IMonitorTaskManager
    {
        T GetScanTask<T>() where T : IScanItemTask;

        void AddScannerTask(IScanItemTask taskItem);
        void RemoveScannerTask(
            IScanItemTask taskItem);

        void CleanUp();
    }
}
