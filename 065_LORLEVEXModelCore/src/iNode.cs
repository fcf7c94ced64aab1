/*
 * Declares INode, which brings together the module view, data management and disposal with
 * initialization steps, a primary and a connected module, dirty and validation events, config
 * loading, uploads and path lookups. It also declares INodeCacheable for objects tied to one node,
 * and the enums that choose init sources, fill depth and config-load options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    public interface INode : IModuleNode, INodeCacheable, ICacheableObject, IDataManager, IDisposable
    {
        TaskUserInput UserConfirmation { get; }
        Action<INode> InitCallback { get; }

        /// <summary>
        /// A node carries its own init hooks: module steps run before and after, and
        /// per-module-data steps use the GetInitRatio and Initialize pair.
        /// </summary>
        IList<IInitializeModule> PreInitModuleSteps { get; }
        IList<IInitializeModule> PostInitModuleSteps { get; }
        IList<IInitializeModuleData> InitModuleDataSteps { get; }

        // ## PROPERTIES
        //
        IModule PrimaryModule { get; }
        IModule ConnectedModule { get; }
        ISavedConnectionChange SavedConnection { get; }

        /// <summary>
        /// The readable name of the appliance
        /// </summary>
        string Name { get; }
        string Description { get; }
        Image LargeImage { get; }

        bool IsDirty { get; set; }

        // ## EVENTS
        //
        event EventHandler<DirtyEventArgs> DirtyChanged;
        event EventHandler<EventArgs> Disposed;
        event EventHandler<EventArgs> CanWriteRefreshed;
        event EventHandler<TestCanWriteEventArgs> TestCanWrite;
        event EventHandler<ValidateValueEventArgs> ValidateValue;
        event EventHandler<EventArgs> ValidateRefresh;

        string ApplicationName { get; set; }

        XmlNode CustomXmlTag { get; set; }

        AttachedProperties<object, object> AttachedNodeProperties { get; }

        INodeUtility Utility { get; }

        // ## FUNCTIONS
        //
        Result CanWrite(IChangingData writable, IDataManager manager);
        /// <summary>
        /// Defaults to AllConfig, which is ConfigNvsData | ConfigMetadata with value 3, so a call
        /// without the argument names only the two configuration kinds.
        /// </summary>
        void PushToNode(INode node, RecordTypes recordTypes = RecordTypes.AllConfig);
        void Initialize(XmlNode catalogData, Action<INode> nodeInitialized, IConnection connection);
        bool TryGetDataManager(string pathId, out IDataManager dataManager);
        void RefreshCanWrite();
        void RefreshValidation();

        /// <summary>
        /// Make sure to dispose of the clone when done
        /// </summary>
        INode CloneAndInitOffline();
        INode CloneAndInit();

        bool IsCompatiblePrimaryModule(ModuleId id);
        bool AreModulesCompatible(IModule module1, IModule module2);
        bool AreNodesCompatible(INode otherNode);
        IModule GetCorrespondingModule(IModule otherModule);

        // ## CONFIG DATA
        //
        Result LoadConfigData(ModuleId id);

        // ## EXPORT DATA
        //
        void UploadConfigData(TaskToken token);
        void UploadModuleData(TaskToken token);
        void UploadFull(TaskToken token);

        /// <summary>
        /// These path methods pair with TryGetDataManager and TryGetModule, which take such a path
        /// back to its object.
        /// </summary>
        string GetPathToModule(IModule module);
        string GetPathToModuleData(IModuleData moduleData);

        bool TryGetModule(string path, out IModule module);
    }

    /// <summary>
    /// A node cacheable object is tied to an specific node. new nodes should specify nodes
    /// like RsHardware, but not ones like RsTouch, where it eppends on whatever is plugged
    /// into it
    /// </summary>
    public interface INodeCacheable : ICacheableObject
    {
        INode Node { get; }
        
    }


    // ## ENUMS
    //
    [Flags]
    public enum InitializeFrom : uint
    {
        /// <summary>
        /// A flags enum, so one value can name several sources; SavedObject | Connection is 3.
        /// </summary>
        None = 0,
        SavedObject = 1 << 0,
        Connection = 1 << 1,
        Self = 1 << 2
    }

    // ## ENUMS
    //
    internal enum InitFillCacheAmount
    {
        /// <summary>
        /// InitializeModulesOnly is -1, while the others run from 1 to 3, so it sorts below every
        /// other member in any numeric comparison.
        /// </summary>
        InitializeModulesOnly = -1,
        InitializeCache = 1,
        FillChangeableData = 2,
        InitializeChildren = 3
    }

    [Flags]
    public enum LoadConfigOptions : uint
    {
        None = 0,

        /// <summary>
        /// Obsolete with error set, so any use fails to compile. Bit 0 stays reserved, and the
        /// remaining options start at bit 1.
        /// </summary>
        [Obsolete( "", true )]
        ClearTimeStamps = 1,

        SkipMissingData = 1 << 1,
        LoadNodeConfiguration = 1 << 2,
        LoadModuleDataConfiguration = 1 << 3,
        LoadCompatibleModulesData = 1 << 4
    }
}
