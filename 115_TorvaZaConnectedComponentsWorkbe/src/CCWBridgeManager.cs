using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;

using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using EnvDTE80;
using EnvDTE;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWSingletons
{
    /// <summary>
    /// CCW Bridge Manager
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Singleton class, cannot dispose")]
    public class CCWBridgeManager : ICCWBridgeManager, ICCWBridgeManagerServer
    {
        #region Constructor / singleton / Provide bridging services

        /// <summary>
        /// Provides static initializataion.
        /// </summary>
        /// <remarks>
        /// Static initializataion used to ensure thread-safeness.
        /// </remarks>
        static CCWBridgeManager()
        {
            // The type initializer runs once per AppDomain, so at most one instance is created and
            // it registers itself with CCWSingleton as it is built.
            Instance = new CCWBridgeManager();
        }

        /// <summary>
        /// Gets the Service Provider.
        /// </summary>
        /// <value>The Service Provider.</value>
        public ServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Gets the Error List Provider
        /// </summary>
        public ErrorListProvider ErrorListProvider { get; private set; }

        /// <summary>
        /// Recursion is allowed so that a thread already holding this lock can enter it again.
        /// </summary>
        private readonly ReaderWriterLockSlim lock_ = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Each key maps to one bridged object. Replacing an entry through AddBridgedObject
        /// disposes the previous object.
        /// </summary>
        private Dictionary<string, IBridgedObject> dataDict_ = new Dictionary<string, IBridgedObject>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CCWBridgeManager"/> class from being created.
        /// </summary>
        /// 
        private CCWBridgeManager()
        {
            // When no DTE is available, both providers stay null and this instance is not
            // registered with CCWSingleton.
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            if (dte != null)
            {
                DTE2 dte2 = dte as DTE2;
                ServiceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte2);
                ErrorListProvider = new ErrorListProvider(ServiceProvider);
                // The same instance is registered under both the client key and the server key, so
                // both lookups return this object.
                CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_CCWBridgeManager, this);
                CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_CCWBridgeManagerServer, this);
            }
        }

        /// <summary>
        /// Gets singleton instance of <see cref="CCWBridgeManager"/>.
        /// </summary>
        /// <returns>Singleton instance of <see cref="CCWBridgeManager"/>.</returns>
        public static CCWBridgeManager Instance { get; private set; }

        /// <summary>
        /// Gets a value.
        /// </summary>
        /// <param name="key">Key to value to retrieve.</param>
        /// <returns>Value to retrive.</returns>
        public object GetValue(string key)
        {
            // An unknown key gives null, and so does a stored null value. Callers cannot tell the
            // two cases apart.
            object value = null;
            this.lock_.EnterReadLock();
            try
            {
                if(this.dataDict_.ContainsKey(key))
                {
                    // Reading Object can run a delegate getter while this read lock is held.
                    value = this.dataDict_[key].Object;
                }
            }
            finally
            {
                this.lock_.ExitReadLock();
            }
            return value;
        }

        /// <summary>
        /// Sets a value
        /// </summary>
        /// <param name="key">Key to associate with the value.</param>
        /// <param name="value">Value to set.</param>
        public void SetValue(string key, object value)
        {
            // The first set for a key creates a cached object. Later sets reuse that object, so
            // its existing subscribers keep getting notified.
            IBridgedObject bridgedObject = null;
            this.lock_.EnterWriteLock();
            try
            {
                this.dataDict_.TryGetValue(key, out bridgedObject);

                if (bridgedObject == null)
                {
                    bridgedObject = new BridgedObjectCached(value);
                    this.dataDict_[key] = bridgedObject;
                }
                else
                {
                    // The cached setter raises client notifications on this thread while this write
                    // lock is still held.
                    bridgedObject.Object = value;
                }
            }
            finally
            {
                // The write lock is released even if the setter throws.
                this.lock_.ExitWriteLock();
            }
        }

        /// <summary>
        /// Commit a value
        /// </summary>
        /// <param name="key">Key to associate with the value</param>
        /// <param name="value">Value to commit</param>
        public void Commit(string key, object value)
        {
            // Commit does nothing if the key is unknown or the object does not accept server
            // commits.
            IBridgedObject bridgedObject = GetBridgedObject(key);
            if (bridgedObject != null)
            {
                IBridgedObjectServer bridgedObjectServer = bridgedObject as IBridgedObjectServer;
                if (bridgedObjectServer != null)
                {
                    bridgedObjectServer.Commit(value);
                }
            }
        }

        /// <summary>
        /// Trigger a subscriber to be notified with the latest value.
        /// </summary>
        /// <param name="key">Key for the subscriber's callback to invoke.</param>
        public void Update(string key)
        {
            IBridgedObject bridgedObject = GetBridgedObject(key);
            if (bridgedObject != null)
            {
                // Update re-sends the current value to client subscribers. Nothing is stored.
                bridgedObject.Update();
            }
        }

        /// <summary>
        /// Add a bridged object / notify server commit to bridge manager.
        /// </summary>
        /// <param name="key">Key to for bridge object.</param>
        /// <param name="bridgedObj">Bridged object to add.</param>
        /// <param name="notifyServerCommit">Notify server commit listener to add.</param>
        public void AddBridgedObject(string key, IBridgedObject bridgedObj, Action<object> notifyServerCommit)
        {
            this.lock_.EnterWriteLock();

            // The old object is disposed, and its subscribers are not carried over to the new
            // object.
            if(this.dataDict_.ContainsKey(key))
            {
                this.dataDict_[key].Dispose();
                this.dataDict_.Remove(key);
            }

            if(notifyServerCommit != null)
            {
                IBridgedObjectServer bridgedObjectServer = bridgedObj as IBridgedObjectServer;
                if(bridgedObjectServer == null)
                {
                    // The lock is released here because the throw skips the exit at the end of the
                    // method. The key stays removed and nothing is added.
                    this.lock_.ExitWriteLock();
                    throw new NotSupportedException("Unable to add server commit notification to IBridgeObject");
                }
                // The handler is attached before the object is published under the key.
                bridgedObjectServer.NotifyServerCommit += notifyServerCommit;
            }

            this.dataDict_[key] = bridgedObj;
            this.lock_.ExitWriteLock();
        }

        private IBridgedObject GetBridgedObject(string key)
        {
            // This takes the read lock, so it excludes threads that hold the write lock.
            this.lock_.EnterReadLock();
            try
            {

                if (this.dataDict_.ContainsKey(key))
                {
                    return this.dataDict_[key];
                }
            }
            finally
            {
                this.lock_.ExitReadLock();
            }

            return null;
        }

        /// <summary>
        /// Subscribe to bridge my data
        /// </summary>
        /// <param name="key">Key for the client to subscribe under</param>
        /// <param name="changed">Delegate to set</param>
        /// <returns>Success</returns>
        public bool Subscribe(string key, Action<object> changed)
        {
            // GetBridgedObject takes the read lock while this monitor is held.
            lock (this.lock_)
            {
                IBridgedObject bridgedObject = GetBridgedObject(key);
                if (bridgedObject != null)
                {
                    // If the key is unknown, the handler is dropped, and a later AddBridgedObject
                    // for that key will not pick it up.
                    bridgedObject.NotifyClientChanged += changed;
                }
                // The result is false on every path, whether or not the handler was attached.
                return false;
            }
        }

        /// <summary>
        /// Unsubscribe from bridged object.
        /// </summary>
        /// <param name="key">Key to subscribed under</param>
        /// <param name="changed">Delegate to unsub from</param>
        /// <returns>Success</returns>
        public bool Unsubscribe(string key, Action<object> changed)
        {
            lock (this.lock_)
            {
                IBridgedObject bridgedObject = GetBridgedObject(key);
                if (bridgedObject != null)
                {
                    bridgedObject.NotifyClientChanged -= changed;
                }
                // The result is false on every path.
                return false;
            }
        }
        #endregion
    }
}
