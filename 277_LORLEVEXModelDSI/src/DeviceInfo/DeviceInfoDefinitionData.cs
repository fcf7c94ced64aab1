using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
  /// <summary>
  /// Definition Data for the DSI Model
  /// </summary>
  public class DeviceInfoDefinitionData: RecordInfo
  {
    /// <summary>
    /// Gets or sets the family text.
    /// </summary>
    /// <value>
    /// The family text.
    /// </value>
    public string FamilyText
    {
      [DebuggerStepThrough]
      get
      {
        return m_familyText;
      }
      set
      {
        // Null is rejected before the freeze check, so a null value always raises the argument
        // error even on an immutable record. Trailing nulls and white space are trimmed, so padded
        // and unpadded text compare equal.
        Guard.ArgumentNotNull(value, "value");
        FailIfImmutable();
        m_familyText = value.TrimEndNullWhite();
      }
    }

    /// <summary>
    /// Gets or sets the configuration text.
    /// </summary>
    /// <value>
    /// The configuration text.
    /// </value>
    public string ConfigText
    {
      [DebuggerStepThrough]
      get
      {
        return m_configText;
      }
      set
      {
        Guard.ArgumentNotNull(value, "value");
        FailIfImmutable();
        m_configText = value.TrimEndNullWhite();
      }
    }
    
    /// <summary>
    /// Gets or sets the product series number.
    /// </summary>
    /// <value>
    /// The product series number.
    /// </value>
    public byte ProductSeriesNumber
    {
      [DebuggerStepThrough]
      get
      {
        return m_productSeriesNumber;
      }
      set
      {
        FailIfImmutable();
        m_productSeriesNumber = value;
      }
    }

    /// <summary>
    /// Gets or sets the DSI support bits.
    /// </summary>
    /// <value>
    /// The support bits.
    /// </value>
    public DsiSupportBits SupportBits
    {
      [DebuggerStepThrough]
      get
      {
        return m_supportBits;
      }
      set
      {
        FailIfImmutable();
        m_supportBits = value;
      }
    }

    /// <summary>
    /// Gets or sets the DSI extended support bits.
    /// </summary>
    /// <value>
    /// The extended support bits.
    /// </value>
    public DsiExtendedSupportBits ExtendedSupportBits
    {
      [DebuggerStepThrough]
      get
      {
        return m_extendedSupportBits;
      }
      set
      {
        FailIfImmutable();
        m_extendedSupportBits = value;
      }
    }

    /// <summary>
    /// Determines whether data record is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <param name="recordType">Type of the record.</param>
    /// <returns>
    ///   <c>true</c> if [is equal to data] [the specified data]; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(RecordInfo obj, RecordTypes recordType)
    {
      // A null or a record of another type yields false rather than an exception.
      var that = obj as DeviceInfoDefinitionData;
      if(that.IsNull())
      {
        return false;
      }

      // Starts true so a call whose recordType lacks DeviceInfoDefinitionData treats the records
      // as equal without comparing any field.
      var toRet = true;

      if(recordType.HasFlag(RecordTypes.Database))
      {
        toRet &= m_familyText == that.m_familyText && 
                 m_configText == that.m_configText &&
                 m_productSeriesNumber == that.m_productSeriesNumber &&
                 m_supportBits == that.m_supportBits &&
                 m_extendedSupportBits == that.m_extendedSupportBits;
      }

      return toRet;
    }

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // Hashes every field that Equals compares. Keep the two lists in step when a field is added.
      return IntHashAlgorithm.GetHashCode(m_familyText, m_configText, m_productSeriesNumber, m_supportBits, m_extendedSupportBits);
    }
      
    #region Private Fields
    
    private string m_familyText = string.Empty;
    private string m_configText = string.Empty;
    /// <summary>
    /// A new record starts at series 1, not 0.
    /// </summary>
    private byte m_productSeriesNumber = 1;
    private DsiSupportBits m_supportBits = (DsiSupportBits)0;
    private DsiExtendedSupportBits m_extendedSupportBits = (DsiExtendedSupportBits)0;
    #endregion

    #region RecordInfo Members

    /// <summary>
    /// Copies through the public setters, which run on the new unfrozen instance, so
    /// FailIfImmutable does not throw and the text values are trimmed again.
    /// </summary>
    protected override RecordInfo CloneUnfrozenOverride()
    {
      return new DeviceInfoDefinitionData
             {
               FamilyText = FamilyText,
               ConfigText = ConfigText,
               ProductSeriesNumber = ProductSeriesNumber,
               SupportBits = SupportBits,
               ExtendedSupportBits = ExtendedSupportBits,
             };
    }

    #endregion
  }
}
