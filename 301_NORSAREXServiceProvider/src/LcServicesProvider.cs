/*
 * Keeps a registry that maps a type to one registered service object, shared through a single
 * instance that the static constructor creates. A reader-writer lock lets lookups run side by
 * side, while adding, removing and clearing each take exclusive access. Callers register an object
 * under a type, fetch it by the same type, and remove one entry or all of them.
 */
namespace NORSAREX.ServiceProvider
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class LcServicesProvider
    {
        /// <summary>
        /// Keys are typeof(T) at the call site, so Add&lt;IFoo&gt;(foo) followed by
        /// Get&lt;Foo&gt;() returns null.
        /// </summary>
        private readonly Dictionary<Type, object> providers_ = new Dictionary<Type, object>();
        private readonly ReaderWriterLockSlim lock_ = new ReaderWriterLockSlim();

        static LcServicesProvider()
        {
            LcServicesProvider.Instance = new LcServicesProvider();
        }

        private LcServicesProvider()
        {
        }

        public static LcServicesProvider Instance { get; private set; }

        public T GetServiceProvider<T>() where T : class
        {
            var type = typeof(T);
            object provider = null;
            lock_.EnterReadLock();
            if (providers_.ContainsKey(type))
            {
                provider = providers_[type];
            }
            lock_.ExitReadLock();
            // Yields null when nothing is registered for T.
            return (T)provider;
        }

        public void CleanUp()
        {
            lock_.EnterWriteLock();
            if (providers_ != null)
            {
                providers_.Clear();
            }

            lock_.ExitWriteLock();
        }

        public void AddServiceProvider<T>(T provider) where T : class
        {
            var type = typeof(T);
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            lock_.EnterWriteLock();
            try
            {
                // A second registration for the same T throws, so replacing an entry needs
                // RemoveServiceProvider first.
                if (providers_.ContainsKey(type))
                {
                    throw new InvalidOperationException();
                }

                providers_[type] = provider;
            }
            finally
            { 
                lock_.ExitWriteLock();
            }
        }

        public bool RemoveServiceProvider<T>() where T : class
        {
            var type = typeof(T);
            lock_.EnterWriteLock();
            // False when T had no entry.
            bool removeResult = providers_.Remove(type);
            lock_.ExitWriteLock();
            return removeResult;
        }
    }
}
