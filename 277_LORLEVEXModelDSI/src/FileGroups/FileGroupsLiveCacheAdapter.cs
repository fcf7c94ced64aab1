/*
 * Links the live-data cache to the file-groups manager. Both calls are forwarded unchanged.
 * SetData casts the record to FileGroupsLiveData, so any other record type fails the cast.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.FileGroups
{
    public class FileGroupsLiveCacheAdapter : ILiveCacheAdapter
    {
        public IDsiFileGroupsClass Manager { get; private set; }
        public FileGroupsLiveCacheAdapter(IDsiFileGroupsClass manager)
        {
            Manager = manager;
        }

        #region ICacheAdapter Members

        public void SetData(RecordInfo recordData, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            FileGroupsLiveData dbRecord = (FileGroupsLiveData)recordData;
            Manager.SetLiveData(dbRecord, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);

        }

        #endregion
    }
}
