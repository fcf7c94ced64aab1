using System;

using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This interface is a server-side interface to the IBridgedObject.  It is used by the
    /// CCWBridge.
    /// </summary>
    public interface IBridgedObjectServer : IBridgedObject, IDisposable
    {
        /// <summary>
        /// Event that is fired when the server receives a call to commit a new value
        /// for the object tree.
        /// </summary>
        event Action<object> NotifyServerCommit;

        /// <summary>
        /// Called by the server to commit a new value for the object tree that the client
        /// is maintaining a copy of.
        /// </summary>
        void Commit(object objectTree);
    }
}
