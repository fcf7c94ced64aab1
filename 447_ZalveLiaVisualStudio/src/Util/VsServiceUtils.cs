using System;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.VisualStudio.Util
{
    /// <summary>
    /// Services of the development environment that hosts the packages.
    /// </summary>
    public static class VsServiceUtils
    {
        /// <summary>
        /// Asks the environment's global service provider for a service; null when the
        /// environment does not offer it.
        /// </summary>
        public static object GetGlobalService(Type serviceType)
        {
            return Package.GetGlobalService(serviceType);
        }
    }
}
