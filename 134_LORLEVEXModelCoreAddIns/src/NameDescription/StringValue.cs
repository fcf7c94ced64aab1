using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns.NameDescription
{

  /// <summary>
  /// An character string.
  /// </summary>
  abstract class StringValue : BasicChangingData<string, INameDescriptionClass>, IWritableData<string>
  {
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="pathID"></param>
    /// <param name="description"></param>
    public StringValue(INameDescriptionClass manager, string pathID, string description)
      : base(manager, pathID)
    {
      m_description = description;
    }

    #region IChangingData<INameDescriptionLiveData,INameDescription,INameDescriptionClass> Members

    /// <summary>
    /// Obain a value.
    /// </summary>
    public override Datum<string> Default
    {
      // The default value is an empty string with a minimum timestamp.
      get { return GetData(string.Empty, DateTime.MinValue); }
    }

    // The description of the data.
    private string m_description;

    /// <summary>
    /// Obain a value.
    /// </summary>
    public override string Description
    {
      get { return m_description; }
    }

    /// <summary>
    /// Obain a value.
    /// </summary>
    public override bool IsSupported
    {
      get { return true; }
    }

    // Create a datum with the given value.
    public override Datum<string> GetData(string value, DateTime utcTimeStamp)
    {
      // The raw string is used as its own display text.
      return new Datum<string>(value, value, utcTimeStamp);
    }

    public override bool SetData(Datum data, UpdatedDataSet updater)
    {
      var result = base.SetData(data, updater);
      // The updater is marked dirty only when the base class reports that the set succeeded.
      if (result)
        updater.MakeNodeDirty = true;
      return result;
    }
    #endregion

    #region IWritableData Members

    public Result CanWrite
    {
      get { return Manager.CanWrite(this); }
    }

    #endregion

    #region IValidateData<string> Members

    public ValidateResponse<string> TryGetValue(string valueString)
    {
      // Any string is accepted as-is with a success result, and null is passed through unchanged.
      return new ValidateResponse<string>(valueString, Result.GetSuccessResult());
    }

    public ValidateResponse<string> Validate(string value)
    {
      return Manager.Validate(this, value);
    }

    #endregion

    #region IWritableData<string> Members

    public IWritable<string> WriteSource { get; set; }

    #endregion
  }
}
