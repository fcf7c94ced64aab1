/*
 * Wraps one alarm configuration record as a bindable view model. The constructor copies every
 * field from an AlarmConfigSpec, and GetAlarmConfigSpec copies them back out. Each editable
 * property setter first sends the new value to the alarm manager, naming the property and this
 * alarm's Id. Only when that call returns true does it store the value locally and raise
 * PropertyChanged, so bound views show only values the manager accepted. Some setters normalise
 * input first or read dependent values back from the manager; the Set* methods change only the
 * local snapshot, and ToTabbedString renders the record as one tab-separated clipboard row.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Text;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

using JALROTIX.PVcAlarmPackage;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;

using JALROTIX.PVcBridgePackage.Interfaces;
using PVcBridgePackage.Interfaces;

namespace JALROTIX.PVcAlarmPackage.VM
{
  /// <summary>
/// Class to represent the message configuration vm object.
/// </summary>
/// <remarks> 
/// <para>
/// History:
/// 12-10-2011 : Initial Version
/// </para>
/// </remarks>
  public class VMAlarmConfigSpec : INotifyPropertyChanged
{
    #region * Data members
    /// <summary>
    /// Backing field for AlarmConfigSpec Alarm Service
    /// </summary>
    private readonly IPVcAlarmManager m_AlarmSvc;
    /// <summary>
    /// index of alarm in PLC logic
    /// </summary>
    private readonly int m_Id;
    /// <summary>
    /// These fields are the local copies of the alarm's settings. Property setters change them only
    /// after the manager accepts a write; the Set* methods change them directly without any manager
    /// call.
    /// </summary>
    private string m_TriggerAddress;
    private EnumTriggerDataType m_TriggDataType;
    private EnumEdgeDetect m_EdgeDetect;
    private double m_TriggerValue;
    private EnumDeadBandType m_DeadBandType;
    private double m_DeadBandLevel;
    private string m_AlarmMessage;
    private bool m_AckRequired;
    /// <summary>
    /// Backs the PrintReq property; the field name differs from the property and key name it is
    /// sent under.
    /// </summary>
    private bool m_PrintEnabled;
    private bool m_EmailReq ;
    private string m_EmailTitle;
    private bool m_DispReq;
    private bool m_Log;
    private uint m_BackColor;
    private uint m_ForeColor;
    /// <summary>
    /// Used only by the TriggerValue setter to decide whether a bit trigger value counts as
    /// nonzero.
    /// </summary>
    private const double TrigerValueTolerance = 0.000000001;

    #endregion

    #region * constructor

    /// <summary>
    /// Copies every field and makes no manager call. If svc is null, every property setter below
    /// does nothing, but the getters and Set* methods still work.
    /// </summary>
    public VMAlarmConfigSpec(AlarmConfigSpec alarmConfigSpec, IPVcAlarmManager svc)
    {
      m_AlarmSvc = svc;
      m_Id = alarmConfigSpec.Id;

      m_EmailReq = alarmConfigSpec.EmailReq;
      m_EmailTitle = alarmConfigSpec.EmailTitle;
      m_PrintEnabled = alarmConfigSpec.PrintReq;

      m_AckRequired = alarmConfigSpec.AckRequired;
      m_AlarmMessage = alarmConfigSpec.AlarmMessage;
      m_BackColor = alarmConfigSpec.BackColor;
      m_DeadBandLevel = alarmConfigSpec.DeadBandLevel;
      m_DeadBandType = alarmConfigSpec.DeadBandType;
      m_DispReq = alarmConfigSpec.DispReq;
      m_EdgeDetect = alarmConfigSpec.EdgeDetect;
      m_ForeColor = alarmConfigSpec.ForeColor;
      m_Log = alarmConfigSpec.Log;
      m_TriggDataType = alarmConfigSpec.TriggDataType;
      m_TriggerAddress = alarmConfigSpec.TriggerAddress;
      m_TriggerValue = alarmConfigSpec.TriggerValue;
    }

    #endregion

    #region * Public Methods
    /// <summary>
    /// Builds a new AlarmConfigSpec from the local fields, including Id.
    /// AlarmsVM.AddAlarmConfigSpec copies the last row this way and sets Id to 0 before asking the
    /// manager to add it as a new alarm.
    /// </summary>
    public AlarmConfigSpec GetAlarmConfigSpec()
    {
      var spec = new AlarmConfigSpec
      {
        Id = m_Id,

        EmailReq = m_EmailReq,
        EmailTitle = m_EmailTitle,
        PrintReq = m_PrintEnabled,

        AckRequired = m_AckRequired,
        AlarmMessage = m_AlarmMessage,
        BackColor = m_BackColor,
        DeadBandLevel = m_DeadBandLevel,
        DeadBandType = m_DeadBandType,
        DispReq = m_DispReq,
        EdgeDetect = m_EdgeDetect,
        ForeColor = m_ForeColor,
        Log = m_Log,
        TriggDataType = m_TriggDataType,
        TriggerAddress = m_TriggerAddress,
        TriggerValue = m_TriggerValue
      };

      return spec;
    }

    #endregion
    #region * Public Properties
    /// <summary>
    /// Fixed at construction and used as the key in every manager call this object makes.
    /// </summary>
    public int Id
    {
      get { return m_Id; }
    }
    /// <summary>
    /// Property to expose the m_TriggerAddress
    /// </summary>
    public string TriggerAddress
    {
      get { return m_TriggerAddress; }
      set
      {
        string triggerAddress = value;
        // Surrounding whitespace is removed before the manager sees the value, e.g. "  T1 " is
        // sent as "T1"; a null value is sent unchanged.
        if (triggerAddress != null) triggerAddress = triggerAddress.Trim();

        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "TriggerAddress", triggerAddress))
          {
            m_TriggerAddress = triggerAddress;
            NotifyPropertyChanged("TriggerAddress");
          }
        }
      }
    }

    public EnumTriggerDataType TriggDataType
    {
      get { return m_TriggDataType; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "TriggDataType", value))
          {
            m_TriggDataType = value;
            NotifyPropertyChanged("TriggDataType");

            // After a successful type change the manager's copy is read back. Its edge detect,
            // trigger value and dead band settings replace the local ones, each with its own
            // notification. If the read fails, the old local values stay.
            AlarmConfigSpec vm;
            if (m_AlarmSvc.GetAlarmConfigSpec(this.m_Id, out vm))
            {
              m_EdgeDetect = vm.EdgeDetect;
              NotifyPropertyChanged("EdgeDetect");

              m_TriggerValue = vm.TriggerValue;
              NotifyPropertyChanged("TriggerValue");

              m_DeadBandType = vm.DeadBandType;
              NotifyPropertyChanged("DeadBandType");

              m_DeadBandLevel = vm.DeadBandLevel;
              NotifyPropertyChanged("DeadBandLevel");
            }

          }
        }
      }
    }

    public EnumEdgeDetect EdgeDetect
    {
      get { return m_EdgeDetect; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "EdgeDetect", value))
          {
            m_EdgeDetect = value;
            NotifyPropertyChanged("EdgeDetect");

            AlarmConfigSpec alarmConfigSpec;
            // Only a switch to level detection reads the dead band type and level back from the
            // manager; rising or falling edges leave them as they were locally.
            if (m_EdgeDetect == EnumEdgeDetect.ALARM_LEVEL && m_AlarmSvc.GetAlarmConfigSpec(this.m_Id, out alarmConfigSpec))
            {
              m_DeadBandType = alarmConfigSpec.DeadBandType;
              NotifyPropertyChanged("DeadBandType");

              m_DeadBandLevel = alarmConfigSpec.DeadBandLevel;
              NotifyPropertyChanged("DeadBandLevel");
            }

          }
        }
      }
    }

    /// <summary>
    /// Property to expose the m_TriggerValue
    /// </summary>
    public double TriggerValue
    {
      get { return m_TriggerValue; }
      set
      {
        double triggerValue = value;
        // For bit triggers the value is forced to 0 or 1 before sending: 0.5 or -3 become 1, while
        // 0 or anything within the tolerance of zero becomes 0. Numeric triggers are sent
        // unchanged.
        if (m_TriggDataType == EnumTriggerDataType.ALARM_BIT)
        {
          triggerValue = Math.Abs(value) > TrigerValueTolerance ? 1 : 0;
        }
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "TriggerValue", triggerValue))
          {
            m_TriggerValue = triggerValue;
            NotifyPropertyChanged("TriggerValue");
          }
        }
      }
    }

    public EnumDeadBandType DeadBandType
    {
      get { return m_DeadBandType; }
      set
      {
        // When switching to percent, a stored level outside 0..100 is first reset to 0 in the
        // manager, e.g. 150 becomes 0. This write happens before the type write, so if the type
        // write then fails, the level is still 0.
        if (m_AlarmSvc != null && value == EnumDeadBandType.ALARM_PERCENT)
        {
          if (m_DeadBandLevel < 0.0 || m_DeadBandLevel > 100.0)
          {
            if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "DeadBandLevel", 0.0))
            {
              m_DeadBandLevel = 0.0;
              NotifyPropertyChanged("DeadBandLevel");
            }
          }
        }

        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "DeadBandType", value))
          {
            m_DeadBandType = value;
            NotifyPropertyChanged("DeadBandType");
          }
        }
      }
    }

    public double DeadBandLevel
    {
      get { return m_DeadBandLevel; }
      set
      {
        var deadBandLevel = value;
        // Clamping uses the type already stored, not one being set at the same time. With percent,
        // 120 becomes 100 and -5 becomes 0; with any other type only negatives are raised to 0, so
        // 5000 passes unchanged.
        if (m_DeadBandType == EnumDeadBandType.ALARM_PERCENT)
        {
          if (deadBandLevel < 0.0)
          {
            deadBandLevel = 0.0;
          }
          else if(deadBandLevel > 100.0)
          {
            deadBandLevel = 100.0;
          }
        }
        else if (deadBandLevel < 0.0)
        {
          deadBandLevel = 0.0;
        }

        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "DeadBandLevel", deadBandLevel))
          {
            m_DeadBandLevel = deadBandLevel;
            NotifyPropertyChanged("DeadBandLevel");
          }
        }
      }
    }

    public string AlarmMessage
    {
      get { return m_AlarmMessage; }
      set
      {
        if (m_AlarmSvc != null)
        {
          // Unlike AlarmsVM.ValidatingCell, this setter does not shorten long text; the value is
          // sent exactly as given.
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "AlarmMessage", value))
          {
            m_AlarmMessage = value;
            NotifyPropertyChanged("AlarmMessage");
          }
        }
      }
    }

    /// <summary>
    /// For alarm message has high priority UI function.
    /// If already changed in alarm config screen, this properties will write into clipboard from alarm config screen.
    /// If haven't been verified, this property will write into clipboard straightly. Next step will get alarm message from alarm editor belly
    /// </summary>
    public void SetAlarmMessage(string alarmMessage)
    {
      //save alarm message into vm for current snap shot that export action need.
      m_AlarmMessage = alarmMessage;
      // No manager call is made here. AlarmsVM.RefreshAlarmConfigSpecMessage calls this with text
      // it has just read from the manager, or with an empty string when that read fails.
      NotifyPropertyChanged("AlarmMessage");
    }

    /// <summary>
    /// For alarm Email Title has high priority UI function.
    /// If already changed in alarm config screen, this properties will write into clipboard from alarm config screen.
    /// If haven't been verified, this property will write into clipboard straightly. Next step will get alarm message from alarm editor belly
    /// </summary>
    public void SetAlarmSubject(string alarmSubject)
    {
      //save alarm message into vm for current snap shot that export action need.
      m_EmailTitle= alarmSubject;
      // Local-only update like SetAlarmMessage; AlarmsVM.RefreshAlarmConfigSpecSubject supplies
      // the value, which is shown through the EmailTitle property.
      NotifyPropertyChanged("EmailTitle");
    }

    /// <summary>
    /// For alarm tag name high priority UI function.
    /// If already changed in alarm config screen, this properties will write into clipboard from alarm config screen.
    /// If haven't been verified, this property will write into clipboard straightly. Next step will get alarm message from alarm editor belly
    /// </summary>
    public void SetAlarmTrigger(string alarmTrigger)
    {
      //save alarm message into vm for current snap shot that export action need.
      m_TriggerAddress = alarmTrigger;
      // Local-only update, so the trimming done by the TriggerAddress setter does not apply;
      // AlarmsVM.RefreshTagName supplies the manager's current trigger address.
      NotifyPropertyChanged("TriggerAddress");
    }

    /// <summary>
    /// This and the remaining flag and colour setters use the plain pattern: write through the
    /// manager, then store and notify only on success, with no normalisation of the value.
    /// </summary>
    public bool AckRequired
    {
      get { return m_AckRequired; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "AckRequired", value))
          {
            m_AckRequired = value;
            NotifyPropertyChanged("AckRequired");
          }
        }
      }
    }

    public bool PrintReq
    {
      get { return m_PrintEnabled; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "PrintReq", value))
          {
            m_PrintEnabled = value;
            NotifyPropertyChanged("PrintReq");
          }
        }
      }
    }

    public bool EmailReq
    {
      get { return m_EmailReq; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "EmailReq", value))
          {
            m_EmailReq = value;
            NotifyPropertyChanged("EmailReq");
          }
        }
      }
    }

    public string EmailTitle
    {
      get { return m_EmailTitle; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "EmailTitle", value))
          {
            m_EmailTitle = value;
            NotifyPropertyChanged("EmailTitle");
          }
        }
      }
    }

    public bool DispReq
    {
      get { return m_DispReq; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "DispReq", value))
          {
            m_DispReq = value;
            NotifyPropertyChanged("DispReq");
          }
        }
      }
    }

    public bool Log
    {
      get { return m_Log; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "Log", value))
          {
            m_Log = value;
            NotifyPropertyChanged("Log");
          }
        }
      }
    }

    public uint BackColor
    {
      get { return m_BackColor; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "BackColor", value))
          {
            m_BackColor = value;
            NotifyPropertyChanged("BackColor");
          }
        }
      }
    }

    public uint ForeColor
    {
      get { return m_ForeColor; }
      set
      {
        if (m_AlarmSvc != null)
        {
          if (m_AlarmSvc.SetAlarmConfigSpecProperty(this.m_Id, "ForeColor", value))
          {
            m_ForeColor = value;
            NotifyPropertyChanged("ForeColor");
          }
        }
      }
    }
    #endregion

    #region Notify Property Changed
    /// <summary>
    /// Raises PropertyChanged only when a handler is attached. Callers pass the property's own name
    /// so that bound columns refresh; TriggDataType passes several names in a row.
    /// </summary>
    protected void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }
    #endregion

    public event PropertyChangedEventHandler PropertyChanged;

    #region Write alarm data into clipboard.
    /// <summary>
    /// Convert the Msg Alarm config to a string representation delimited by tabs
    /// </summary>
    /// <returns></returns>
    public string ToTabbedString(bool isCompactLogix5370 = false)
    {
      var str  = new StringBuilder();
      // The same three converter types are used by AlarmsVM.GetRawAlarmSpec to compare text back
      // to enum values, so the strings written here are the ones it recognises.
      var triggerDataTypeEnumConverter = new JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.TriggerDataTypeEnumConverter();
      var deadBandTypeEnumConverter = new JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.DeadBandTypeEnumConverter();
      var edgeDetectEnumConverter = new JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.EdgeDetectEnumConverter();
      string deadBandType = (string)deadBandTypeEnumConverter.ConvertTo(DeadBandType, typeof(string));
      string edgeDetect = (string)edgeDetectEnumConverter.ConvertTo(EdgeDetect, typeof(string));
      string triggDataType = (string)triggerDataTypeEnumConverter.ConvertTo(TriggDataType, typeof(string));

      //Deal with alarm message format for EXCEL.
      string alarmMessage = AlarmMessage;
      // Prepared for pasting into a spreadsheet: line feeds become "\r\n", each double quote is
      // doubled and the whole text is wrapped in quotes. For example, say "hi" becomes "say
      // ""hi""".
      if (AlarmMessage.Contains("\n"))
      {
        alarmMessage = AlarmMessage.Replace("\n", "\r\n");
      }
      alarmMessage = alarmMessage.Replace("\"", "\"\"");
      StringBuilder alarmMessageTemp = new StringBuilder();
      alarmMessageTemp.Append("\"" + alarmMessage + "\"");

      //Deal with alarm message format for EXCEL.
      string emailTitle = EmailTitle;
      // The email title gets the same quoting as the message so that embedded line breaks and
      // quotes survive in a single cell.
      if (EmailTitle.Contains("\n"))
      {
        emailTitle = EmailTitle.Replace("\n", "\r\n");
      }
      emailTitle = emailTitle.Replace("\"", "\"\"");
      StringBuilder emailTitleTemp = new StringBuilder();
      emailTitleTemp.Append("\"" + emailTitle + "\"");

      if (!isCompactLogix5370)
      {
        // Writes fifteen fields, each followed by a tab, including the last. The order matches the
        // indexes 0 to 14 read by AlarmsVM.GetRawAlarmSpec.
        str.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t",
                      this.TriggerAddress, triggDataType, edgeDetect, this.TriggerValue, deadBandType,
                      this.DeadBandLevel, alarmMessageTemp, this.PrintReq, this.EmailReq, emailTitleTemp, this.AckRequired, this.DispReq, this.Log, this.BackColor, this.ForeColor);
      }
      else
      {
        // The CompactLogix 5370 row leaves out EmailReq and EmailTitle, giving 13 fields.
        // AlarmsVM.ConvertToAlarmSpecs inserts "false" and an empty string at indexes 8 and 9 to
        // restore the fifteen-field layout.
        str.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t",
                      this.TriggerAddress, triggDataType, edgeDetect, this.TriggerValue, deadBandType,
                      this.DeadBandLevel, alarmMessageTemp, this.PrintReq, this.AckRequired, this.DispReq, this.Log, this.BackColor, this.ForeColor);
      }

      return str.ToString();
    }
#endregion
  } // End of VMAlarmConfigSpec class
} // End of JALROTIX.PVcAlarmPackage.VM
