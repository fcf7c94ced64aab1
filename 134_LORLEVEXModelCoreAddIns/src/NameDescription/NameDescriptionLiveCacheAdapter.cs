using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
	/// <summary>
  /// This is the object that holds the code that is used by the database to control
  /// the live data back and forth between the cache and the database for this data type.
  /// </summary>
  public class NameDescriptionLiveCacheAdapter : ILiveCacheAdapter
  {
    /// <summary>
    /// Create a new one with the manager defined.
    /// </summary>
    /// <param name="manager"></param>
    public NameDescriptionLiveCacheAdapter(INameDescriptionClass manager)
    {
      // A null manager throws here, so that SetData and GetData can always call through Manager.
      Guard.ArgumentNotNull(manager, "manager");
      this.Manager = manager;
    }

    /// <summary>
    /// The cache manager for this adapter object.
    /// </summary>
    public INameDescriptionClass Manager { get; private set; }

    /// <summary>
    /// Create a new empty structure.
    /// </summary>
    /// <returns></returns>
    public RecordInfo CreateEmptyData()
    {
      //we create one specific to this data type.
      return new NameDescriptionLiveData();
    }

    /// <summary>
    /// This method takes the values in the recordData record and applies them to the
    /// current values in the cache.  THe recordData record has been created by a call
    /// to the CreateEmptyData() or GetData() methods.
    /// </summary>
    /// <param name="recordData">The parameter value, as provided from the database.</param>
    /// <param name="options">A set of options we need to apply to the setting, such as whether this has been modified or not.</param>
    /// <param name="utcTimeStamp">This is the data's time stamp that we need to apply along with the data.</param>
    /// <param name="updater"></param>
    public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
    {
      NameDescriptionLiveData record = (NameDescriptionLiveData)recordData;
      // Passes the record, options, timestamp and updater to the manager unchanged. The record
      // must be a NameDescriptionLiveData, or the cast throws.
      this.Manager.SetLiveData(record, options, utcTimeStamp, updater);
    }

    /// <summary>
    /// This method answers the question "what are your current values?"
    /// </summary>
    /// <param name="loadTypes">These are the type of records that we wish to get back.  If you don't have the requested type anymore
    /// then it is reasonable (and correct) to return a null reference.</param>
    /// <param name="options">A set of options we need to apply to the setting, such as whether this has been modified or not.</param>
    /// <returns>The recordData object that this cache is holding.</returns>
    public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
    {
      // Passes the request straight to the manager. The result may be null when the requested
      // record types are not held.
      return this.Manager.GetLiveData(loadTypes, options);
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
  }
}
