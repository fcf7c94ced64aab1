using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.Parameters
{
  /// <summary>
  /// Scaled minimum, maximum or default value of a DPI parameter.
  /// </summary>
  internal class DpiMinMaxDfltScaledValue : BasicChangingData<DpiParameterData, IDpiParametersClass>, IDpiParameterMMDScaledValue
  {

    #region Protected Members

    /// <summary>
    /// My owning parameter item.
    /// </summary>
    private IDpiParameterItem m_owner;

    /// <summary>
    /// The type of Min Max Default I am.
    /// </summary>
    private MMDVType m_mmdType;

    /// <summary>
    /// The Description.
    /// </summary>
    private String m_description;

    /// <summary>
    /// My internal side.
    /// </summary>
    private DpiMinMaxDfltInternalValue m_internalSide;

    #endregion Protected Members

    #region Protected Methods

    public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
    {
      // The owner does the scaling, and m_mmdType chooses whether the minimum, maximum or default
      // is taken.
      return m_owner.GetFullScaledData(value, m_mmdType, utcTimeStamp);
    }

    #endregion Protected Methods

    #region Public Properties

    /// <summary>
    /// Gets a short description of this instance.
    /// </summary>
    public override String Description
    {
      get
      {
        return m_description;
      }
    }

    /// <summary>
    /// Gets the default data value used by this instance.
    /// </summary>
    public override Datum<DpiParameterData> Default
    {
      // The default is converted from the internal side's default on each read, so it follows
      // changes to the scaling.
      get { return m_owner.ConvertInternalToScaled(m_internalSide.Default, m_mmdType); }
    }

    /// <summary>
    /// Gets the parameter item I am a min, max, or default of.
    /// </summary>
    public IDpiParameterItem ParameterItem
    {
      get
      {
        return m_owner;
      }
    }

    /// <summary>
    /// Gets the type of minimum, maximum or default I am.
    /// </summary>
    public MMDVType MMDType
    {
      get
      {
        return m_mmdType;
      }
    }

    IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem
    {
      get
      {
        return m_owner;
      }
    }
    #endregion Public Properties

    #region Exposed Methods

    public DpiMinMaxDfltScaledValue(DpiMinMaxDfltInternalValue internalSide, MMDVType mmdType, string pathID, String description, DatumVariantType dataUsage)
      : base(internalSide.Manager, pathID)
    {
      m_internalSide = internalSide;
      m_owner        = m_internalSide.ParameterItem;
      m_description  = description;
      m_mmdType      = mmdType;
      DataUsage      = dataUsage;
    }

    #endregion Exposed Methods

    #region IDpiBasicParameterOnOffInfo Implementation

    public DatumVariantType DataUsage { get; private set; }

    #endregion IDpiBasicParameterOnOffInfo Implementation

    #region IDpiBasicParameterItemValue Implementation

    IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
    {
      get { return Manager; }
    }

    #endregion IDpiBasicParameterItemValue Implementation

    #region IChangingData Implementation

    public Datum Minimum
    {
      // The casts assume the internal side holds Datum of DpiParameterData; anything else throws
      // here.
      get { return this.m_owner.ConvertInternalToScaled((Datum<DpiParameterData>)m_internalSide.Minimum, this.m_mmdType); }
    }

    public Datum Maximum
    {
      get { return this.m_owner.ConvertInternalToScaled((Datum<DpiParameterData>)m_internalSide.Maximum, this.m_mmdType); }
    }

    public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
    {
      data = null;
      try
      {
        // Any failure in the scaling is returned as a failed Result instead of thrown, and data
        // stays null.
        data = this.GetData(DpiParameterData.CreateScaled(trendValue, ParameterItem.Descriptor), utcTimeStamp);
        return Result.GetSuccessResult();
      }
      catch (Exception ex)
      {
        return ex.GetAsResult();
      }
    }

    public void ReloadLanguage()
    {
      // The value is read and replaced under one lock, so a concurrent set cannot slip in between.
      lock (SyncRoot)
      {
        Datum<DpiParameterData> oldvalue = Data;
        // The old value and timestamp are kept and only the derived scaled data is rebuilt, for
        // example after a language change alters the text.
        Data = GetData(oldvalue.Value, oldvalue.UtcTimeStamp);
      }
    }

    #endregion IChangingData Implementation
  }
}
