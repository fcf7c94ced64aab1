/*
 * Builds, on first request, an ordered chain of parts of type T from the Visual Studio
 * configuration registry. A subclass names the registry key through Name, and each subkey under it
 * is a class id holding a type name and a priority. InitializeServicesChain reads those entries
 * and sorts them by ascending priority. It then hands the (type name, class id) pairs to the
 * inherited GetServices and caches the result for later GetServicesChain calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf.Globalization;
using Microsoft.VisualStudio.Shell;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Acf.Core.Authoring
{
    public abstract class AcfChainOfResponsibility<T> : AcfClsidServiceCollection
        where T : class, IAcfPart
    {
        #region private fields

        /// <summary>
        /// Null until the first registry read that finds the key; after that, GetServicesChain
        /// returns it as is.
        /// </summary>
        private IList<T> _servicesChain;

        #endregion //private fields

        #region ctor

        protected AcfChainOfResponsibility(IServiceProvider parentProvider) : base(parentProvider) { }

        #endregion //ctor

        #region public properties

        public abstract string Name { get; }

        #endregion // public properties

        #region private methods

        private IList<T> InitializeServicesChain()
        {
            // read registry
            var regInfo = new List<RegInfo>();
            using (var root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
            {
                using (var key = root.OpenSubKey(Name))
                {
                    // A missing key yields an empty read-only list that is not cached, so the next
                    // GetServicesChain call reads the registry again.
                    if (key == null)
                        return Enumerable.Empty<T>().ToList().AsReadOnly();

                    foreach (var clsid in key.GetSubKeyNames())
                    {
                        using (var subKey = key.OpenSubKey(clsid))
                        {
                            if (subKey == null)
                                continue;

                            var name = (string)subKey.GetValue(AcfClsidServiceCollection.TypeNameSubkeyName);
                            // The priority is stored as a string; a missing or non-numeric value
                            // makes int.Parse throw and aborts the whole read.
                            var priority = int.Parse((string)subKey.GetValue(AcfClsidServiceCollection.PrioritySubkeyName));
                            regInfo.Add(new RegInfo(clsid, name, priority));
                        }
                    }
                }
            }

            //prepare types
            var types = regInfo
                .OrderBy(r => r.Priority)
                .Select(item => new KeyValuePair<string, string>(item.Name, item.Guid))
                .ToList();

            // OrderBy is stable, so entries with equal priority keep the order in which the
            // subkeys were listed; e.g. priorities 5, 1, 5 become 1, 5, 5.
            _servicesChain = new List<T>(GetServices<T>(types));
            return _servicesChain;
        }

        protected IList<T> GetServicesChain()
        {
            return _servicesChain ?? InitializeServicesChain();
        }
        #endregion // private methods

        #region nested types

        private class RegInfo
        {
            #region fields

            public readonly string Guid;
            public readonly string Name;
            public readonly int Priority;

            #endregion // fields

            #region ctor

            public RegInfo(string guid, string name, int priority)
            {
                Guid = guid;
                Name = name;
                Priority = priority;
            }

            #endregion // ctor
        }

        #endregion //nested types
    }
}
