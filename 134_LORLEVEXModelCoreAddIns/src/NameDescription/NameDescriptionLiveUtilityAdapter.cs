using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
	/// <summary>
  /// Utility object that is used to handle the live data without caching, such as when we need to
  /// export or import the data into a UDC without caching it.
  /// </summary>
  public class NameDescriptionLiveUtilityAdapter : ILiveUtilityAdapter
  {
    /// <summary>
    /// Create a new empty data record.
    /// </summary>
    /// <returns></returns>
    public RecordInfo CreateEmptyData()
    {
      return new NameDescriptionLiveData();
    }

    /// <summary>
    /// Used to remove identical information from the data being saved to a UDC,
    /// when file format wants us to.
    /// </summary>
    /// <param name="toUpdate"></param>
    /// <param name="toUpdateManager"></param>
    /// <param name="source"></param>
    /// <param name="sourceManager"></param>
    public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
    {
      //Nothing to do
    }

    /// <summary>
    /// Merge the data so that we only keep the parts that has changed both from the original value and from 
    /// the modified value and we keep the original's NULL state wherever possible.
    /// </summary>
    /// <param name="originalValue"></param>
    /// <param name="modifiedValue"></param>
    /// <param name="importingValue"></param>
    /// <returns></returns>
    public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
    {
      NameDescriptionLiveData output = new NameDescriptionLiveData();
      NameDescriptionLiveData original = (NameDescriptionLiveData)originalValue;
      NameDescriptionLiveData modified = (NameDescriptionLiveData)modifiedValue;
      NameDescriptionLiveData importing = (NameDescriptionLiveData)importingValue;

      //Merging works like this:
      // - If the data has changed between the original and the modified we consider that is user intent.
      //   The modified and importing must match at this point, because if they don't there is no accurate way to 
      //   decide which one to use.
      //   The usr must manually edit the data in this situation to import it.
      //   The only exception to this rule is when the original or the modified are null (Not-a-Number).  That
      //   is handled by MergeDataClass() and later by MergeDataStruct().  With these methods we can only use the importing
      //   value if the original or the modified are NaN (null).
      // - If the data has not changed between the original and the modified we use the importing value.
      // - If the original value is Not-a-Number, no user has ever changed the value.  We keep this wherever possible
      //   by not overwriting it with the importing value.

      //This data type has a version, so we set the lowest common version of
      //the 3 sources.
      output.Version = Math2.Min(modified.Version, importing.Version, NameDescriptionClass.Version1);

      //The record types between modified/original and importing must match, unless they differ by deleted then we stay deleted.
      output.RecordType = modifiedValue.RecordType & importingValue.RecordType;

      //well, the data is split out, so we merge each part.
      output.Name = DataExtensions.MergeDataClass<string>(original.Name, modified.Name, importing.Name);
      // Name and Description are merged as reference types, so a null value marks a value that was
      // never set.
      output.Description = DataExtensions.MergeDataClass<string>(original.Description, modified.Description, importing.Description);
      // IsOptional is merged as a value type with a separate method.
      output.IsOptional = DataExtensions.MergeDataStruct<bool>(original.IsOptional, modified.IsOptional, importing.IsOptional);

      return output;
    }
  }
}
