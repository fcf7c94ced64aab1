namespace ZalveLia.DotNet.Util
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// Looks a resource string up in an alternate resource assembly (a replacement translation
    /// named in configuration), under the same resource set name as the local one.
    /// </summary>
    public static class ResourceString
    {
        private static readonly Dictionary<string, ResourceManager> _managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// The string of the key in the resource set of the alternate assembly; the fallback when
        /// that assembly, set or key is not there.
        /// </summary>
        public static string GetAlternateString(string resourceSetName, string resourceKeyName, string alternateAssemblyName, string fallback)
        {
            try
            {
                ResourceManager manager;
                string cacheKey = alternateAssemblyName + "|" + resourceSetName;
                lock (_managers)
                {
                    if (!_managers.TryGetValue(cacheKey, out manager))
                    {
                        manager = new ResourceManager(resourceSetName, Assembly.Load(alternateAssemblyName));
                        _managers[cacheKey] = manager;
                    }
                }
                return manager.GetString(resourceKeyName) ?? fallback;
            }
            catch (Exception e) when (e is IOException || e is BadImageFormatException || e is MissingManifestResourceException)
            {
                return fallback;
            }
        }
    }
}
