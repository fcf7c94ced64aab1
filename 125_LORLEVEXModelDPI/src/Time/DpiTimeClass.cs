/*
 * Holds the device's time object: its timers, its table of time zones, the active zone ID, custom
 * zone data and a time command. The static constructor registers this type's adapters once, keyed
 * by its GUID. Initialize then builds zones and timers from DefinitionData and wires read and
 * write sources from the registered factory. After that, path lookups route "Instance_" paths to a
 * timer. Live and language data are copied in and out by list position, and TryGetDpiTimeZone maps
 * a system time zone to a device zone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DiagnosticsResult = LORLEVEX.Utilities.Result;
using Iuxml = LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.Time
{
  internal class DpiTimeClass : DpiModuleData, IDpiTimeClass
  {
    #region Constants

    /// <summary>
    /// The same GUID string keys the static adapter registrations and is passed to the base
    /// constructor as the data GUID.
    /// </summary>
    internal const string IDpiTimeGuid = "0A050C6E-412B-4850-AB04-C6DF7713C40A";
    /// <summary>
    /// PredefinedTimer always returns the first timer in the list.
    /// </summary>
    private const int s_PredefinedTimerIndex = 0;

    private const string s_Instance_PathPrefix = "Instance_";
    private const string s_TimeCommandWritePathId = "TimeCommandWrite";
    private const string s_ActiveTimeZoneIDPathId = "ActiveTimeZoneID";
    private const string s_CustomTimeZoneData = "CustomTimeZoneData";

    #endregion
    #region Static constructor

    /// <summary>
    /// This runs once per process, before the type's first use. Each registration assigns through
    /// an indexer, so a later assignment to the same key replaces the earlier one rather than
    /// throwing.
    /// </summary>
    static DpiTimeClass()
    {
      Guid timeConfigurationDataId = Guid.Parse(IDpiTimeGuid);

      //Changing data settup
      var dataToConnection = new DataToConnectionId(timeConfigurationDataId,
        typeof(DpiMessage).GUID);

      Adapters.ChangingDataToSourceAdapterFactories[dataToConnection] = new DpiReadSourceFactory();

      //live data setup
      Adapters.DefinitionConnectionAdapters[dataToConnection] = new TimeDefinitionDpiAdapter();
      StdDriveAdapters.ConnectionLangAdapters[dataToConnection] = new TimeLanguageDpiAdapter();
      Adapters.RecordDownloadAdapters[dataToConnection] = new TimeUploadDownloadAdapter(null);

      //iuxml
      Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[timeConfigurationDataId] = new TimeDefinitionIuxmlAdapter();
      StdDriveAdapters.IudxLangAdapters[timeConfigurationDataId] = new TimeLanguageIuxmlAdapter();

      var iuxmlConfigAdapter = new TimeLiveIuxmlAdapter();
      Iuxml.IuxmlAdapters.IucxModuleDataLiveAdapters[timeConfigurationDataId] = iuxmlConfigAdapter;

      //Catalog
      Adapters.CatalogAdapters[typeof (DpiTimeClass)] = new TimeCatalogAdapter();

      //Live Utility
      Adapters.LiveUtilityAdapters[timeConfigurationDataId] = new TimeLiveUtilityAdapter();
    }

    #endregion

    /// <summary>
    /// Initialize builds from this default until a caller assigns other definition data.
    /// </summary>
    private TimeDefinitionData m_definitionData = new TimeDefinitionData();

    #region Constructors

    /// <summary>
    /// The read-only collections wrap the live lists, so zones and timers that Initialize adds
    /// later show through Timers and TimeZones.
    /// </summary>
    public DpiTimeClass()
      : base(new Guid(IDpiTimeGuid))
    {
      m_timeCommandWrite = new DpiTimeCommandWriteValue(this, s_TimeCommandWritePathId);

      m_timeZones = new List<DpiTimeZone>();
      m_readonlyTimeZones = new ReadOnlyCollection<DpiTimeZone>(m_timeZones);
      m_activeTimeZoneID = new DpiActiveTimeZoneID(this, s_ActiveTimeZoneIDPathId);

      m_customTimeZoneData = new DpiCustomTimeZoneDataValue(this, s_CustomTimeZoneData);

      m_timers = new List<IDpiTimerItem>();
      m_readonlyTimers = new ReadOnlyCollection<IDpiTimerItem>(m_timers);
    }

    #endregion

    #region IDpiModuleData members

    /// <summary>
    /// When the device is unsupported, this returns Version0 right after the base call, which
    /// leaves the zone and timer lists empty. TimeZoneCatalog must be set before this runs, because
    /// it is read on the next line.
    /// </summary>
    protected override Version Initialize(TaskToken token)
    {
      base.Initialize(token);

      if (!IsSupported)
        return Math2.Version0;

      m_activeTimeZoneID.DefaultActiveTimeZoneID = TimeZoneCatalog.DefaultActiveTimeZoneID;

      //Establish ILiveCacheData(s)
      Owner.RecordCacheAdapters[DataGuid] = new TimeLiveCacheAdapter(this);
      Owner.CompareCacheAdapters[DataGuid] = new TimeLiveCacheAdapter(this);

      //Setup Upload manager
      var adapter = new TimeUploadDownloadAdapter(this);
      DeviceInfo.UploadPort.UploadAdapters.Add(adapter);
      DeviceInfo.DownloadPort.DownloadAdapters.Add(adapter);

      DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, adapter);
      DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, adapter);

      // Each zone starts with an empty display name, which SetLanguageData fills in later. A zone
      // with no data gets the default struct.
      foreach (var timeZone in DefinitionData.TimeZones)
      {
        var dpiTimeZone = new DpiTimeZone(timeZone.ID, string.Empty, timeZone.TimeZoneData.GetValueOrDefault());
        m_timeZones.Add(dpiTimeZone);
      }

      // Instance numbers start at 1, but path prefixes use the zero-based index. The third timer
      // (i = 2) gets instance 3 and the prefix "Instance_" plus ToDecString(2).
      for (int i = 0; i < DefinitionData.Timers.Count; i++)
      {
        var timer = new DpiTimerItem(this,
          (ushort) (i + 1),
          s_Instance_PathPrefix + Math2.ToDecString(i),
          DefinitionData.Timers[i].Type);

        m_timers.Add(timer);
      }

      // The factory is looked up by the connection's primary type. When that lookup gives nothing
      // or something that is not an IReadSourceFactory, the sources stay unassigned.
      DataToConnectionId dataToConnectionId = new DataToConnectionId(new Guid(IDpiTimeGuid), Connection.PrimaryConnectionType);
      object factory;
      Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(dataToConnectionId, out factory);

      var readSourceFactory = factory as IReadSourceFactory;
      if (readSourceFactory.IsNotNull())
      {
        m_timeCommandWrite.WriteSource = readSourceFactory.GetDpiTimeCommandWriteWriter(m_timeCommandWrite);

        m_activeTimeZoneID.WriteSource = readSourceFactory.GetDpiActiveTimeZoneIDReader(m_activeTimeZoneID);
        // One object serves as both writer and reader here. The cast throws if that object does
        // not implement IReadable.
        m_activeTimeZoneID.ReadSource = (IReadable) m_activeTimeZoneID.WriteSource;


        m_customTimeZoneData.WriteSource = readSourceFactory.GetDpiCustomTimeZoneDataReaderWriter(m_customTimeZoneData);
        m_customTimeZoneData.ReadSource = (IReadable) m_customTimeZoneData.WriteSource;

        // This loop needs the timers to exist already, so it must come after the timer
        // construction loop.
        foreach (var timer in Timers)
        {
          ((DpiTimerItem) (timer)).UpdateReadWriteSources(readSourceFactory);
        }
      }

      return DefinitionData.Version;
    }

    /// <summary>
    /// Checked each time it is read. It requires the TimeObj support flag and a device that is not
    /// in boot mode.
    /// </summary>
    public override bool IsSupported
    {
      get
      {
        return DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.TimeObj) &&
               !DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value);
      }
    }

    /// <summary>
    /// Returns true only when the device is supported and the catalog forces it.
    /// </summary>
    public bool DownloadTimezoneOutsideOfConfigBlocks
    {
      get
      {
        if (!IsSupported)
          return false;

        if (TimeZoneCatalog.ForceTimezoneOutsideConfigBlocks)
          return true;

        return false;
      }
    }

    #endregion

    #region IDpiTimeClass Members

    /// <summary>
    /// Returns null when there are no timers, for example when Initialize stopped because the
    /// device is unsupported.
    /// </summary>
    public IDpiTimerItem PredefinedTimer
    {
      get
      {
        if (Timers.Count <= 0)
          return null;

        return Timers[s_PredefinedTimerIndex];
      }
    }

    public IReadOnlyList<IDpiTimerItem> Timers
    {
      [DebuggerStepThrough]
      get { return m_readonlyTimers; }
    }

    public ReadOnlyCollection<DpiTimeZone> TimeZones
    {
      [DebuggerStepThrough]
      get { return m_readonlyTimeZones; }
    }

    public IDpiActiveTimeZoneID ActiveTimeZoneID
    {
      [DebuggerStepThrough]
      get { return m_activeTimeZoneID; }
    }

    public IDpiCustomTimeZoneDataValue CustomTimeZoneData
    {
      [DebuggerStepThrough]
      get { return m_customTimeZoneData; }
    }

    public IDpiTimeCommandWriteValue TimeCommandWrite
    {
      [DebuggerStepThrough]
      get { return m_timeCommandWrite; }
    }

    #endregion

    public TimeDefinitionData DefinitionData
    {
      [DebuggerStepThrough]
      get { return m_definitionData; }

      [DebuggerStepThrough]
      set
      {
        // A null assignment is rejected, so Initialize can always read DefinitionData.
        if (value.IsNull())
          throw new ArgumentNullException();

        m_definitionData = value;
      }
    }

    public bool IsTimeZonesSupported
    {
      get { return TimeZones.Count > 0; }
    }

    #region Changing Data

    /// <summary>
    /// data must not be null. Timers are matched to data.TimerValues by index. When data has fewer
    /// entries than there are timers, the remaining timers are passed null.
    /// </summary>
    public void SetLiveData(TimeLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp,
      UpdatedDataSet updater)
    {
      ActiveTimeZoneID.SetDataOrDefault(data.ActiveTimeZoneID, options, utcTimeStamp, updater);

      DpiTimeZoneData? customTimeZoneData = null;
      if (data.CustomTimeZoneData.IsNotNull())
      {
        DpiTimeZoneData dataValue = data.CustomTimeZoneData.Value;
        // The custom zone is rebuilt field by field into a new struct before it is stored.
        customTimeZoneData = new DpiTimeZoneData(
          dataValue.StandardBias,
          dataValue.StandardMonth,
          dataValue.StandardDayOfWeek,
          dataValue.StandardWeek,
          dataValue.StandardHour,
          dataValue.StandardMinute,
          dataValue.StandardSecond,
          dataValue.DaylightBias,
          dataValue.DaylightMonth,
          dataValue.DaylightDayOfWeek,
          dataValue.DaylightWeek,
          dataValue.DaylightHour,
          dataValue.DaylightMinute,
          dataValue.DaylightSecond);
      }
      CustomTimeZoneData.SetDataOrDefault(customTimeZoneData, options, utcTimeStamp, updater);

      for (int i = 0; i < Timers.Count; i++)
      {
        DpiClockOptionsEnableOptions? clockOptionsEnable = null;
        if (data.TimerValues.Count > i)
          clockOptionsEnable = data.TimerValues[i].ClockOptionsEnable;

        Timers[i].ClockOptionsEnable.SetDataOrDefault(clockOptionsEnable, options, utcTimeStamp, updater);
      }
    }

    /// <summary>
    /// Returns null when the device is unsupported. Otherwise it adds one timer entry per timer, in
    /// list order, which is the index pairing that SetLiveData expects.
    /// </summary>
    public TimeLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
    {
      if (!IsSupported)
        return null;

      TimeLiveData newData = new TimeLiveData();
      newData.RecordType = loadTypes;
      newData.Version = ObjectVersion;

      newData.ActiveTimeZoneID = ActiveTimeZoneID.Data.Value;
      newData.CustomTimeZoneData = CustomTimeZoneData.Data.Value;

      for (int i = 0; i < Timers.Count; i++)
      {
        newData.TimerValues.Add(new TimeLiveTimerData());
        newData.TimerValues[i].ClockOptionsEnable = Timers[i].ClockOptionsEnable.Data.Value;
      }

      return newData;
    }


    #endregion

    #region Language members

    /// <summary>
    /// Timers and zones are matched by index. A position missing from languageData gets an empty
    /// default object instead.
    /// </summary>
    public void SetLanguageData(TimeLanguageData languageData)
    {
      Guard.ArgumentNotNull(languageData, "languageData");

      for (int i = 0; i < m_timers.Count; i++)
      {
        TimeLanguageTimerData itemLang = new TimeLanguageTimerData();
        if (languageData.Timers.Count > i)
          itemLang = languageData.Timers[i];

        ((DpiTimerItem) (m_timers[i])).LoadLanguageData(itemLang);
      }

      for (int i = 0; i < m_timeZones.Count; i++)
      {
        TimeLanguageTimeZoneData itemLang = new TimeLanguageTimeZoneData();
        if (languageData.TimeZones.Count > i)
          itemLang = languageData.TimeZones[i];

        var zone = m_timeZones[i];

        // The zone is replaced rather than changed, keeping its ID and data but taking the new
        // display name. Because the write goes to m_timeZones, TimeZones shows the change.
        m_timeZones[i] = new DpiTimeZone(zone.ID, itemLang.DisplayName, zone.TimeZoneData);
      }
    }

    #endregion

    #region Cacheable members

    /// <summary>
    /// The clone has default definition data and empty lists until Initialize runs on it.
    /// </summary>
    protected override CacheableObject CloneWithoutData()
    {
      return new DpiTimeClass();
    }

    #endregion

    #region ChangingData search

    /// <summary>
    /// For "Instance_2_ClockStatus", the prefix is 9 characters long and the next '_' is at 10, so
    /// the middle text is "2". If that parses, Timers[2] resolves the full path. The number is the
    /// zero-based list index, not TimerInstance.
    /// </summary>
    public override bool TryGetChangingData(string pathId, out IChangingData changingData)
    {
      changingData = null;

      if (pathId.StartsWith(s_Instance_PathPrefix, StringComparison.Ordinal))
      {
        var middleValueIndexEnd = pathId.IndexOf('_', s_Instance_PathPrefix.Length);

        // Rejects "Instance_5", which has no second underscore, and "Instance_5_", which has
        // nothing after it.
        if (middleValueIndexEnd < 0 || middleValueIndexEnd == pathId.Length - 1)
          return false;

        int instance;
        if (!Math2.TryParseInteger(pathId.Substring(s_Instance_PathPrefix.Length,
          middleValueIndexEnd - s_Instance_PathPrefix.Length), out instance))
          instance = -1;

        // A failed parse is mapped to -1 so that it falls into the same rejection as an
        // out-of-range index.
        if (instance < 0 || Timers.Count <= instance)
        {
          changingData = null;
          return false;
        }

        return ((DpiTimerItem) (Timers[instance])).TryGetChangingData(pathId, out changingData);
      }

      // Any other path must match one of the three fixed IDs exactly.
      switch (pathId)
      {
        case s_ActiveTimeZoneIDPathId:
          changingData = m_activeTimeZoneID;
          break;
        case s_CustomTimeZoneData:
          changingData = m_customTimeZoneData;
          break;
        case s_TimeCommandWritePathId:
          changingData = m_timeCommandWrite;
          break;
        default:
          changingData = null;
          break;
      }

      return changingData.IsNotNull();
    }

    #endregion

    #region IChangingData Members

    public override string Description
    {
      get { return Resources.Time_Description; }
    }

    /// <summary>
    /// When unsupported, this returns a failure that names the port and the target's description.
    /// Otherwise the base class decides.
    /// </summary>
    public override DiagnosticsResult CanWrite(IChangingData writable)
    {
      if (!IsSupported)
      {
        string errorText = string.Format(System.Globalization.CultureInfo.CurrentCulture,
          Resources.NotSupportedPtX_XYZ1, Port.Number, writable.Description);

        return new DiagnosticsResult("Time class isn't supported - can't write.",
          Resources.NotSupported_Header, errorText);
      }

      return base.CanWrite(writable);
    }

    #endregion

    private List<IDpiTimerItem> m_timers;
    private ReadOnlyCollection<IDpiTimerItem> m_readonlyTimers;

    private List<DpiTimeZone> m_timeZones;
    private ReadOnlyCollection<DpiTimeZone> m_readonlyTimeZones;

    private DpiActiveTimeZoneID m_activeTimeZoneID;
    private DpiCustomTimeZoneDataValue m_customTimeZoneData;
    private DpiTimeCommandWriteValue m_timeCommandWrite;

    /// <summary>
    /// Initialize, DownloadTimezoneOutsideOfConfigBlocks (when supported) and TryGetDpiTimeZone
    /// read this without a null check, so it must be set first.
    /// </summary>
    public TimeCatalogData TimeZoneCatalog { get; set; }

    /// <summary>
    /// Returns true when the catalog maps the system zone to a device zone with identical rules,
    /// and null when a custom zone is built instead. Returns false, with dpiTimeZone set to null,
    /// when custom zone data is unsupported or the system zone cannot be converted.
    /// </summary>
    public bool? TryGetDpiTimeZone(TimeZoneInfo timeZoneInfo, out DpiTimeZone dpiTimeZone)
    {
      if (!((IDpiTimeClass) this).CustomTimeZoneData.IsSupported)
      {
        dpiTimeZone = null;
        return false;
      }

      DpiTimeZoneData data;
      if (!DpiTimeZoneData.TryGet(timeZoneInfo, out data))
      {
        dpiTimeZone = null;
        return false;
      }

      ushort dpiTimeZoneId;
      if (TimeZoneCatalog.TimeZoneMap.TryGetValue(timeZoneInfo.Id, out dpiTimeZoneId))
      {
        dpiTimeZone = TimeZones.FirstOrDefault(a => a.ID == dpiTimeZoneId);

        // If the mapped ID has no matching entry in TimeZones, FirstOrDefault gives null and the
        // custom zone below is used instead.
        if (dpiTimeZone.IsNotNull() && dpiTimeZone.TimeZoneData.Equals(data))
          return true;
      }

      // A custom zone uses ID ushort.MaxValue (65535). The null return tells the caller that the
      // zone did not come from TimeZones.
      dpiTimeZone = new DpiTimeZone(ushort.MaxValue, "Custom Time Zone", data);
      return null;
    }
  }
}
