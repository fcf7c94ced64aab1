/*
 * Scan task that calls GoOffline on the online session passed as state when that session reports
 * it is not connected; any other state object is ignored.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;

namespace TORLELIX.Communication.ScanTask
{
    class IsConnectedTask : IScanItemTask
    {
        #region IScanItemTask Implementation
        public void Execute(object obj)
        {
            IOnlineSession session = obj as IOnlineSession;
            if (session != null)
            {
                if (!session.IsConnected)
                {
                    session.GoOffline();
                }
            }
        }

        public string Name { get { return GetType().Name; } }
        #endregion
    }
}
