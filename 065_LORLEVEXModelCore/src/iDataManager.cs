/*
 * Defines the data-manager contracts: initialization state and disposal, a GUID and path ID,
 * change lookup by path, write checks and validation. It also declares two internal update
 * interfaces.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    public interface ICacheableObject
    {
        InitResult InitResult { get; }
        bool IsDisposed { get; }
    }

    public interface IDataManager : INodeCacheable, ICacheableObject
    {
        Guid DataGuid { get; }
        IConnection Connection { get; }
        bool TryGetChangingData(string pathId, out IChangingData changingData);
        string PathId { get; }
        Result CanWrite(IChangingData writable);
        void Validate<TData>(IValidateData<TData> element, IEnumerable<ValidateResponse<TData>> values);
    }

    internal interface IDataUpdater
    {
        /// <summary>
        /// Receives a list of UpdateInfo together with the full UpdatedDataSet the list belongs to.
        /// </summary>
        void PerformUpdate_AA00(List<UpdateInfo> set, UpdatedDataSet fullUpdate);
    }

    internal interface ISyncUpdater
    {
        void PerformSync_AA00(UpdatedDataSet set);
    }
}
