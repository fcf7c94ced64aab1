using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// A centralized static class to run iux (iuc/iud/iuu) adapters
    /// </summary>
    public static class IuxmlAdapters
    {
        /// <summary>
        /// Concurrent dictionaries let adapters be registered and looked up from several threads
        /// without outside locking.
        /// </summary>
        private static ConcurrentDictionary<Guid, IDefinitionIuxmlAdapter> s_iudxModuleDataDefinitionAdapters = new ConcurrentDictionary<Guid, IDefinitionIuxmlAdapter>();
        private static ConcurrentDictionary<Guid, IBaseIuxmlAdapter> s_iucxModuleDataLiveAdapters = new ConcurrentDictionary<Guid, IBaseIuxmlAdapter>();
        private static ConcurrentDictionary<Guid, INodeIuxmlAdapter> s_iuuxNodeAdapters = new ConcurrentDictionary<Guid, INodeIuxmlAdapter>();

        /// <summary>
        /// Gets the module IUD adapters. Primary Key is module data class id.
        /// </summary>
        ///<value>The module i ud adapters.</value>
        public static IDictionary<Guid, IDefinitionIuxmlAdapter> IudxModuleDataDefinitionAdapters
        { 
            // Callers receive the live dictionary as IDictionary, so additions made through it
            // change the shared registry for the whole process.
            [DebuggerStepThrough] 
            get { return s_iudxModuleDataDefinitionAdapters; } 
        }

        /// <summary>
        /// Gets the IUC module data live adapters. Primary key is the module data class id
        /// </summary>
        /// <value>The module i uc adapters.</value>
        public static IDictionary<Guid, IBaseIuxmlAdapter> IucxModuleDataLiveAdapters
        { 
            [DebuggerStepThrough] 
            get { return s_iucxModuleDataLiveAdapters; } 
        }

        /// <summary>
        /// Gets node adapters. Primary key is the node definition class id.
        /// </summary>
        /// <value>The node adapters.</value>
        public static IDictionary<Guid, INodeIuxmlAdapter> IuuxNodeAdapters
        { 
            [DebuggerStepThrough] 
            get { return s_iuuxNodeAdapters; } 
        }
    }
}
