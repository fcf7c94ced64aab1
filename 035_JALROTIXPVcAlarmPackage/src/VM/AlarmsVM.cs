using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

using JALROTIX.PVcAlarmPackage;
using JALROTIX.CommonLibrary.Designtime;


using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

using JALROTIX.CommonLibrary.Runtime.AlarmManager;

using JALROTIX.PVcBridgePackage.Interfaces;
using PVcBridgePackage.Interfaces;

using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PVcAlarmPackage.VM
{
  /// <summary>
  /// Class to represent the alarms config spec required to setup the MSG Alarm Block
  /// in the LD.
  /// </summary>
  /// <remarks> 
  /// <para>
  /// An instance of this class is a configuration data store for a single MSG Alarm Block 
  /// within the LD, each unique instance of the MSG Alarm Block is an alarm , the UI to 
  /// select the alarm and associated tags is a seperate control
  /// </para>
  /// <para>
  /// Histroy:
  /// 10-10-2011 : Initial Version
  /// </para>
  /// </remarks>
  public class AlarmsVM : IDisposable
  {
    #region * Data Members
    /// <summary>
    /// Reference to the Alarm Service, will live throughout the lifetime of the Alarm feature
    /// </summary>
    readonly IPVcAlarmManager m_AlarmSvc = null;

    /// <summary>
    /// The object containing the current global parameters.
    /// </summary>
    private readonly VMGlobalAlarmSetting m_globalAlarmSetting;

    /// <summary>
    /// Each entry wraps one service-side alarm by Id; the service is updated first and this list
    /// mirrors it.
    /// </summary>
    readonly BindingListView<VMAlarmConfigSpec> m_AlarmConfigSpecs;
    readonly BindingSource m_alarmBinding;


    /// <summary>
    /// Column count of a full clipboard row; GetRawAlarmSpec reads indices 0 to 14, so a row needs
    /// at least this many fields.
    /// </summary>
    private const int ALARM_NOTCMX_ITEMS_COUNT = 15; // Tag name Trigger Data Type, Edge Detect, Trigger Value, Dead Band Type, Dead Band Level, Alarm Message, Print, Email, Subject, AckRequired, Display, Log, BackColor, ForeColor)
    /// <summary>
    /// Column count of a CompactLogix 5370 row, which has no EmailReq or EmailTitle columns. Both
    /// are inserted before parsing so the row matches the 15-column layout.
    /// </summary>
    private const int ALARM_CMX_ITEMS_COUNT = 13; // Tag name, Trigger Data Type, Trigger Value, Alarm Message, Print, Ack required)
    #endregion

    private const uint DEFAULT_BACKCOLOR = 0x000068; //ALARM_BACKCOLOR
    private const uint DEFAULT_FORECOLOR = 0xf8f8f8; //ALARM_FORECOLOR WHITE

    #region * Public Properties
    /// <summary>
    /// Gets the global parameters.
    /// </summary>
    /// <value>The global parameters.</value>
    public VMGlobalAlarmSetting GlobalAlarmSetting
    {
      get { return m_globalAlarmSetting; }
    }

    /// <summary>
    /// Property to expose an BindingListView of VMALarmConfigSpecs essentially a list of them
    /// </summary>
    /// <remarks>
    /// If list is empty then no alarms
    /// </remarks>
    public BindingListView<VMAlarmConfigSpec> AlarmConfigSpecs
    {
      get { return m_AlarmConfigSpecs; }
    }

    public BindingSource AlarmSource
    {
      get { return m_alarmBinding; }
    }

    /// <summary>
    /// Gets the maximum number of alarms permitted.
    /// </summary>
    /// <value>The maximum alarms count.</value>
    public static int MaxAlarms {
      get { return 1000; }
    }

    #endregion

    #region * C'tors

    /// <summary>
    /// If the bridge service is not available, both lists stay empty, GlobalAlarmSetting stays null
    /// and AlarmSource gets no data source.
    /// </summary>
    public AlarmsVM()
    {
      m_AlarmConfigSpecs = new BindingListView<VMAlarmConfigSpec>();
      m_alarmBinding = new BindingSource();

      m_AlarmSvc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcAlarmManager;

      if (m_AlarmSvc == null) return;

      GlobalAlarmSetting spccSpec = new GlobalAlarmSetting();
      // The global setting is left null when the service cannot supply it, so callers of
      // GlobalAlarmSetting must allow for null.
      if (m_AlarmSvc.GetGlobalAlarmSetting(ref spccSpec))
      {
        m_globalAlarmSetting = new VMGlobalAlarmSetting(spccSpec, m_AlarmSvc);
      }

      List<AlarmConfigSpec> alarmConfigSpecs;
      if(m_AlarmSvc.GetAlarmConfigSpecs(out alarmConfigSpecs))
      {
        foreach(var alarmConfigSpec in alarmConfigSpecs)
        {
          m_AlarmConfigSpecs.Add(new VMAlarmConfigSpec(alarmConfigSpec, m_AlarmSvc));
        }
      }
      // The list is bound only after it is filled, so the binding sees the initial alarms as its
      // starting content.
      m_alarmBinding.DataSource = m_AlarmConfigSpecs;
    }

    #endregion

    #region * Public Methods

    /// <summary>
    /// Add a single alarm spec based on the last spec in the existing list,
    /// Cant add a new spec if no existing specs available
    /// </summary>
    public void AddAlarmConfigSpec()
    {
      // With no existing alarm to copy from, the service creates a spec with its own defaults.
      if (m_AlarmConfigSpecs.Count == 0)
      {
        int id;
        if (m_AlarmSvc.AddAlarmConfigSpec(out id))
        {
          AlarmConfigSpec alarmConfigSpec;
          if (m_AlarmSvc.GetAlarmConfigSpec(id, out alarmConfigSpec))
          {
            m_AlarmConfigSpecs.Add(new VMAlarmConfigSpec(alarmConfigSpec, m_AlarmSvc));
          }

          // MoveLast runs even if the re-read failed, in which case the current row is the
          // previous last alarm.
          m_alarmBinding.MoveLast();
        }
      }
      else
      {
        var alarmConfigSpec = m_AlarmConfigSpecs[m_AlarmConfigSpecs.Count - 1].GetAlarmConfigSpec();
        // Id 0 marks the copy as new, so the service assigns a fresh Id instead of reusing the
        // last alarm's Id.
        alarmConfigSpec.Id = 0;
        int id;
        if (m_AlarmSvc.AddAlarmConfigSpec(alarmConfigSpec, out id))
        {
          if (m_AlarmSvc.GetAlarmConfigSpec(id, out alarmConfigSpec))
          {
            m_AlarmConfigSpecs.Add(new VMAlarmConfigSpec(alarmConfigSpec, m_AlarmSvc));
          }

          m_alarmBinding.MoveLast();
        }
      }
    }

    /// <summary>
    /// Add alarms based on alarmSpecs.
    /// </summary>
    /// <param name="alarmSpecs"></param>
    public void AddAlarmConfigSpec(AlarmSpecs alarmSpecs, int position)
    {
      int id;
      var alarmConfigSpec = new AlarmConfigSpec
      {
        Id = 0,
        TriggerAddress = alarmSpecs.TriggerAddress,
        TriggDataType = alarmSpecs.TriggDataType,
        EdgeDetect = alarmSpecs.EdgeDetect,
        TriggerValue = alarmSpecs.TriggerValue,
        DeadBandType = alarmSpecs.DeadBandType,
        DeadBandLevel = alarmSpecs.DeadBandLevel,
        AlarmMessage = alarmSpecs.AlarmMessage,
        AckRequired = alarmSpecs.AckRequired,
        PrintReq = alarmSpecs.PrintReq,
        EmailReq = alarmSpecs.EmailReq,
        DispReq = alarmSpecs.DispReq,
        Log = alarmSpecs.Log,
        BackColor = alarmSpecs.BackColor,
        ForeColor = alarmSpecs.ForeColor,
        EmailTitle = alarmSpecs.EmailTitle
      };
      // The service creates the alarm first; the validated values are then written to it by Id,
      // one property at a time.
      bool ret = m_AlarmSvc.AddAlarmConfigSpec(alarmConfigSpec, out id);
     
      if (!ret) return;

      AlarmConfigSpec newAlarmConfigSpec;
      // The service's stored copy is the one wrapped, so any values it derives are kept; the
      // validated fields are overlaid after this.
      if (!m_AlarmSvc.GetAlarmConfigSpec(id, out newAlarmConfigSpec)) return;

      //Validate the table cell value.
      ValidatingCell(alarmConfigSpec);

      // Add TriggerValue
      m_AlarmSvc.SetAlarmConfigSpecProperty(id, "TriggerValue", alarmConfigSpec.TriggerValue);

      // Add AlarmMessage
      m_AlarmSvc.SetAlarmConfigSpecProperty(id, "AlarmMessage", alarmConfigSpec.AlarmMessage);

      // Add Dead Band Level
      m_AlarmSvc.SetAlarmConfigSpecProperty(id, "DeadBandLevel", alarmConfigSpec.DeadBandLevel);

      // Add Alarm Email Title
      m_AlarmSvc.SetAlarmConfigSpecProperty(id, "EmailTitle", alarmConfigSpec.EmailTitle);

      // Add Alarm print
      m_AlarmSvc.SetAlarmConfigSpecProperty(id, "PrintReq", alarmConfigSpec.PrintReq);

      // Add Alarm notification Email
      m_AlarmSvc.SetAlarmConfigSpecProperty(id, "EmailReq", alarmConfigSpec.EmailReq);

      // Keeps the wrapper in step with the properties just written; other fields keep what the
      // service returned.
      newAlarmConfigSpec.TriggerValue = alarmConfigSpec.TriggerValue;
      newAlarmConfigSpec.AlarmMessage = alarmConfigSpec.AlarmMessage;
      newAlarmConfigSpec.DeadBandLevel = alarmConfigSpec.DeadBandLevel;

      newAlarmConfigSpec.PrintReq = alarmConfigSpec.PrintReq;
      newAlarmConfigSpec.EmailReq = alarmConfigSpec.EmailReq;
      newAlarmConfigSpec.EmailTitle = alarmConfigSpec.EmailTitle;

      // Inserted at the given position rather than appended, so pasted rows land where the paste
      // started. Position must be between 0 and Count.
      m_AlarmConfigSpecs.Insert(position, new VMAlarmConfigSpec(newAlarmConfigSpec, m_AlarmSvc));
    }

    /// <summary>
    /// Remove list of AlarmConfigSpecs, which are bound to delete
    /// It will be deleted in underlayer service and ui, there will have four steps in the method.
    /// 1. Get all AlarmConfigSpecs from ui and put the Id value in the new list.
    /// 2. Call RemoveAlarmConfigSpecs method to delete the AlarmConfigSpecs from the LD which are in the list with the Id stored.
    /// 3. Remove the deleted AlarmConfigSpec from the return list.
    /// 4. Remove the deleted AlarmConfigSpec value from ui
    /// </summary>
    /// <param name="alarms"></param>
    public void RemoveAlarmConfigSpecs(List<VMAlarmConfigSpec> alarms)
    {
      if (m_AlarmSvc == null || alarms == null) return;

      // Ids are sent in the same order as alarms, so retList[i] reports the result for alarms[i].
      var alarmConfigSpecIds = new List<int>();
      foreach (var alarm in alarms)
      {
        alarmConfigSpecIds.Add(alarm.Id);
      }

      List<bool> retList = null;
      m_AlarmSvc.RemoveAlarmConfigSpecs(alarmConfigSpecIds, out retList);

      for (int i = 0; i < retList.Count; i++)
      {
        // Only the alarms the service confirms as removed leave the UI list; a failed removal
        // stays visible.
        if (retList[i]) m_AlarmConfigSpecs.Remove(alarms[i]);
      }
    }

    public void RefreshAlarmConfigSpecMessage()
    {
      // The same variable is passed by ref on every pass, so a failed lookup can leave the
      // previous alarm's text in it; the else branch writes empty text instead.
      string alarmMessage = null;
      foreach (VMAlarmConfigSpec alarmConfig in m_AlarmConfigSpecs)
      {
        if (m_AlarmSvc != null)
        {
          // SetAlarmMessage updates only the view model and sends nothing back to the service.
          if (m_AlarmSvc.GetAlarmConfigSepcMessage(alarmConfig.Id, out alarmMessage))
          {
            alarmConfig.SetAlarmMessage(alarmMessage);
          }
          else
          {
            alarmConfig.SetAlarmMessage(string.Empty);
          }
        }
      }
    }

    public void RefreshAlarmConfigSpecSubject()
    {
      string alarmMessage = null;
      foreach (VMAlarmConfigSpec alarmConfig in m_AlarmConfigSpecs)
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.GetAlarmConfigSepcSubject(alarmConfig.Id, out alarmMessage))
          {
            alarmConfig.SetAlarmSubject(alarmMessage);
          }
          else
          {
            alarmConfig.SetAlarmSubject(string.Empty);
          }
        }
      }
    }

    /// <summary>
    /// Reloads each trigger address from the service. An alarm the service no longer knows shows an
    /// empty address.
    /// </summary>
    public void RefreshTagName()
    {
      foreach (VMAlarmConfigSpec alarmConfig in m_AlarmConfigSpecs)
      {
        if (m_AlarmSvc != null)
        {
          AlarmConfigSpec alarmConfigSpec;
          if (m_AlarmSvc.GetAlarmConfigSpec(alarmConfig.Id, out alarmConfigSpec))
          {
            alarmConfig.SetAlarmTrigger(alarmConfigSpec.TriggerAddress);
          }
          else
          {
            alarmConfig.SetAlarmTrigger(string.Empty);
          }
        }
      }
    }

    #endregion

    #region IDisposable Members
    void Dispose(bool disposing)
    {
      if (disposing)
      {
        //dispose managed resources
        if (m_alarmBinding != null) m_alarmBinding.Dispose();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region Write alarm data into clipboard.
    /// <summary>
    /// Convert Clipboard data into a IEnumerable collection of alarm records. Ignore stale data.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<AlarmSpecs> ConvertToAlarmSpecs(string alarmData, bool isCompactLogix5370 = false)
    {
      // Null or empty clipboard text produces no alarms.
      if (string.IsNullOrEmpty(alarmData)) yield break;

      int maxcount = ALARM_NOTCMX_ITEMS_COUNT;
      if (isCompactLogix5370)
      {
        maxcount = ALARM_CMX_ITEMS_COUNT;
      }

      // Each row stand for one record. Using "tab" identify each coloum.
      // Using csv format instead of split directly.
      foreach (var r in GetRecordsFromClipboard(alarmData))
      {
        var ralarm = r.ToList();
        // Shorter rows are skipped, which drops headers or partial lines. Extra columns are
        // ignored.
        if (ralarm.Count >= maxcount)
        {
          if (isCompactLogix5370)
          {
            // Puts default EmailReq "false" and empty EmailTitle at indices 8 and 9. A 13-column
            // row becomes 15, so BackColor and ForeColor move to 13 and 14.
            ralarm.Insert(8, "false");
            ralarm.Insert(9, "");
          }
          yield return GetRawAlarmSpec(ralarm);
        }
      }
    }
    /// <summary>
    /// Generate AlarmSpecs
    /// </summary>
    /// <param name="rawAlarm"></param>
    /// <returns></returns>
    private AlarmSpecs GetRawAlarmSpec(List<string> rawAlarm)
    {
      // Text is matched against the converters' display names, the same ones ToTabbedString
      // writes, so copied rows paste back to the same values.
      var triggerDataTypeEnumConverter = new TriggerDataTypeEnumConverter();
      var deadBandTypeEnumConverter = new DeadBandTypeEnumConverter();
      var edgeDetectEnumConverter = new EdgeDetectEnumConverter();

      var alarmSpecs = new AlarmSpecs();
      alarmSpecs.TriggerAddress = rawAlarm[0] ?? string.Empty;
      // Any text other than the numeric name, including empty text, is read as BOOLEAN.
      alarmSpecs.TriggDataType = string.Equals(rawAlarm[1], triggerDataTypeEnumConverter.ALARM_NUMERIC, StringComparison.CurrentCultureIgnoreCase) ? EnumTriggerDataType.ALARM_NUMERIC : EnumTriggerDataType.ALARM_BIT;
      if (string.Equals(rawAlarm[2], edgeDetectEnumConverter.ALARM_FALLING, StringComparison.CurrentCultureIgnoreCase))
      {
        alarmSpecs.EdgeDetect = EnumEdgeDetect.ALARM_FALLING;
      }
      else if (string.Equals(rawAlarm[2], edgeDetectEnumConverter.ALARM_RISING, StringComparison.CurrentCultureIgnoreCase))
      {
        alarmSpecs.EdgeDetect = EnumEdgeDetect.ALARM_RISING;
      }
      else
      {
        alarmSpecs.EdgeDetect = EnumEdgeDetect.ALARM_LEVEL;
      }

      double tempDouble;
      // Numbers are parsed with the current culture, as ToTabbedString writes them. Unparsable
      // text gives 1.0 for the trigger value and 0.0 for the dead band level.
      alarmSpecs.TriggerValue = double.TryParse(rawAlarm[3], out tempDouble) ? tempDouble : 1.0;
      alarmSpecs.DeadBandType = string.Equals(rawAlarm[4], deadBandTypeEnumConverter.ALARM_NUMBER, StringComparison.CurrentCultureIgnoreCase) ? EnumDeadBandType.ALARM_NUMBER : EnumDeadBandType.ALARM_PERCENT;
      alarmSpecs.DeadBandLevel = double.TryParse(rawAlarm[5], out tempDouble) ? tempDouble : 0.0;
      alarmSpecs.AlarmMessage = rawAlarm[6] ?? string.Empty;
      bool temp;
      alarmSpecs.PrintReq = bool.TryParse(rawAlarm[7], out temp) ? temp : false;
      alarmSpecs.EmailReq = bool.TryParse(rawAlarm[8], out temp) ? temp : false;
      alarmSpecs.EmailTitle = rawAlarm[9] ?? string.Empty;
      // AckRequired, DispReq and Log default to true when the cell is not "True" or "False";
      // PrintReq and EmailReq default to false.
      alarmSpecs.AckRequired = bool.TryParse(rawAlarm[10], out temp) ? temp : true;
      alarmSpecs.DispReq = bool.TryParse(rawAlarm[11], out temp) ? temp : true;
      alarmSpecs.Log = bool.TryParse(rawAlarm[12], out temp) ? temp : true;
      uint tempUInt;
      // Index 13 is BackColor. The defaults match DEFAULT_BACKCOLOR and DEFAULT_FORECOLOR.
      alarmSpecs.BackColor = uint.TryParse(rawAlarm[ALARM_CMX_ITEMS_COUNT], out tempUInt) ? tempUInt : 0x000068;
      alarmSpecs.ForeColor = uint.TryParse(rawAlarm[14], out tempUInt) ? tempUInt : 0xf8f8f8;
      return alarmSpecs;
    }

    /// <summary>
    /// Read the buffer and return a two-dimensional array of string with the records and fields
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    private IEnumerable<IEnumerable<string>> GetRecordsFromClipboard(string buffer)
    {
      // Splits tab-separated text into rows of fields. A double quote opens a quoted field only
      // when the cell holds a line feed, so line breaks inside a message do not split the row.
      int charCount = buffer.Length;
      if (charCount == 0)
        yield break;

      List<string> fields = new List<string>();
      var field = new StringBuilder();
      int pos = 0;
      bool inQuote = false;
      bool isFieldStart = true;

      while (pos < charCount)
      {
        char currentChar = buffer[pos];
        // Inside a quoted field, tabs and line feeds are kept as text; only a quote can end the
        // field.
        if (inQuote)
        {
          // If we have received a quote character inside a quoted
          // field then take the next lookahead if possible
          if (currentChar == '"')
          {
            // If already at the end then we have received an invalid character
            // sequence and we can simply finish 
            if ((pos + 1) == charCount)
            {
              break;
            }
            else
            {
              // Take a look at the next character and if it is a second quote 
              // then this is an escaped quote otherwise it is an invalid character
              // sequence or a closing quote which can be ignored
              char lookAheadChar = buffer[pos + 1];
              if (lookAheadChar == '"')
              {
                field.Append('"');
                ++pos; // Add the second quote character and skip the lookahead
              }
              else
              {
                // Closing quote character so we can turn inQuote off and label the
                // next field as a quoted field
                inQuote = false;
              }
            }
          }
          else if (currentChar != '\r')
          {
            //Skip '\r' from our buffer since when clip board copy from xlsx file it will bring in "\r\n"
            //this is not expect result.
            field.Append(currentChar);
          }
        }
        else
        {
          switch (currentChar)
          {
            
            case '\t':
              fields.Add(field.ToString());
              field = new StringBuilder();
              isFieldStart = true;
              break;
            // Carriage returns outside quotes are dropped, so both "\r\n" and "\n" line ends work.
            case '\r':
              break;
            case '\n':
              fields.Add(field.ToString());

              // Rows whose fields are all empty, such as blank lines, are not yielded.
              if (fields.Any(x => x.Length > 0))
              {
                yield return fields;
              }
              field = new StringBuilder();
              fields = new List<string>();
              isFieldStart = true;
              break;
            case '"':
              if (isFieldStart)
              {
                // Looks ahead from the quote up to the next tab, leaving out the last character of
                // the buffer, to decide whether this cell spans lines.
                string valuePrefix = buffer.Substring(pos, charCount - pos - 1);
                int index = valuePrefix.IndexOf("\t", StringComparison.Ordinal);
                if (index >= 0)
                {
                  valuePrefix = valuePrefix.Substring(0, index);
                }

                // If we have a quote at the start of a new field and the value holds a line feed
                // Then we need to treat the field as a quoted field
                if (valuePrefix.Contains("\n"))
                {
                  inQuote = true;
                }
                else
                {
                  // A quote at the start of a cell with no line feed is kept as plain text, so the
                  // field is not unquoted.
                  field.Append(currentChar);
                }
                isFieldStart = false;
              }
              else
              {
                // If we have a quote in the middle of a string then just
                // add the quote
                field.Append(currentChar);
              }
              break;
            default:
              field.Append(currentChar);
              break;
          }
        }
        ++pos;
      }

      if (field.Length <= 0)
      {
        yield return fields;
      }
      // The last row often has no closing line feed, so the field being built is added here.
      fields.Add(field.ToString());
      yield return fields;
    }

    /// <summary>
    /// Validate the alarm config spec before it save.
    /// Trim the string(if it is too long) for email Subject and alarm message.
    /// Update the value, according as datatype has already been selected. 
    /// </summary>
    /// <param name="alarmConfigSpec"></param>
    void ValidatingCell(AlarmConfigSpec alarmConfigSpec)
    {
      // Messages and subjects over 255 characters are cut to their first 255.
      if (alarmConfigSpec.AlarmMessage.Length > 255)
      {
        alarmConfigSpec.AlarmMessage = alarmConfigSpec.AlarmMessage.Substring(0, 255);
      }

      if (alarmConfigSpec.EmailTitle.Length > 255)
      {
        alarmConfigSpec.EmailTitle = alarmConfigSpec.EmailTitle.Substring(0, 255);
      }
      //Dead band level also dependend on Dead band type selected, update the value accordingly.
      if (Math.Abs(alarmConfigSpec.DeadBandLevel) < 1e-07)
      {
        alarmConfigSpec.DeadBandLevel = 0;
      }
      else if (alarmConfigSpec.DeadBandType == EnumDeadBandType.ALARM_PERCENT && alarmConfigSpec.DeadBandLevel > 100)
      {
        alarmConfigSpec.DeadBandLevel = 100;
      }

      //Update trigger valuer accordingly. If dependend on BOOL type, valid Trigger Value are both 0 and 1.
      if (alarmConfigSpec.TriggDataType == EnumTriggerDataType.ALARM_BIT && Math.Abs(alarmConfigSpec.TriggerValue) > 1e-07)
      {
        alarmConfigSpec.TriggerValue = 1; 
      }
    }
    #endregion
  } // End of AlarmsVM
} // End of JALROTIX.PVcAlarmPackage.VM
