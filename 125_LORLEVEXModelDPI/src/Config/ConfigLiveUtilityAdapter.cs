using System.Diagnostics;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
  internal class ConfigLiveUtilityAdapter : ILiveUtilityAdapter
  {
    [DebuggerStepThrough]
    public RecordInfo CreateEmptyData()
    {
      return new ConfigLiveData();
    }

    public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
    {
      // The merged result is cloned unfrozen so the caller can go on modifying it.
      return (RecordInfo)LORLEVEX.Model.Core.DataExtensions.MergeDataClass(originalValue, modifiedValue, importingValue).CloneUnfrozen();
    }

    /// <remarks>
    /// This implementation essentially treats "null" data as equivalent to real data.  That is,
    /// if all data matches, even null data, it will return an empty value.  What this allows us to
    /// do is transfers that are through circumstance to a null value, but where the intended 
    /// state is basically nothing.  An example would be changing a selections, but only things like
    /// messaging that generate no actual data.  In that case, we would not be trying to revert to
    /// a null value, but the user likely thinks of that as nothing to do since it didn't change
    /// any part of the configuration, it just initiated some actions.  By converting it into null
    /// data it no longer looks like a tranfer to the user and thus won't be recorded in history.
    /// </remarks>
    public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
    {
      // Only toUpdate is changed, and only its HasData flag. The manager arguments are not used.
      ConfigLiveData df = (ConfigLiveData)toUpdate;
      // A full match, including null data, clears HasData, so the record no longer counts as a
      // transfer.
      if (((ConfigLiveData)source).Equals(df))
      {
        df.HasData = false;
      }
    }
  }
}
