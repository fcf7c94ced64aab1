/*
 * Gathers the cross-reference builder services registered in the shell's configuration registry
 * and presents them as one builder. Each registry subkey under WbCrossReferenceBuilders gives a
 * service id as its name plus Name and Priority values. The services are resolved once in
 * ascending priority order and cached in builderServicesChain. Every member then works through
 * that chain: the up-to-date flag is combined across all of them, filters are concatenated, and an
 * update is taken from the first builder that returns a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Workbench.CrossReference
{
    public class WbMainCrossReferenceBuilder : AcfClsidServiceCollection, IWbMainCrossReferenceBuilder, SWbMainCrossReferenceBuilder
    {
        #region Private declarations
        /// <summary>
        /// One builder entry read from the registry: the subkey name as Guid, plus its Name and
        /// numeric Priority.
        /// </summary>
        class RegInfo
        {
            public RegInfo(string guid, string name, int priority)
            {
                Guid = guid;
                Name = name;
                Priority = priority;
            }
            public string Guid { get; private set; }
            public string Name { get; private set; }
            public int Priority { get; private set; }
        }
        #endregion

        #region Constructors
        public WbMainCrossReferenceBuilder(IServiceProvider parentProvider)
            : base(parentProvider)
        {
        }
        #endregion

        #region Properties
        protected static readonly Logger logger = new Logger(LogManager.GetLogger(typeof(WbMainCrossReferenceBuilder)));

        private Logger Logger
        {
            get { return logger; }
        }
        #endregion

        #region IWbCrossReferenceBuilder Members
        /// <summary>
        /// Reading returns true only if every builder is up to date, and false when none are
        /// registered.
        /// </summary>
        public bool IsUpToDateCrossReference
        {
            get
            {
                bool result = true;
                bool hasNoService = true;

                foreach (var builder in GetBuilderServicesChain())
                {
                    result &= builder.IsUpToDateCrossReference;
                    hasNoService = false;
                }

                // The empty case has to be tested separately because the AND over no builders
                // would otherwise leave result true.
                return (hasNoService ? false : result);
            }
            // Setting the flag pushes the same value to every builder in the chain.
            set
            {
                foreach (var builder in GetBuilderServicesChain())
                {
                    builder.IsUpToDateCrossReference = value;
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null filters. Returns the first non-null result in
        /// priority order, or null if every builder returns null or none exist.
        /// </summary>
        public IDictionary<IAcfSymbolicElement, IWbCrossReferenceInfoListProvider> UpdateCrossReference(IEnumerable<IWbCrossReferenceFilter> filters)
        {
            if (filters == null)
            {
                throw new ArgumentNullException("filters");
            }

            IDictionary<IAcfSymbolicElement, IWbCrossReferenceInfoListProvider> result = null;
            try
            {
                result = DoUpdateCrossReference(filters);
            }
            catch (ArgumentNullException ex)
            {
                // The catch order matters because ArgumentNullException derives from
                // ArgumentException. Each failure is logged and then rethrown as a new exception
                // of the matching type, so a derived type such as ArgumentOutOfRangeException
                // surfaces as ArgumentException.
                this.Logger.Logit(Logger.LogKind.Error, "UpdateCrossReference", ex);
                throw new ArgumentNullException(ex.Message);
            }
            catch (ArgumentException ex)
            {
                this.Logger.Logit(Logger.LogKind.Error, "UpdateCrossReference", ex);
                throw new ArgumentException(ex.Message);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                this.Logger.Logit(Logger.LogKind.Error, "UpdateCrossReference", ex);
                throw new System.IO.FileNotFoundException(ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                this.Logger.Logit(Logger.LogKind.Error, "UpdateCrossReference", ex);
                throw new InvalidOperationException(ex.Message);
            }
            catch (Exception ex)
            {
                // Any remaining failure type is logged and rethrown as a plain Exception.
                this.Logger.Logit(Logger.LogKind.Error, "UpdateCrossReference", ex);
                throw new Exception(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each read by concatenating every builder's filters in chain order.
        /// Duplicates are kept.
        /// </summary>
        public IEnumerable<IWbCrossReferenceFilter> CrossReferenceFilters
        {
            get
            {
                var result = new List<IWbCrossReferenceFilter>();

                foreach (var builder in GetBuilderServicesChain())
                {
                    result.AddRange(builder.CrossReferenceFilters);
                }

                return result;
            }
        }
        #endregion

        #region Builder services chain
        /// <summary>
        /// Later builders are not called once one returns a result; for example, if the first of
        /// three builders returns null and the second a map, the third never runs.
        /// </summary>
        private IDictionary<IAcfSymbolicElement, IWbCrossReferenceInfoListProvider> DoUpdateCrossReference(IEnumerable<IWbCrossReferenceFilter> filters)
        {
            IDictionary<IAcfSymbolicElement, IWbCrossReferenceInfoListProvider> result = null;

            foreach (var builder in GetBuilderServicesChain())
            {
                result = builder.UpdateCrossReference(filters);

                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the chain of builder services registered under the shell configuration, sorted by priority.
        /// </summary>
        private IList<IWbCrossReferenceBuilder> InitializeBuilderServicesChain()
        {
            // If a registry value fails to read, the exception escapes before the chain is cached,
            // so the next access reads the registry again.
            List<RegInfo> infos = new List<RegInfo>();
            using (RegistryKey rootRegistryKey = VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_Configuration))
            {
                if (rootRegistryKey != null)
                {
                    using (RegistryKey builders = rootRegistryKey.OpenSubKey("WbCrossReferenceBuilders", false))
                    {
                        if (builders != null)
                        {
                            foreach (string id in builders.GetSubKeyNames())
                            {
                                // Each subkey is disposed in the finally block even when parsing
                                // fails. A missing or non-numeric Priority makes int.Parse throw,
                                // and a Name that is not a string makes the cast throw.
                                RegistryKey reg = builders.OpenSubKey(id);
                                try
                                {
                                    if (reg != null)
                                    {
                                        string name = (string)reg.GetValue("Name");
                                        int priority = int.Parse((string)reg.GetValue("Priority"));
                                        infos.Add(new RegInfo(id, name, priority));
                                    }
                                }
                                finally
                                {
                                    if (reg != null)
                                    {
                                        reg.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            var builderDefinitionList = new List<KeyValuePair<string, string>>();

            // OrderBy is stable and ascending. Priority 1 comes before 5, and entries with equal
            // priority keep the order the registry returned them in.
            foreach (RegInfo info in infos.OrderBy(r => r.Priority))
            {
                // Each pair is built as (Name, Guid) and passed in that order to the base-class
                // GetServices lookup.
                builderDefinitionList.Add(new KeyValuePair<string, string>(info.Name, info.Guid));
            }

            // With no registered builders an empty list is cached, so later calls neither read the
            // registry again nor find any builder.
            if (builderDefinitionList != null && builderDefinitionList.Count > 0)
            {
                //Retrieve the list of builder services (sorted by expected priority)
                builderServicesChain = new List<IWbCrossReferenceBuilder>(GetServices<IWbCrossReferenceBuilder>(builderDefinitionList));
            }
            else
                builderServicesChain = new List<IWbCrossReferenceBuilder>();

            return builderServicesChain;
        }

        /// <summary>
        /// Null until the first successful initialization; afterwards it holds the cached,
        /// priority-ordered chain.
        /// </summary>
        private IList<IWbCrossReferenceBuilder> builderServicesChain;

        /// <summary>
        /// Initializes lazily on first use; every public member reaches the builders only through
        /// this method.
        /// </summary>
        private IList<IWbCrossReferenceBuilder> GetBuilderServicesChain()
        {
            return builderServicesChain ?? InitializeBuilderServicesChain();
        }
        #endregion
    }
}
