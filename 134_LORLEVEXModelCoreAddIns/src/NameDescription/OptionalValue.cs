using System;
using LORLEVEX.Model.Core.AddIns.NameDescription.Interfaces;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
  /// <summary>
  /// A boolean value that tells whether the item is optional.
  /// </summary>
  public class OptionalValue : BasicChangingData<bool, INameDescriptionClass>, IOptionalValue
  {
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="pathID"></param>
    /// <param name="description"></param>
    public OptionalValue(INameDescriptionClass manager, string pathID, string description)
      : base(manager, pathID)
    {
      m_description = description;
    }

    #region IChangingData<INameDescriptionLiveData,INameDescription,INameDescriptionClass> Members

    /// <summary>
    /// Obain a value.
    /// </summary>
    public override Datum<bool> Default
    {
      // The default value is false with a minimum timestamp.
      get { return GetData(true, DateTime.MinValue); }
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
      get { return base.IsSupported; }
    }

    // Create a datum with the given value.
    public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
    {
      // The display text is bool.ToString(), which is "True" or "False".
      return new Datum<bool>(value, value.ToString(), utcTimeStamp);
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

    #region IWritableData<bool> Members

    public IWritable<bool> WriteSource { get; set; }

    #endregion

    #region IValidateData<bool> Members

    public ValidateResponse<bool> TryGetValue(string valueString)
    {
      // Parsing from text is not supported, so callers must pass a bool to Validate instead.
      throw new NotSupportedException();
    }

    public ValidateResponse<bool> Validate(bool value)
    {
      return Manager.Validate(this, value);
    }
    #endregion
  }

}
