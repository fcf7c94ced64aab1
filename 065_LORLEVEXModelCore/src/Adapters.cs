/*
 * Keeps process-wide adapter registries in static concurrent dictionaries. Each getter hands out
 * the live dictionary itself rather than a copy, so any caller can add, replace or remove entries,
 * and every other caller sees the change at once. Catalog adapters are keyed by runtime type,
 * connection and download adapters by DataToConnectionId, and utility adapters by Guid.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    ///<summary>Provides a central location to manage associated adapters.</summary>
    public static class Adapters 
    {
        /// <summary>
        /// A read only collection of all available CatalogDataAdapters
        /// </summary>
        public static IDictionary<Type, ICatalogAdapter> CatalogAdapters
        { get { return s_catalogDataAdapters; } }
        
        /// <summary>
        /// Values are stored as object, so callers must cast each entry to the factory type they
        /// expect.
        /// </summary>
        public static IDictionary<DataToConnectionId, object> ChangingDataToSourceAdapterFactories
        { get { return s_changingDataToSourceAdapterFactories; } }

        public static ConcurrentDictionary<DataToConnectionId, IConnectionDefinitionAdapter> DefinitionConnectionAdapters
        { get { return s_definitionConnectionAdapters; } }

        /// <summary>
        /// A read only collection of all available definition to RecordDownload Adapters
        /// </summary>
        public static ConcurrentDictionary<DataToConnectionId, ILiveDownloadAdapter> RecordDownloadAdapters
        { get { return s_recordDownloadAdapters; } }

        /// <summary>
        /// Catalog of Utilities Launchers
        /// </summary>
        public static ConcurrentDictionary<Guid, ILiveUtilityAdapter> LiveUtilityAdapters
        { get { return s_liveUtilityAdapters; } }

        #region Private Variables
        /// <summary>
        /// Lookups go by exact runtime type, for example moduleData.GetType() in CatalogExtensions,
        /// so an adapter registered for a base type is not found for a derived one.
        /// </summary>
        private static ConcurrentDictionary<Type, ICatalogAdapter> s_catalogDataAdapters = new ConcurrentDictionary<Type, ICatalogAdapter>();
        private static ConcurrentDictionary<DataToConnectionId, object> s_changingDataToSourceAdapterFactories = new ConcurrentDictionary<DataToConnectionId, object>();
        private static ConcurrentDictionary<DataToConnectionId, IConnectionDefinitionAdapter> s_definitionConnectionAdapters = new ConcurrentDictionary<DataToConnectionId, IConnectionDefinitionAdapter>();
        private static ConcurrentDictionary<DataToConnectionId, ILiveDownloadAdapter> s_recordDownloadAdapters = new ConcurrentDictionary<DataToConnectionId, ILiveDownloadAdapter>();
        private static ConcurrentDictionary<Guid, ILiveUtilityAdapter> s_liveUtilityAdapters = new ConcurrentDictionary<Guid, ILiveUtilityAdapter>();
        #endregion
    }
}
