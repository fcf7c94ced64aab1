using System;
using System.Linq;

namespace ZalveLia.Acf
{
    /// <summary>
    /// See <see cref="IAcfServiceProviderElement"/>
    /// </summary>
    [Serializable]
    public class AcfServiceProviderElement : AcfElement, IAcfAlternateServiceProviderElement
    {
        /// <summary>
        /// <see cref="IAcfAlternateServiceProviderElement.AlternateServiceProvider"/>
        /// </summary>
        public IServiceProvider AlternateServiceProvider
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IServiceProvider.GetService(Type)"/>.
        /// </summary>
        /// <remarks>
        /// This part will delegate this service to its parent,
        /// Otherwise, returns the typed service.
        /// </remarks>
        /// <param name="serviceType"><see cref="Type"/> of the requested service.</param>
        /// <returns>The requested service, or <see langword="null"/> if the service is not available.</returns>
        public T GetService<T>() where T : class
        {
            return GetService(typeof(T)) as T;
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                return null;
            }

            // Lookup order: custom service, then this element itself, then the alternate provider,
            // then the parent. The first non-null answer wins.
            object result = GetServiceCustomCore(serviceType);
            if (result != null)
            {
                return result;
            }

            if (IsSelfServiceAvailable(serviceType))
            {
                return this;
            }

            result =  GetServiceFromAlternateServiceProvider(serviceType);
            if (result != null)
            {
                return result;
            }

            return GetServiceFromParent(serviceType);
        }

        /// <summary>
        /// Determines whether the specified service type is available.
        /// </summary>
        /// <param name="serviceType">Type of the service to be judged.</param>
        /// <returns>True if the specified service type is available; otherwise, false.</returns>
        protected virtual Boolean IsSelfServiceAvailable(Type serviceType)
        {
            // The element serves any type it implements or derives from.
            return serviceType.IsAssignableFrom(GetType());
        }

        /// <summary>
        /// Gets the part owned service.
        /// </summary>
        /// <param name="serviceType"><see cref="Type"/> of the requested service.</param>
        /// <returns>The requested service, or <see langword="null"/> if the service is not available.</returns>
        protected virtual object GetServiceCustomCore(Type serviceType)
        {
            return null;
        }

        /// <summary>
        /// Gets the service from alternate service provider.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>The requested service, or <see langword="null"/> if the service is not available.</returns>
        protected object GetServiceFromAlternateServiceProvider(Type serviceType)
        {
            if (AlternateServiceProvider == null)
            {
                return null;
            }
            return AlternateServiceProvider.GetService(serviceType);
        }

        /// <summary>
        /// Gets the service from parent.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>The requested service, or <see langword="null"/> if the service is not available.</returns>
        protected object GetServiceFromParent(Type serviceType)
        {
            IAcfElement parent = Parent;
            if (parent == null)
            {
                return null;
            }
            // The search stops at a parent that is not a service provider.
            if (!(parent is IServiceProvider))
            {
                return null;
            }
            // The parent repeats the same chain, so the search walks up the tree until something
            // answers.
            return ((IServiceProvider)parent).GetService(serviceType);
        }
    }
}
