/*
 * Provides a service provider whose registrations live in an IServiceContainer. That container is
 * the parent itself when the parent is one, or else a new ServiceContainer chained to the parent.
 * A lookup by type answers with this object when it already is of the requested type, and
 * otherwise falls to the overridable GetServiceCore, which by default asks the container and,
 * through it, the parent. The generic GetService tries an identifier-based hook first, and both it
 * and the callback registrations run under the SyncRoot lock.
 */
using System;
using System.ComponentModel.Design;

namespace ZalveLia.Acf
{
    public class AcfService : AcfPart, IAcfPart, IServiceProvider
    {
        IServiceContainer _serviceContainer;
        
        protected AcfService(IServiceProvider parentProvider)
        {
            // When the parent already is a container, registrations made here go straight into it
            // and are seen by everything sharing that parent.
            _serviceContainer = parentProvider as IServiceContainer;
            if (_serviceContainer == null)
            {
                _serviceContainer =  new ServiceContainer(parentProvider);
            }
        }

        protected virtual object GetServiceCore(Guid iid, Guid clsid)
        {
            // By default there is no identifier lookup, so GetService<IT> falls back to the lookup
            // by type.
            return null;
        }

        protected virtual object GetServiceCore(Type serviceType)
        {
            return _serviceContainer.GetService(serviceType);
        }

        /// <summary>
        /// call GetService except that the service type is of interface type
        /// </summary>
        public IT GetService<IT>(Type serviceType) where IT : class
        {
            if (serviceType == null)
                return null;

            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                // Example: GetService<IFoo>(typeof(Bar)) passes IFoo's GUID and Bar's GUID; a null
                // from the hook falls to GetService(typeof(Bar)), and a result that is not an IFoo
                // comes back as null.
                return (GetServiceCore(typeof(IT).GUID, serviceType.GUID) ?? GetService(serviceType)) as IT;
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        protected void BaseAddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                _serviceContainer.AddService(serviceType, callback, promote);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        protected void BaseAddService(Type serviceType, ServiceCreatorCallback callback)
        {
            bool lockTaken = false;
            object gate = null;
            try
            {
                System.Threading.Monitor.Enter(gate = SyncRoot, ref lockTaken);
                _serviceContainer.AddService(serviceType, callback);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        protected void BaseAddService(Type serviceType, object serviceInstance, bool promote)
        {
            _serviceContainer.AddService(serviceType, serviceInstance, promote);
        }

        protected void BaseAddService(Type serviceType, object serviceInstance)
        {
            _serviceContainer.AddService(serviceType, serviceInstance);
        }

        protected void BaseRemoveService(Type serviceType, bool promote)
        {
            _serviceContainer.RemoveService(serviceType, promote);
        }

        protected void BaseRemoveService(Type serviceType)
        {
            _serviceContainer.RemoveService(serviceType);
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == null)
                return null;

            // Asking for a type this object already is, such as IServiceProvider, yields this
            // object rather than any entry in the container.
            if (serviceType.IsInstanceOfType(this))
                return this;
            
            return GetServiceCore(serviceType);
        }
    }
}
