/*
 * Wraps one timer's clock status flags as changing data for that timer. Each value becomes a datum
 * that carries the flags, their bit string and their 64-bit number. Minimum, Maximum and
 * TryGetData let the flags be charted as unsigned 64-bit trend values.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
  internal class DpiClockStatusBits : BasicChangingData<DpiClockStatusOptions, IDpiTimeClass>, IDpiClockStatusBits
  {
    internal DpiClockStatusBits(IDpiTimerItem owner, string pathID)
      : base(owner.Manager, pathID)
    {
      m_owner = owner;
    }

    public IDpiTimerItem Owner
    {
      [DebuggerStepThrough]
      get { return m_owner; }
    }

    /// <summary>
    /// The bit string is built from the 32-bit form of the flags, while the numeric part widens
    /// them to ulong.
    /// </summary>
    public override Datum<DpiClockStatusOptions> GetData(DpiClockStatusOptions value, DateTime utcTimeStamp)
    {
      return new Datum<DpiClockStatusOptions>(value,
        Math2.ToBitString((uint)value), (ulong)value,
        utcTimeStamp);
    }

    #region IChangingData Members

    public override string Description
    {
      get
      {
        return string.Format(System.Globalization.CultureInfo.CurrentCulture,
          Resources.ClockStatusDescription, Owner.TimerInstance);
      }
    }

    public override Datum<DpiClockStatusOptions> Default
    {
      get { return GetData(DpiClockStatusOptions.None, DateTime.MinValue); }
    }

    #endregion

    #region ITrendData Members

    public DatumVariantType DataUsage
    {
      get
      {
        return DatumVariantType.UInt_64;
      }
    }

    public Datum Minimum
    {
      get { return GetData(DpiClockStatusOptions.None, DateTime.MinValue); }
    }

    public Datum Maximum
    {
      // The complement of None sets every bit that None leaves clear, so it gives the top of the
      // trend range.
      get { return GetData(~DpiClockStatusOptions.None, DateTime.MinValue); }
    }

    public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
    {
      // Passing through uint keeps only the low 32 bits. For example, a trend value of 0x100000005
      // becomes flags 5.
      data = GetData((DpiClockStatusOptions)(uint)trendValue.UInt_64, utcTimeStamp);
      return Result.GetSuccessResult();
    }

    #endregion

    private IDpiTimerItem m_owner;
  }
}
