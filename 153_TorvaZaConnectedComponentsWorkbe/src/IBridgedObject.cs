using System;

using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This interface is private to the CCWBridge.  It defines a very simple service for
    /// bridging an object tree for viewing in the project tree or properties panel.
    /// </summary>
    public interface IBridgedObject : IDisposable
    {
        /// <summary>
        /// Event that is fired when the client changes a value in the object.  This event
        /// is fired after the new value is in place.
        /// </summary>
        event Action<object> NotifyClientChanged;

        /// <summary>
        /// Gets the object tree that is being bridged or sets it depending on whether the
        /// instance is on the Client or Server side of the bridge connection.
        /// </summary>
        object Object { get; set; }

        /// <summary>
        /// Notify the bridged object that the server has updated its object tree.
        /// </summary>
        void Update();
    }
}
