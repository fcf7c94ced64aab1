/*
 * Declares the module contracts: module-level data push and path lookup, per-module data with an
 * owner and config version, and sets of nested modules. It also covers a store for saving module
 * data as RecordInfo, and hooks run during initialization.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Has the same shape as IInitializeModuleData.GetInitRatio: a nullable ratio, plus a token
    /// handed out through the out argument.
    /// </summary>
    public delegate uint? GetInitRatioDel(object toInitialize, out object initToken);

    public interface IModule : IModuleNode, INodeCacheable, ICacheableObject
    {
        IManageModuleStore InitDbManager { get; set; }
        void PushToModule(IModule module, RecordTypes recordTypes, UpdatedDataSet updater);
        string GetPathToIChangingData(IChangingData changing);
        /// <summary>
        /// Pairs with GetPathToIChangingData: a path returned for an item should resolve back to it
        /// here.
        /// </summary>
        bool TryGetIChangingData(string pathModuleToChanging, out IChangingData changing);
    }

    public interface IModuleData : IDataManager, INodeCacheable, ICacheableObject
    {
        IModuleNode Owner { get; }
        bool Disposing { get; }
        Version ConfigDataVersion { get; }
        bool IsSupported { get; }
        string Description { get; }
    }

    public interface IMultiKeyModuleData : IModuleData, IDataManager, INodeCacheable, ICacheableObject
    {
        /// <summary>
        /// Additional GUIDs beyond DataGuid under which the same module data can be keyed.
        /// </summary>
        IEnumerable<Guid> SecondaryKeys { get; }
    }

    internal interface IModuleSet
    {
        ModuleCollection SubElements { get; }
        IModuleSet Owner { get; }
        INode Node { get; }
        int Index { get; }
    }

    public interface IManageModuleStore
    {
        void Save();
        void SetData(IModuleData moduleData, RecordInfo data);
        bool TryGetModuleData(IModuleData moduleData, out RecordInfo data);
        List<Guid> GetAllModuleData();
    }

    public interface IInitializeModule
    {
        void Initialize(IModule module, TaskToken token);
    }

    public interface IInitializeModuleData
    {
        uint? GetInitRatio(IModuleData moduleData, out object initToken);
        /// <summary>
        /// Receives the initToken that GetInitRatio returned for the same module data.
        /// </summary>
        void Initialize(IModuleData moduleData, TaskToken token, object initToken);
    }
}
