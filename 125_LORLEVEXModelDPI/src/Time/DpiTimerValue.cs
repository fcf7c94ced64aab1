/*
 * Changing data for one timer's current value, whose rules depend on the owning timer's type.
 * Values are checked by timer type and then by the manager. TryGetValue builds them from a
 * DateTime for clock timers or a TimeSpan for elapsed timers, within each type's Minimum and
 * Maximum. A successful SetData also tells the device info that its configuration changed.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
  internal class DpiTimerValue : BasicChangingData<TimerData, IDpiTimeClass>, IDpiTimerValue
  {
    public DpiTimerValue(IDpiTimerItem owner, string pathId)
      : base(owner.Manager, pathId)
    {
      m_owner = owner;
    }

    public IDpiTimerItem Owner
    {
      [DebuggerStepThrough]
      get { return m_owner; }
    }

    /// <summary>
    /// The device info is notified only when the base call succeeds, using the datum's timestamp.
    /// The cast throws if DeviceInfo is not an IStdDriveDeviceInfoClass.
    /// </summary>
    public override bool SetData(Datum data, UpdatedDataSet updater)
    {
      var result = base.SetData(data, updater);

      if (result)
      {
        var deviceInfo = (IStdDriveDeviceInfoClass) Manager.DeviceInfo;

        deviceInfo.ConfigValueChanged(updater, data.UtcTimeStamp);
      }

      return result;
    }

    #region IDpiMessageReadWrite Members

    public override Datum<TimerData> GetData(TimerData value, DateTime utcTimeStamp)
    {
      // The datum's text comes from TimerData.ToString, with no separate numeric part.
      return new Datum<TimerData>(value, value.ToString(), utcTimeStamp);
    }

    #endregion

    #region IChangingData Members

    public override string Description
    {
      get
      {
        return string.Format(System.Globalization.CultureInfo.CurrentCulture,
          Resources.Desc_TimerValue, Owner.TimerInstance);
      }
    }

    /// <summary>
    /// The default is a zero value that carries the descriptor options for this timer's type,
    /// stamped DateTime.MinValue.
    /// </summary>
    public override Datum<TimerData> Default
    {
      get
      {
        DpiTimerDescriptorOptions timerType = TimerData.GetDefaultOptions(Owner.TimerType);

        return GetData(new TimerData(0, timerType), DateTime.MinValue);
      }
    }

    #endregion

      /// <summary>
      /// Text input is not supported: this always returns the default value with a failure result.
      /// </summary>
      public ValidateResponse<TimerData> TryGetValue(string valueString)
      {
          return new ValidateResponse<TimerData>(default(TimerData), new Result("Cannot parse data from a string."));
      }

    #region IWritableData<TimerData> Members

    public IWritable<TimerData> WriteSource { get; set; }

    /// <summary>
    /// Real-time-clock and system-time values must pass IsValidTime first. Every other type goes
    /// straight to the manager's validation.
    /// </summary>
    public ValidateResponse<TimerData> Validate(TimerData value)
    {
      switch (m_owner.TimerType)
      {
        case DpiTimerType.RealTimeClock:
        case DpiTimerType.SystemTime:
          if (!value.IsValidTime)
            return
              new ValidateResponse<TimerData>(value, new Result("non-valid data"));
          break;
      }
      return Manager.Validate(this, value);
    }

    #endregion

    #region IDpiTimerValue members

    public Result CanWrite
    {
      get { return Manager.CanWrite(this); }
    }

    /// <summary>
    /// Only real-time-clock and system-time timers accept a DateTime, with inclusive bounds. A time
    /// outside the range, or any other timer type, returns false with the default value.
    /// </summary>
    public bool TryGetValue(DateTime dateTime, out TimerData value)
    {
      value = default(TimerData);

      switch (Owner.TimerType)
      {
        case DpiTimerType.RealTimeClock:

          if (dateTime < TimerRtc.Minimum.DateTime || dateTime > TimerRtc.Maximum.DateTime)
            return false;

          value = new TimerData(new TimerRtc(dateTime));
          return true;

        case DpiTimerType.SystemTime:

          if (dateTime < TimerSystem.Minimum.DateTime || dateTime > TimerSystem.Maximum.DateTime)
            return false;

          value = new TimerData(new TimerSystem(dateTime));
          return true;
      }
      return false;
    }

    /// <summary>
    /// Only elapsed-time timers accept a TimeSpan, with inclusive bounds. Any other type returns
    /// false.
    /// </summary>
    public bool TryGetValue(TimeSpan timeSpan, out TimerData value)
    {
      value = default(TimerData);

      switch (Owner.TimerType)
      {
        case DpiTimerType.ElapsedTime:

          if (timeSpan < TimerElapsed.Minimum.TimeSpan || timeSpan > TimerElapsed.Maximum.TimeSpan)
            return false;

          value = new TimerData(new TimerElapsed(timeSpan));
          return true;
      }
      return false;
    }

    #endregion

    private IDpiTimerItem m_owner;
  }
}
