namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using ZalveLia.Acf.Core.Authoring;

    /// <summary>
    /// Service and sub-part look-ups on the ACF model. A service is asked of the nearest service
    /// provider of an element's parent chain (an IAcfServiceProviderElement answers for itself and
    /// its parents), going further up while no provider answers.
    /// </summary>
    public static class AcfVsxUtility
    {
        /// <summary>The provider's service, or null when there is no provider.</summary>
        public static object GetServiceFromProvider(IServiceProvider serviceProvider, Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            return serviceProvider != null ? serviceProvider.GetService(serviceType) : null;
        }

        public static T GetServiceFromProvider<T>(IServiceProvider serviceProvider) where T : class
        {
            return GetServiceFromProvider(serviceProvider, typeof(T)) as T;
        }

        /// <summary>
        /// The service from the first provider in the element's parent chain, the element itself
        /// first, that answers it; null when none does.
        /// </summary>
        public static object GetServiceFromElement(IAcfElement element, Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            for (IAcfElement current = element; current != null; current = current.Parent)
            {
                IServiceProvider provider = current as IServiceProvider;
                object service = provider != null ? provider.GetService(serviceType) : null;
                if (service != null)
                {
                    return service;
                }
            }
            return null;
        }

        public static T GetServiceFromElement<T>(IAcfElement element) where T : class
        {
            return GetServiceFromElement(element, typeof(T)) as T;
        }

        /// <summary>An element is asked through its parent chain, another part only by itself.</summary>
        public static object GetServiceFromPart(IAcfPart part, Type serviceType)
        {
            IAcfElement element = part as IAcfElement;
            return element != null
                ? GetServiceFromElement(element, serviceType)
                : GetServiceFromProvider(part as IServiceProvider, serviceType);
        }

        /// <summary>
        /// The part itself when it is a T, else its nearest ancestor that is one, else the T service
        /// of its provider chain; null when none is found.
        /// </summary>
        public static T FindSubpart<T>(IAcfPart part) where T : class, IAcfPart
        {
            if (part == null)
            {
                return null;
            }
            for (IAcfElement current = part as IAcfElement; current != null; current = current.Parent)
            {
                T found = current as T;
                if (found != null)
                {
                    return found;
                }
            }
            return (part as T) ?? GetServiceFromPart(part, typeof(T)) as T;
        }

        /// <summary>
        /// Searches the selection from its most precise object (the element) to the widest (the
        /// solution), each with FindSubpart.
        /// </summary>
        public static T FindSubpart<T>(IAcfSelection selection) where T : class, IAcfPart
        {
            if (selection == null)
            {
                return null;
            }
            object[] candidates =
            {
                selection.Element, selection.Pou, selection.Resource, selection.Configuration,
                selection.Library, selection.CamProject, selection.Project, selection.Solution, selection.Node
            };
            foreach (object candidate in candidates)
            {
                T found = FindSubpart<T>(candidate as IAcfPart);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
