using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.Core
{
    public static class ModelExtensions
    {
        #region NVS Data
        public static ModuleRecordInfo GetNvsConfigurationData(this IModule module)
        {
            return ModuleCacheAdapter.Instance.GetData(module.Data, RecordTypes.ConfigNvsData);
        }

        /// <summary>
        /// The updater is disposed once SetData returns, which ends this update batch.
        /// </summary>
        public static void SetData(this IModule module, ModuleRecordInfo moduleRecordData)
        {
            using (var updater = new UpdatedDataSet(module.Node))
            {
                ModuleCacheAdapter.Instance.SetData(module.Data, moduleRecordData, SetLiveDataOptions.None, DateTime.UtcNow, updater);
            }
        }
        #endregion

        public static string PathIdToNode(this IChangingData changingData)
        {
            string pathModuleToChanging = changingData.PathId;
            return changingData.Manager.PathId + '\\' + pathModuleToChanging;
        }

        #region ChangingData validation
        /// <summary>
        /// The value is wrapped as a one-item list, because manager validation works on lists; the
        /// single response is read back from index zero.
        /// </summary>
        public static ValidateResponse<TData> Validate<TData>(this IDataManager moduleData, IValidateData<TData> element, TData value)
        {
            List<ValidateResponse<TData>> temp = new List<ValidateResponse<TData>>();
            temp.Add(new ValidateResponse<TData>(value, ((IChangingData<TData>)element).WriteValueLine(value)));
            moduleData.Validate(element, temp);
            return temp[0];
        }

        public static void Validate<TData>(this IDataManager moduleData, IValidateData<TData> element, ValidateResponse<TData> value)
        {
            List<ValidateResponse<TData>> temp = new List<ValidateResponse<TData>>();
            temp.Add(value);
            moduleData.Validate(element, temp);
        }

        public static List<ValidateResponse<TData>> Validate<TData>(this IDataManager moduleData, IValidateData<TData> element, IEnumerable<TData> values)
        {
            List<ValidateResponse<TData>> temp = new List<ValidateResponse<TData>>();
            foreach (var val in values)
            {
                temp.Add(new ValidateResponse<TData>(val, ((IChangingData<TData>)element).WriteValueLine(val)));
            }
            moduleData.Validate(element, temp);
            return temp;
        }

        #endregion       

        /// <summary>
        /// This uploads both any config and actual values currently in the cache on the device and compares those
        /// values to the NVS config and Extended Data values cached in the local module config and actual datas.
        /// </summary>
        public static bool IsConfigDifferentThanActual(this TaskToken token, IModule module)
        {
            return IsConfigDifferentThanActual(token, module, module);
        }
        
        /// <summary>
        /// This uploads the various configs from configSource and the actual and extended data from actualSource
        /// and compares the values found.
        /// </summary>
        public static bool IsConfigDifferentThanActual(TaskToken token, IModule configSource, IModule actualSource)
        {
            return GetConfigActualDifferences(token, configSource, actualSource).Any();
        }


        /// <summary>
        /// This uploads both any config and actual values currently in the cache on the device and compares those
        /// values to the NVS config and Extended Data values cached in the local module config and actual datas.
        /// top returns difference as (data guid, config value, actual/extended value)
        /// </summary>
        public static IEnumerable<Tuple<Guid, RecordInfo, RecordInfo>> GetConfigActualDifferences(TaskToken token, IModule module)
        {
            return GetConfigActualDifferences(token, module, module);
        }

        /// <summary>
        /// This uploads the various configs from configSource and the actual and extended data from actualSource
        /// and compares the values found.
        /// top returns difference as (data guid, config value, actual/extended value)
        /// </summary>
        public static IEnumerable<Tuple<Guid,RecordInfo,RecordInfo>> GetConfigActualDifferences(TaskToken token, IModule configSource, IModule actualSource)
        {
            List<ILiveConfigActualAdapter> configAdapters = new List<ILiveConfigActualAdapter>();
            List<ILiveConfigActualAdapter> actualAdapters = new List<ILiveConfigActualAdapter>();
            List<Guid> dataGuids = new List<Guid>();

            try
            {
                foreach (IModuleData configData in configSource.Data.Values)
                {
                    ILiveConfigActualAdapter configAdapter;
                    ILiveConfigActualAdapter actualAdapter;
                    IModuleData actualData;
                    // A data item is compared only when both modules hold it and both have an
                    // adapter for its Guid.
                    if (configSource.ConfigActualAdapters.TryGetValue(configData.DataGuid, out configAdapter) &&
                        actualSource.Data.TryGetValue(configData.DataGuid, out actualData) &&
                        actualSource.ConfigActualAdapters.TryGetValue(actualData.DataGuid, out actualAdapter))
                    {
                        configAdapters.Add(configAdapter);
                        actualAdapters.Add(actualAdapter);
                        dataGuids.Add(configData.DataGuid);
                    }
                }

                List<uint> tokenWeights = new List<uint>();
                // All config weights come first, then all actual weights. With three items, config
                // tokens sit at 0..2 and actual tokens at 3..5.
                tokenWeights.AddRange(configAdapters.Concat(actualAdapters).Select(a => a.GetUploadRatio()));
                List<TaskToken> tokens = token.Split(tokenWeights);

                // This index assumes config and actual tokens alternate, for example 0,1 then 2,3.
                // That does not match the ordering of the weight list above.
                int j = -2;         // Token index [even = config | odd = actual]
                for (int i = 0; i < configAdapters.Count; i++)
                {
                    j += 2;
                    if (configSource.Node.Connection.IsOnline())
                    {
                        configAdapters[i].UploadConfigs(tokens[j]);
                    }
                    RecordInfo config = configAdapters[i].GetData(RecordTypes.ConfigNvsData, GetLiveDataOptions.SaveDefaultDataAlso);
                    // An item missing either value is skipped and not reported as a difference.
                    if (config.IsNull())
                    {
                        continue;
                    }

                    if (actualSource.Node.Connection.IsOnline())
                    {
                        actualAdapters[i].UploadActuals(tokens[j + 1]);
                    }
                    RecordInfo actual = actualAdapters[i].GetData(RecordTypes.VolatileData, GetLiveDataOptions.SaveDefaultDataAlso);
                    if (actual.IsNull())
                    {
                        continue;
                    }
                    // The actual record is converted into config form before the equality check.
                    actual = actualAdapters[i].GetActualConfigSwapped(actual);
                    if (config == actual)
                    {
                        continue;
                    }
                    yield return new Tuple<Guid, RecordInfo, RecordInfo>(dataGuids[i], config, actual);
                }
                tokens = null;
            }
            finally
            {
                // This completes the token
                token.Progress.Report(1.0);
            }
        }
    }
}
