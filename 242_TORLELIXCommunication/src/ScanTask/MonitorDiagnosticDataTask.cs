/*
 * Scan task that asks the online session passed as state to monitor its diagnostic data; a state
 * that is not a session is ignored.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;

namespace TORLELIX.Communication.ScanTask
{
    class MonitorDiagnosticDataTask : IScanItemTask
    {
        #region IScanItemTask Implementation

        public void Execute(object obj)
        {
            IOnlineSession session = obj as IOnlineSession;
            if (session != null)
            {
                session.MonitorDiagnosticData();
            }
        }

        public string Name { get { return GetType().Name; } }

        #endregion
    }
}
