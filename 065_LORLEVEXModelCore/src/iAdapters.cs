/*
 * Declares the adapter contracts through which record data, carried as RecordInfo, moves between
 * catalog XML, definition caches, live caches, devices and merges. Several take a TaskToken for
 * long operations, and most have a matching method that returns a uint ratio for that work.
 */
using System;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    public interface ICatalogAdapter
    {
        void SetCatalogData(object catalogData, object target);
        object GetCatalogData(XmlNode sourceData);
    }

    public interface IDefinitionCacheAdapter
    {
        RecordInfo CreateEmptyData();
        void SetData(RecordInfo databaseData, IDataManager target);
    }

    public interface IConnectionDefinitionAdapter : IDefinitionCacheAdapter
    {
        uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData);
        void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection);
    }

    public interface ILiveCacheAdapter
    {
        void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
        RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options);
    }

    /// <summary>
    /// Adds upload operations on top of ILiveCacheAdapter's SetData and GetData, so one object both
    /// caches the live records and refreshes them.
    /// </summary>
    public interface ILiveConfigActualAdapter : ILiveCacheAdapter
    {
        uint GetUploadRatio();
        void UploadActuals(TaskToken token);
        void UploadConfigs(TaskToken token);
        RecordInfo GetActualConfigSwapped(RecordInfo record);
    }

    public interface ILiveDownloadAdapter
    {
        uint GetDownloadRatio(IDataManager target, RecordInfo data);
        void Download(TaskToken token, IDataManager target, RecordInfo data);
    }

    public interface ILiveUtilityAdapter
    {
        RecordInfo CreateEmptyData();
        /// <summary>
        /// Takes three RecordInfo values, original, modified and importing, and returns a single
        /// merged record.
        /// </summary>
        RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue);
        void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager);
    }
}
