/*
 * Groups one timer's value, clock status and clock option flags, each with a path ID built from
 * the timer's prefix plus a fixed suffix. The owning time class creates the item and later calls
 * UpdateReadWriteSources to connect its data to the device. TryGetChangingData resolves a full
 * path to one of the three, and language data sets the timer's display text.
 */
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
  public class DpiTimerItem : IDpiTimerItem
  {
    /// <summary>
    /// The suffixes begin with '_', so a prefix "Instance_0" gives paths like
    /// "Instance_0_TimerValue". This is the shape DpiTimeClass parses to find the timer index.
    /// </summary>
    public DpiTimerItem(IDpiTimeClass owner, ushort instance, string pathPrefix, DpiTimerType timerType)
    {
      m_owner = owner;
      TimerInstance = instance;

      TimerType = timerType;

      m_timerValue = new DpiTimerValue(this, pathPrefix + s_TimerValuePath);
      m_clockStatusBits = new DpiClockStatusBits(this, pathPrefix + s_ClockStatusPath);
      m_clockOptionsEnableBits = new DpiClockOptionsEnableBits(this, pathPrefix + s_ClockOptionsEnable);
      m_instancePathPrefix = pathPrefix;
    }

    public IDpiTimeClass Manager
    {
      [DebuggerStepThrough]
      get { return m_owner; }
    }

    #region IDpiTimerItem Members

    public ushort TimerInstance { get; private set; }

    /// <summary>
    /// Stays null until LoadLanguageData supplies text.
    /// </summary>
    public string TimerText { get; private set; }

    public IDpiTimerValue TimerValue
    {
      [DebuggerStepThrough]
      get { return m_timerValue; }
    }

    public IDpiClockStatusBits ClockStatus
    {
      [DebuggerStepThrough]
      get { return m_clockStatusBits; }
    }

    public IDpiClockOptionsEnableBits ClockOptionsEnable
    {
      [DebuggerStepThrough]
      get { return m_clockOptionsEnableBits; }
    }

    public DpiTimerType TimerType { get; private set; }

    #endregion

    internal void SaveLanguageData(TimeLanguageTimerData languageData)
    {
      languageData.Text = TimerText;
    }

    /// <summary>
    /// The text is assigned under this item's lock object.
    /// </summary>
    internal void LoadLanguageData(TimeLanguageTimerData languageData)
    {
      lock (m_lockObject)
      {
        TimerText = languageData.Text;
      }
    }

    /// <summary>
    /// The path must match a full path ID exactly. The three are checked in order, and no match
    /// returns false with null.
    /// </summary>
    public bool TryGetChangingData(string pathId, out IChangingData changingData)
    {
      changingData = null;

      if (pathId == TimerValue.PathId)
        changingData = TimerValue;
      else if (pathId == ClockOptionsEnable.PathId)
        changingData = ClockOptionsEnable;
      else if (pathId == ClockStatus.PathId)
        changingData = ClockStatus;

      return changingData.IsNotNull();
    }

    #region ILiveData Members

    private DpiTimerValue m_timerValue;
    private DpiClockStatusBits m_clockStatusBits;
    private DpiClockOptionsEnableBits m_clockOptionsEnableBits;

    #endregion

    private IDpiTimeClass m_owner;
    private string m_instancePathPrefix;

    /// <summary>
    /// The timer value reads from the full-data reader but writes through a separate writer. Clock
    /// status gets only a reader. Clock options use one object both ways, and the cast throws if it
    /// does not implement IReadable.
    /// </summary>
    internal void UpdateReadWriteSources(IReadSourceFactory factory)
    {
      IReadable timerFullSource = factory.GetDpiTimerFullDataReader(m_timerValue);
      m_timerValue.ReadSource = timerFullSource;
      m_timerValue.WriteSource = factory.GetDpiTimerValueWriter(m_timerValue);

      m_clockStatusBits.ReadSource = factory.GetDpiTimerClockStatusReader(m_clockStatusBits);

      IWritable<DpiClockOptionsEnableOptions> clockOptionsSource = factory.GetDpiTimerClockOptionsEnableReaderWriter(m_clockOptionsEnableBits);
      m_clockOptionsEnableBits.ReadSource = (IReadable) clockOptionsSource;
      m_clockOptionsEnableBits.WriteSource = clockOptionsSource;
    }

    #region paths

    private object m_lockObject = new object();
    private const string s_TimerValuePath = "_TimerValue";
    private const string s_ClockStatusPath = "_ClockStatus";
    private const string s_ClockOptionsEnable = "_ClockOptionsEnable";

    #endregion
  }
}
