using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// Handles saving/loading a module data collection
    /// </summary>
    public class ModuleCacheAdapter
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ModuleCacheAdapter Instance
        { [System.Diagnostics.DebuggerStepThrough] get { return s_Instance; } }

        /// <summary>
        /// Single shared instance; the class keeps no state, so all callers use it.
        /// </summary>
        private static readonly ModuleCacheAdapter s_Instance = new ModuleCacheAdapter();

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="recordData">The record data.</param>
        /// <param name="options">The options.</param>
        /// <param name="utcTimeStamp"></param>
        /// <param name="updater"></param>
        public void SetData(IModuleDataCollection target, ModuleRecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            ILiveCacheAdapter adapter;
            foreach (KeyValuePair<Guid, RecordInfo> pair in recordData.ModuleDataRecords)
            {
                // Records with no matching cache adapter on the owner are skipped silently, not
                // reported.
                if(target.Owner.RecordCacheAdapters.TryGetValue(pair.Key, out adapter))
                {
                    adapter.SetData(pair.Value, options, utcTimeStamp, updater);
                }
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="loadTypes">The load types.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public ModuleRecordInfo GetData(IModuleDataCollection target, RecordTypes loadTypes, GetLiveDataOptions options = GetLiveDataOptions.None)
        {
            ModuleRecordInfo info = new ModuleRecordInfo();

            GetData(target, info, loadTypes, options);

            return info;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="recordInfo">The record info.</param>
        /// <param name="loadTypes">The load types.</param>
        /// <param name="options">The options.</param>
        public void GetData(IModuleDataCollection target, ModuleRecordInfo recordInfo, RecordTypes loadTypes, GetLiveDataOptions options)
        {
            IModule module = target.Owner as IModule;

            recordInfo.RecordType = loadTypes;

            // For an owner that is not a module, such as a node's own data, module id, path and
            // version stay unset.
            if(module.IsNotNull())
            {
                recordInfo.ModuleId = module.ModuleId;
                recordInfo.NodePath = module.Node.GetPathToModule(module);
                recordInfo.Version = module.InitResult.InitializedTo;
            }

            foreach (KeyValuePair<Guid, ILiveCacheAdapter> recordIdAdapter in target.Owner.RecordCacheAdapters)
            {
                // Adapters may return null; such entries, and those at version 0, are left out of
                // the result.
                RecordInfo value = recordIdAdapter.Value.GetData(loadTypes, options);

                //The in-memory version of module data is always > version 0.  Unlike NodeData with God Module (uucs.nodeinfo.xml) 
                //we always subscribe to ModuleDataRecords that readables need.  
                //So, leave empty ModuleDataRecord out
                if(value.IsNotNull() && value.Version != Math2.Version0)
                {
                    recordInfo.ModuleDataRecords.Add (recordIdAdapter.Key, value);
                }
            }
        }
        
        /// <summary>
        /// Gets the compare data.
        /// </summary>
        /// <param name="module">The data.</param>
        /// <param name="recordType">Type of the record.</param>
        /// <returns></returns>
        public ModuleRecordInfo GetCompareData(IModule module, RecordTypes recordType)
        {
            // A null module yields null rather than an empty record set.
            if(module.IsNull())
            {
                return null;
            }

            Dictionary<Guid, RecordInfo> userDataBlobs = new Dictionary<Guid, RecordInfo>();

            // Uses the compare adapters and always includes default data, so values equal to
            // defaults still take part in comparison.
            foreach (KeyValuePair<Guid, ILiveCacheAdapter> recordIdAdapter in module.CompareCacheAdapters)
            {
                var value = recordIdAdapter.Value.GetData(recordType, GetLiveDataOptions.SaveDefaultDataAlso);

                //The in-memory version of module data is always > version 0.  Unlike NodeData with God Module (uucs.nodeinfo.xml) 
                //we always subscribe to ModuleDataRecords that readables need.  
                //So, leave empty ModuleDataRecord out
                if(value.IsNotNull() && value.Version != Math2.Version0)
                {
                    userDataBlobs.Add(recordIdAdapter.Key, value);
                }
            }

            ModuleRecordInfo returnValue = new ModuleRecordInfo
            {
                ModuleId = module.ModuleId,
                NodePath = module.Node.GetPathToModule(module),
                Version = module.InitResult.InitializedTo,
                RecordType = recordType
            };

            returnValue.ModuleDataRecords.AddRange(userDataBlobs);

            return returnValue;
        }

        /// <summary>
        /// Removes the identical information.
        /// </summary>
        /// <param name="toUpdate">The source.</param>
        /// <param name="targetCollection">The target.</param>
        /// <param name="source">The target2.</param>
        /// <param name="sourceCollection">The source.</param>
        public void RemoveIdenticalInformation(ModuleRecordInfo toUpdate, IModuleDataCollection targetCollection, ModuleRecordInfo source, IModuleDataCollection sourceCollection)
        {
            // Nothing to compare against, so toUpdate is left unchanged.
            if (source == null)
                return;

            // Loop over the data blob in the user data file, check to see if they are identical to source values.
            ILiveUtilityAdapter adapter;
            foreach (KeyValuePair<Guid, RecordInfo> recordPair in toUpdate.ModuleDataRecords)
            {
                if (Adapters.LiveUtilityAdapters.TryGetValue(recordPair.Key, out adapter))
                {
                    RecordInfo sourceRecord;
                    IModuleData toUpdateData;
                    IModuleData sourceData;
                    // The record id must exist in all four places: the source records, both
                    // collections and the utility adapters. Missing any one leaves that record as
                    // it is.
                    if (source.ModuleDataRecords.TryGetValue(recordPair.Key, out sourceRecord) &&
                        targetCollection.TryGetValue(recordPair.Key, out toUpdateData) &&
                        sourceCollection.TryGetValue(recordPair.Key, out sourceData))
                    {
                        adapter.RemoveIdenticalInformation (recordPair.Value, toUpdateData, sourceRecord, sourceData);
                    }
                }
            }
        }

        /// <summary>
        /// Downloads the specified records to the specified module.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="module">The module.</param>
        /// <param name="source">The record.</param>
        public void Download(TaskToken token, IModule module, ModuleRecordInfo source)
        {
            //There is a possibility that no module data record exists due to IUC savings.
            if (source == null)
                return;

            ILiveDownloadAdapter curAdapter;
            // Adapters are keyed by record id plus the node's primary connection type, so the same
            // record can download differently per connection.
            var connType = module.Node.Connection.PrimaryConnectionType;
            foreach (KeyValuePair<Guid, RecordInfo> recordPair in source.ModuleDataRecords)
            {
                if (Adapters.RecordDownloadAdapters.TryGetValue(new DataToConnectionId(recordPair.Key, connType), out curAdapter))
                {
                    RecordInfo record = recordPair.Value;
                    IModuleData toDownload;
                    if (module.Data.TryGetValue(recordPair.Key, out toDownload))
                    {
                        curAdapter.Download(token, toDownload, record);
                    }
                }
            }
        }
    }
}
