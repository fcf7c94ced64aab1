using System;

using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

using Microsoft.VisualStudio.Shell;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This interface provides methods to communicate values and state between the CCW and DCS
    /// Addins.
    /// </summary>
    public interface ICCWBridgeManager
    {
        /// <summary>
        /// Returns the service provider for this execution environment.
        /// </summary>
        ServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Gets the current value of a bridged object.  Returns null if no object for this
        /// key has been Commit'd yet.
        /// </summary>
        /// <param name="key">
        /// The key is of the format "[owner]:[service] [type] [accessor]:[args].owner"
        /// </param>
        /// <returns>The bridged object or null if it hasn't been created or published yet.</returns>
        object GetValue(string key);

        /// <summary>
        /// Publishes the object to the other end of the bridged connection or sets an unpublished
        /// value locally if the other side hasn't demanded it yet.
        /// </summary>
        /// <param name="key">
        /// The key is of the format "[owner]:[service] [type] [accessor]:[args].owner"
        /// </param>
        /// <param name="value">
        /// The object can be any managed type.  However, if the object is transmitted across
        /// the bridge by value, then it must be marked as a serializable type.
        /// </param>
        void Commit(string key, object value);

        /// <summary>
        /// Notifies the serving side that the value associated with this key has changed and
        /// publishes a new value.
        /// </summary>
        /// <param name="key">
        /// The key is of the format "[owner]:[service] [type] [accessor]:[args].owner"
        /// </param>
        void Update(string key);

        /// <summary>
        /// Subscribes to the commit event on the specified key and binds a new record
        /// in the registry the CCW Bridge may have to retain in order to marshal the connection
        /// or request the value.
        /// </summary>
        /// <param name="key">
        /// The key is of the format "[owner]:[service] [type] [accessor]:[args].owner"</param>
        /// <param name="changed">
        /// An event handler that consumes the commit event published by the service provider
        /// and does something about it.
        /// </param>
        /// <returns>
        /// True if the value was known when subscribing. False otherwise.
        /// </returns>
        bool Subscribe(string key, Action<object> changed);

        /// <summary>
        /// Unsubscribes from the commit event and removes the binding. 
        /// </summary>
        /// <param name="key">
        /// The key is of the format "[owner]:[service] [type] [accessor]:[args].owner"
        /// </param>
        /// <param name="changed">
        /// The handler that previously consumed the commit event published by the service provider.
        /// </param>
        /// <returns>
        /// True if the subscription was known to exist prior to the unsubscription.
        /// </returns>
        bool Unsubscribe(string key, Action<object> changed);
    }

    /// <summary>
    /// Interface to the server side of the CCW Bridge
    /// </summary>
    public interface ICCWBridgeManagerServer: ICCWBridgeManager
    {
        /// <summary>
        /// Registers a bridged object with the server (CCW) side of the bridge.
        /// </summary>
        /// <param name="key">The service key</param>
        /// <param name="bridgedObj">The service object</param>
        /// <param name="notifyServerCommit">An event that is fired when the server side has access to
        /// the value</param>
        void AddBridgedObject(string key, IBridgedObject bridgedObj, Action<object> notifyServerCommit);

        /// <summary>
        /// This version of commit sets a value on the server side and doesn't look for an existing
        /// registered service given that key
        /// </summary>
        /// <param name="key">The key for this value</param>
        /// <param name="value">The value</param>
        void SetValue(string key, object value);
    }
}
