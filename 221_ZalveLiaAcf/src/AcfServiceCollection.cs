/*
 * Exposes IServiceContainer registration publicly on top of AcfService's protected helpers. Each
 * add or remove takes the SyncRoot lock, updates the container through BaseAddService or
 * BaseRemoveService, and then calls the matching overridable hook under the same lock. A subclass
 * can therefore track changes without another thread slipping in between the update and the hook.
 * Both hooks do nothing by default.
 */
using System;
using System.ComponentModel.Design;

namespace ZalveLia.Acf
{
    public class AcfServiceCollection : AcfService, IServiceContainer
    {
        protected AcfServiceCollection(IServiceProvider parentProvider) : base(parentProvider) { }

        /// <summary>
        /// Called only after the container accepted the change; if registering throws, as
        /// ServiceContainer does for a type already registered, the hook is skipped.
        /// </summary>
        protected virtual void OnAddServiceCore(Type serviceType) { }
        /// <summary>
        /// Runs while SyncRoot is held, so other adds and removes on this object wait until it
        /// returns.
        /// </summary>
        protected virtual void OnRemoveServiceCore(Type serviceType) { }

        #region IServiceContainer

        /// <summary>
        /// <see cref="System.ComponentModel.Design.IServiceContainer"/>
        /// </summary>
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                // Monitor locks are reentrant, so the callback overload of BaseAddService entering
                // SyncRoot again on this same thread does not deadlock.
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                // promote is passed through unchanged; its effect depends on the container behind
                // this object.
                BaseAddService(serviceType, callback, promote);
                OnAddServiceCore(serviceType);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        /// <summary>
        /// <see cref="System.ComponentModel.Design.IServiceContainer"/>
        /// </summary>
        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                BaseAddService(serviceType, callback);
                OnAddServiceCore(serviceType);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        /// <summary>
        /// <see cref="System.ComponentModel.Design.IServiceContainer"/>
        /// </summary>
        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                // The instance overloads of BaseAddService take no lock of their own, so this lock
                // is what orders them against other changes made through these methods.
                BaseAddService(serviceType, serviceInstance, promote);
                OnAddServiceCore(serviceType);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        /// <summary>
        /// <see cref="System.ComponentModel.Design.IServiceContainer"/>
        /// </summary>
        public void AddService(Type serviceType, object serviceInstance)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                // Same order as the other overloads: register first, then notify, all within one
                // hold of the lock.
                BaseAddService(serviceType, serviceInstance);
                OnAddServiceCore(serviceType);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        /// <summary>
        /// <see cref="System.ComponentModel.Design.IServiceContainer"/>
        /// </summary>
        public void RemoveService(Type serviceType, bool promote)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                // Removal mirrors adding: the container drops the type before the hook runs, so
                // inside the hook the entry is already gone from the container.
                BaseRemoveService(serviceType, promote);
                OnRemoveServiceCore(serviceType);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        /// <summary>
        /// <see cref="System.ComponentModel.Design.IServiceContainer"/>
        /// </summary>
        public void RemoveService(Type serviceType)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                BaseRemoveService(serviceType);
                OnRemoveServiceCore(serviceType);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }
        #endregion
    }
}
