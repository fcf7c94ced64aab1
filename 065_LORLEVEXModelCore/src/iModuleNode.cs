/*
 * Declares the module-level view of a node: its data collection, module ID, module-level init
 * state, an event raised once all module data is initialized, and ordered concurrent adapter
 * tables.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;


namespace LORLEVEX.Model.Core
{
    public interface IModuleNode : INodeCacheable, ICacheableObject
    {
        IModuleDataCollection Data { get; }

        ModuleId ModuleId { get; }

        /// <summary>
        /// Indicates the state of the object at the module level
        /// </summary>
        InitResult DataInitResult { get; }

        event EventHandler<EventArgs> AllModuleDataInitialized;
        /// <summary>
        /// Each of these three tables is an ordered, concurrent map of GUID to adapter.
        /// </summary>
        IConcurrentOrderedDictionary<Guid, ILiveCacheAdapter> RecordCacheAdapters { get; }
        IConcurrentOrderedDictionary<Guid, ILiveCacheAdapter> CompareCacheAdapters { get; }
        IConcurrentOrderedDictionary<Guid, ILiveConfigActualAdapter> ConfigActualAdapters { get; }
    }
}
