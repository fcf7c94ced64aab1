using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// Loads a node from a cache file
    /// </summary>
    public abstract class NodeCacheIuxmlAdapter : INodeIuxmlAdapter, ILiveDownloadAdapter
    {
        ///<summary>
        /// Retrieves the maximum version of data supported by this adapter
        ///</summary>
        public abstract System.Version MaxSupportedVersion { get; }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="info">The record data.</param>
        /// <param name="options">The options.</param>
        /// <param name="utcTimeStamp"> </param>
        /// <param name="updater"></param>
        public void SetData(INode target, NodeRecordInfo info, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Node-level fields and node records are applied before any module, and modules
            // missing from the target are skipped.
            target.ApplicationName = info.ApplicationName;
            target.SavedConnection.SetData (info.LastConnection, utcTimeStamp, updater);

            if(info.CustomXmlTag.IsNotNull())
            {
                target.CustomXmlTag = info.CustomXmlTag.CloneNode(true);
            } else
            {
                target.CustomXmlTag = null;
            }

            SetNodeData(target, info, utcTimeStamp, updater);
            ModuleCacheAdapter.Instance.SetData(target.Data, info.NodeRecords, options, utcTimeStamp, updater);

            foreach (ModuleRecordInfo moduleRecord in info.Modules)
            {
                IModule module;
                if (target.TryGetModule(moduleRecord.NodePath, out module))
                {
                    // Same path but a different module id means the saved data belongs to another
                    // module, so it is logged and not applied.
                    if (!module.ModuleId.AllIdParts.SequenceEqual (moduleRecord.ModuleId.AllIdParts))
                    {
                        Logger.Instance.Warn(string.Format(CultureInfo.InvariantCulture, "Loaded node with data, but it didn't put in an IModule that was in the saved data.  Path {0}.  ID: {1}", moduleRecord.NodePath, moduleRecord.ModuleId));
                    } else
                    {
                        ModuleCacheAdapter.Instance.SetData(module.Data, moduleRecord, options,
                                                            utcTimeStamp, updater);
                    }
                }
            }            
        }

        //Some data validation done in Node, rest here
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="loadTypes">The load types.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public NodeRecordInfo GetData(INode target, RecordTypes loadTypes, GetLiveDataOptions options)
        {
            INode loadFrom = target;

            List<string> modulePaths;
            NodeRecordInfo info = GetNodeData(loadFrom, out modulePaths);

            info.ApplicationName = loadFrom.ApplicationName;
            info.LastConnection = loadFrom.SavedConnection.Data.Value;
            
            ModuleCacheAdapter.Instance.GetData(loadFrom.Data, info.NodeRecords, loadTypes, options);

            if(loadFrom.CustomXmlTag.IsNotNull ())
            {
                info.CustomXmlTag = loadFrom.CustomXmlTag.CloneNode(true);
            }

            foreach (string path in modulePaths)
            {
                IModule module;
                if(!target.TryGetModule(path, out module))
                {
                    // A path reported by GetNodeData that the node cannot resolve is logged and
                    // left out of Modules.
                    Logger.Instance.Error("Node saved module that doesn't exist!");
                } else
                {
                    info.Modules.Add (ModuleCacheAdapter.Instance.GetData(module.Data, loadTypes, options));
                }
            }

            info.RecordType = loadTypes;
            // The saved version is the higher of the node's initialized version and what this
            // adapter supports.
            info.Version = Math2.Max (target.InitResult.InitializedTo,
                                      MaxSupportedVersion);

            return info;
        }

        /// <summary>
        /// Gets information that defines progress ratio for module download
        /// </summary>
        public abstract uint GetProgressRatio (IModule module);

        /// <summary>
        /// Gets the node data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="modulePaths">The module paths.</param>
        /// <returns></returns>
        protected abstract NodeRecordInfo GetNodeData(INode target, out List<string> modulePaths);

        /// <summary>
        /// Sets the node data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="recordData">The record data.</param>
        /// <param name="utcTimeStamp"> </param>
        /// <param name="updater"> </param>
        protected abstract void SetNodeData(INode target, NodeRecordInfo recordData, DateTime utcTimeStamp, UpdatedDataSet updater);
       
        /// <summary>
        /// Merges the data. Valid merge conditions:
        /// 1) All Versions of Modified and Original are equal
        /// 2) The Modified version == Original version && Modified Modification Date > Modified Modification Date &&
        ///    Modified Length Computed == Import Length Computed
        /// 3) Import and Modified have same version and date (
        /// </summary>
        /// <param name="originalValue">The db value.</param>
        /// <param name="modifiedValue">The user value.</param>
        /// <param name="importingValue">The imported value.</param>
        /// <returns></returns>
        public abstract NodeRecordInfo MergeData(NodeRecordInfo originalValue, NodeRecordInfo modifiedValue, NodeRecordInfo importingValue);

        /// <summary>
        /// Creates an empty data.
        /// </summary>
        /// <returns></returns>
        public abstract RecordInfo CreateEmptyData();

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="databaseData">The database data.</param>
        /// <param name="writer">The SW.</param>
        public abstract void SaveData(RecordInfo databaseData, XmlWriter writer);

        /// <summary>
        /// Loads the node data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        public abstract RecordInfo LoadData(XmlReaderEx reader);

        /// <summary>
        /// Removes the identical information.
        /// </summary>
        /// <param name="toUpdate">The target2.</param>
        /// <param name="toUpdateManager">The target2.</param>
        /// <param name="source">The source.</param>
        /// <param name="sourceManager">The real.</param>
        public void RemoveIdenticalInformation(NodeRecordInfo toUpdate, INode toUpdateManager, NodeRecordInfo source, INode sourceManager)
        {
            foreach (ModuleRecordInfo parentModule in toUpdate.Modules)
            {
                IModule sourceModule;
                IModule toUpdateModule;
                if (sourceManager.TryGetModule(parentModule.NodePath, out sourceModule) && toUpdateManager.TryGetModule(parentModule.NodePath, out toUpdateModule))
                {
                    // Matched by NodePath; if duplicate paths exist only the first source entry is
                    // used.
                    ModuleRecordInfo originalModule = source.Modules.FirstOrDefault(x => x.NodePath == parentModule.NodePath);
                    // Values are trimmed only between compatible modules; incompatible ones keep
                    // every record.
                    if (originalModule.IsNotNull() && toUpdateModule.Node.AreModulesCompatible(toUpdateModule, sourceModule))
                    {
                        ModuleCacheAdapter.Instance.RemoveIdenticalInformation(parentModule, toUpdateModule.Data,
                                                                               originalModule, sourceModule.Data);
                    }
                }
            }

            // Node-level records are trimmed after all modules.
            ModuleCacheAdapter.Instance.RemoveIdenticalInformation(toUpdate.NodeRecords, toUpdateManager.Data, source.NodeRecords, sourceManager.Data);
        }

        /// <summary>
        /// Downloads the specified records to the specified node.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="nodeToWrite">The manager.</param>
        /// <param name="records"></param>
        public virtual void Download(TaskToken token, INode nodeToWrite, NodeRecordInfo records)
        {
            // Ratios come only from modules the node can resolve, so a token is taken only when a
            // record's module is resolved, keeping tokens paired with their modules.
            List<TaskToken> moduleRatiosList = token.Split(GetModuleDownloadRatios(nodeToWrite, records.Modules));
            int tokenIndex = 0;
            foreach (ModuleRecordInfo moduleRecord in records.Modules)
            {
                IModule module;
                if(nodeToWrite.TryGetModule (moduleRecord.NodePath, out module))
                {
                    ModuleCacheAdapter.Instance.Download(moduleRatiosList[tokenIndex++], module, moduleRecord);
                }
            }
        }

        private List<uint> GetModuleDownloadRatios(INode nodeToWrite, List<ModuleRecordInfo> modules)
        {
            var moduleRatios = new List<uint>();
            foreach (var curModuleRecordInfo in modules)
            {
                IModule module;
                if (nodeToWrite.TryGetModule(curModuleRecordInfo.NodePath, out module))
                {
                    // One ratio per resolved module, in record order, as weights for splitting the
                    // token.
                    moduleRatios.Add(this.GetProgressRatio(module));
                }
            }

            return moduleRatios;
        }

        /// <summary>
        /// Gets the download ratio for the specified data.
        /// </summary>
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            //NodeRecordInfo is always a 100% download ratio
            if ((data as NodeRecordInfo).IsNotNull())
                return 100;
            else return 0;
        }

        /// <summary>
        /// Downloads the specified data to the specified target.
        /// </summary>
        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            INode nodeToWrite = target as INode;
            NodeRecordInfo records = data as NodeRecordInfo;

            // Wrong target or data type only logs a warning and returns without throwing, so
            // callers see no failure.
            if (nodeToWrite == null)
            {
                Logger.Instance.Warn("Download did not occur. The DataManager is not a node");
                return;
            }

            if (records == null)
            {
                Logger.Instance.Warn("Download did not occur. The RecordInfo is not a NodeRecordData");
                return;
            }
            this.Download(token, nodeToWrite, records);
        }
    }
}
