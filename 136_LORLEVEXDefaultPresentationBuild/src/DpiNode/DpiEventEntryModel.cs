/*
 * Presents one DPI status-event entry: its code, text, time, trip state and help location, plus
 * one parameter model per (parameter, value) pair recorded with the event. The constructor and
 * UpdateInfo snapshot the entry's EventInfo and rebuild the parameter list. SetTimeToDriveTimeZone
 * rewrites the time text, and UpdateCurrrentTripIndex changes which entry counts as the active
 * trip. Help file and topic are derived from the port, the instance, the event code and the
 * catalog's PeripheralsInHostQueues value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.DefaultPresentationBuilders.Properties;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
  public class DpiEventEntryModel : NotifyPropertyChanged, IEventEntryParametersModel, IEventEntryModel
  {
    private const int s_StatusEventCodeMaxValue = 14999;
    private IDpiEventEntryValue m_entryValue;
    private EventInfo m_eventInfo;
    private ushort m_currentTripIndex;
    private string m_time;
    private ushort m_instance;
    private readonly ObservableCollection<IParameterStatusEventModel> m_parameterStatusEventModels = new ObservableCollection<IParameterStatusEventModel>();
    private IDpiPort m_port;
    private string m_standardHelpFilePath;

    public DpiEventEntryModel(IDpiEventEntryValue entryValue, string statusEventType, string helpFilePath, IDpiPort port, ushort instance)
    {
      this.m_entryValue = entryValue;
      this.m_eventInfo = entryValue.Data.Value;
      this.m_time = this.m_eventInfo.TimeStamp.ToString();
      this.StatusEventType = statusEventType;
      this.m_port = port;
      this.m_standardHelpFilePath = helpFilePath;
      this.m_instance = instance;
      this.LoadParameterValuesFromEventEntryValue();
      // The trip index is read once here. It is refreshed only through UpdateCurrrentTripIndex,
      // never by UpdateInfo.
      this.m_currentTripIndex = this.m_entryValue.Owner.EventTripIndex.Data.Value;
    }

    public void UpdateInfo(IDpiEventEntryValue entryValue)
    {
      this.m_entryValue = entryValue;
      this.m_eventInfo = entryValue.Data.Value;
      // Resets the time to the unconverted text, so a zone conversion is lost until
      // SetTimeToDriveTimeZone runs again.
      this.m_time = this.m_eventInfo.TimeStamp.ToString();
      this.LoadParameterValuesFromEventEntryValue();
      this.RaisePropertyChanged("Code");
      this.RaisePropertyChanged("Description");
      this.RaisePropertyChanged("EventEntryValue");
      this.RaisePropertyChanged("HelpFilePath");
      this.RaisePropertyChanged("HelpTopicID");
      this.RaisePropertyChanged("IsTripped");
      this.RaisePropertyChanged("Number");
      this.RaisePropertyChanged("ParameterStatusEventModels");
      this.RaisePropertyChanged("StatusEventType");
      this.RaisePropertyChanged("Time");
      this.RaisePropertyChanged("TimeColumnHeaderText");
    }

    private void LoadParameterValuesFromEventEntryValue()
    {
      this.m_parameterStatusEventModels.Clear();
      // Each (parameter number, raw value) tuple becomes a parameter model bound to the module
      // that owns the entry's manager.
      foreach (IParameterStatusEventModel statusEventModel in ((IEnumerable<Tuple<ushort, uint>>) this.m_entryValue.Data.Value.Data).Select<Tuple<ushort, uint>, IParameterStatusEventModel>((Func<Tuple<ushort, uint>, IParameterStatusEventModel>) (data => (IParameterStatusEventModel) new DpiParameterStatusEventModel(data, (this.m_entryValue.Owner.Manager as IDpiModuleData).Owner))))
        this.m_parameterStatusEventModels.Add(statusEventModel);
    }

    public IDpiEventEntryValue EventEntryValue => this.m_entryValue;

    /// <summary>
    /// One-based display number: entry index 0 shows as 1.
    /// </summary>
    public int Number => this.m_entryValue.Index + 1;

    public int Code => this.m_eventInfo.Code;

    public string Description => this.m_eventInfo.Text;

    public string Time => this.m_time;

    public string TimeColumnHeaderText
    {
      get
      {
        // Timestamps of a known timer type get the time-stamp header; an Unknown timer type gets
        // the elapsed-time header.
        if (this.m_eventInfo.TimeStamp.TimerType != DpiTimerType.Unknown)
          return Resources.TimeStamp;
        return Resources.ElapsedTime;
      }
    }

    public bool IsTripped
    {
      get
      {
        // Trip severity alone is not enough; only the entry at the current trip index is marked as
        // tripped.
        return this.m_eventInfo.Severity == EventSeverity.Trip && this.m_entryValue.Index == (int) this.m_currentTripIndex;
      }
    }

    public string StatusEventType { get; private set; }

    public string HelpFilePath
    {
      get
      {
        // On port 0, with PeripheralsInHostQueues equal to 1 and a code of at most 14999, the
        // thousands digit selects the port whose device help is used. For example, code 3012 reads
        // port 3's default module.
        if (this.m_port.Number == (byte) 0 && (int) this.m_port.Node.PrimaryModule.DeviceInfo.CatalogData.PeripheralsInHostQueues == 1 && this.Code <= 14999)
          return this.m_port.Node.GetDeviceHelpLocation((DraroVioId) this.m_port.Node.Ports[(byte) (this.Code / 1000)].DefaultModule.ModuleId);
        return this.m_standardHelpFilePath;
      }
    }

    public int? HelpTopicID => this.GetHelpTopicID();

    public ObservableCollection<IParameterStatusEventModel> ParameterStatusEventModels => this.m_parameterStatusEventModels;

    public void UpdateCurrrentTripIndex(ushort newValue)
    {
      this.m_currentTripIndex = newValue;
      this.RaisePropertyChanged("IsTripped");
    }

    public void SetTimeToDriveTimeZone(TimeZoneInfo timeZone)
    {
      if (!timeZone.IsNotNull())
        return;
      // Only real-time-clock and system timers carry a calendar time; other timer types keep the raw text.
      if (!(this.m_eventInfo.TimeStamp.TimerType == DpiTimerType.RealTimeClock) && !(this.m_eventInfo.TimeStamp.TimerType == DpiTimerType.SystemTime))
        return;
      // The stored DateTime is converted into the drive's zone and formatted invariantly as
      // year-month-day hours:minutes:seconds.milliseconds.
      this.m_time = TimeZoneInfo.ConvertTime(this.m_eventInfo.TimeStamp.DateTime.Value, timeZone).ToString("yyyy'-'MM'-'dd HH':'mm':'ss'.'fff", (IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
      this.RaisePropertyChanged("Time");
    }

    private int? GetHelpTopicID()
    {
      int topicBase;
      // Instance 1 gives 65536 and instance 2 gives 131072. Any other instance is shifted as
      // (instance + 3) << 16; for example, instance 0 gives 196608.
      switch (this.m_instance)
      {
        case 1:
          topicBase = 65536;
          break;
        case 2:
          topicBase = 131072;
          break;
        default:
          topicBase = ((int) this.m_instance + 3) << 16;
          break;
      }
      int? baseTopicId = new int?(topicBase);
      int? helpTopicId;
      // For port 0 with a code of at most 14999, PeripheralsInHostQueues decides the offset. A
      // value of 0 adds the full code, 1 adds only code % 1000 (instance 1, code 3012 gives
      // 65548), and any other value yields no topic.
      if (this.m_port.Number == (byte) 0 && this.Code <= 14999)
      {
        switch (this.m_port.Node.PrimaryModule.DeviceInfo.CatalogData.PeripheralsInHostQueues)
        {
          case 0:
            helpTopicId = baseTopicId.HasValue ? new int?(baseTopicId.GetValueOrDefault() + this.Code) : new int?();
            break;
          case 1:
            helpTopicId = baseTopicId.HasValue ? new int?(baseTopicId.GetValueOrDefault() + this.Code % 1000) : new int?();
            break;
          default:
            helpTopicId = new int?();
            break;
        }
      }
      else
        helpTopicId = baseTopicId.HasValue ? new int?(baseTopicId.GetValueOrDefault() + this.Code) : new int?();
      return helpTopicId;
    }
  }
}
