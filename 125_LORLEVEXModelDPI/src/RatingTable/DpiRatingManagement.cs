/*
 * Builds and serves the choices for a drive's rating selection, which is a rating code plus an
 * options byte, and keeps that selection in step with the linked voltage and duty parameters.
 * BuildRatingData flattens the owner's rating table into one display record per code/option pair,
 * stored in m_allRatingStrings. The three Get… methods narrow the selection in stages: rating
 * name, then duty mode within it, then special type within both. Each stage picks one
 * representative per group, validates the candidates through the node, and filters them.
 * OptionsSync_Update and the SetData override carry the options byte between this object and the
 * two parameters.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace LORLEVEX.Model.DPI.RatingTable
{
  /// <summary>
  /// Holds the current FullRatingData through the base class; the same class backs both the
  /// configured instance and the "actual" instance, depending on which path name the constructor is
  /// given.
  /// </summary>
  internal class DpiRatingManagement : BasicChangingData<FullRatingData, IDpiRatingTableClass>, IDpiRatingManagement
  {
    public const string PathName = "RatingManagement";
    public const string PathNameActual = "RatingManagementActual";

    /// <summary>
    /// Source of the rating table, display language, active descriptive text and node used
    /// throughout.
    /// </summary>
    private DpiRatingTableClass m_owner;
    /// <summary>
    /// One record per rating code and option pair from the rating table; null until BuildRatingData
    /// runs, and every query method except the two GetCurrent… helpers would fail on a null list.
    /// </summary>
    private List<RatingStringsItemData> m_allRatingStrings;

    /// <summary>
    /// Returned by Default; starts as code 0, options 0 with DateTime.MinValue until Initialize
    /// supplies a preferred default.
    /// </summary>
    private Datum<FullRatingData> m_default;

    /// <summary>
    /// Created at most once by InitParameterSync; it raises OptionsSync_Update when the linked
    /// parameters change.
    /// </summary>
    private MultiSync m_optionsSync;
    /// <summary>
    /// Null when no voltage parameter number was given; every use checks for that first.
    /// </summary>
    private IDpiParameterInternalValue m_voltageParameter;
    private IDpiParameterInternalValue m_dutyParameter;

    #region Construction

    /// <summary>
    /// Chains to the two-argument constructor with isActual false, so this creates the configured
    /// instance under PathName.
    /// </summary>
    public DpiRatingManagement(DpiRatingTableClass owner)
      : this(owner, false)
    {
      m_owner = owner;
    }

    public DpiRatingManagement(DpiRatingTableClass owner, bool isActual)
      : base(owner, isActual ? PathNameActual : PathName)
    {
      m_owner = owner;
      m_default = new Datum<FullRatingData>(new FullRatingData(0, 0), string.Empty, DateTime.MinValue);
      // Data must be set after m_default is assigned, because Default reads that field.
      Data = Default;
    }

    #endregion Construction

    #region IRatingChange Members

    /// <summary>
    /// Rebuilds the whole list and swaps it in only at the end. Readers therefore see either the
    /// old list or the complete new one, never a partial list.
    /// </summary>
    internal void BuildRatingData()
    {
      List<RatingStringsItemData> tempList = new List<RatingStringsItemData>();
      StdDriveLanguage currentLanguage = m_owner.DeviceDisplayLanguage.GetBestLanguage((StdDriveLanguage)byte.MaxValue);

      RatingTableInfo ratingTableInfo = m_owner.RatingTableXml;
      // Both voltage strings are built once per rating code. Each option of that code then gets
      // the HV or LV string according to bit 0 of its options byte.
      foreach (RatingInfoSet ratingInfoSet in ratingTableInfo.RatingInfos.Values)
      {
        uint ratingCode = ratingInfoSet.RatingCode;
        string humanRatingNameHV = BuildRatingString(ratingInfoSet, VoltageMode.HighVoltage);
        string humanRatingNameLV = BuildRatingString(ratingInfoSet, VoltageMode.LowVoltage);

        foreach (RatingOption ratingOption in ratingInfoSet.RatingOptions.Values)
        {
          string ratingSpecialTypes;
          // Language fallback order: display language, then English, then whatever text comes
          // first. First() throws if the option has no descriptive texts at all.
          if (ratingOption.DescriptiveText.Keys.Contains(currentLanguage))
            ratingSpecialTypes = ratingOption.DescriptiveText[currentLanguage];
          else if (ratingOption.DescriptiveText.Keys.Contains(StdDriveLanguage.English))
            ratingSpecialTypes = ratingOption.DescriptiveText[StdDriveLanguage.English];
          else
            ratingSpecialTypes = ratingOption.DescriptiveText.Values.First();

          string ratingDutyMode;
          // The duty mode is the options byte shifted right by one; bit 0 is the voltage mode. The
          // same three-step language fallback applies to the duty-mode text.
          if (ratingTableInfo.DutyModeTexts[(DutyMode)(ratingOption.RatingOptions >> 1)].Keys.Contains(currentLanguage))
            ratingDutyMode = ratingTableInfo.DutyModeTexts[(DutyMode)(ratingOption.RatingOptions >> 1)][currentLanguage];
          else if (ratingTableInfo.DutyModeTexts[(DutyMode)(ratingOption.RatingOptions >> 1)].Keys.Contains(StdDriveLanguage.English))
            ratingDutyMode = ratingTableInfo.DutyModeTexts[(DutyMode)(ratingOption.RatingOptions >> 1)][StdDriveLanguage.English];
          else
            ratingDutyMode = ratingTableInfo.DutyModeTexts[(DutyMode)(ratingOption.RatingOptions >> 1)].Values.First();

          bool noVoltageOption = false;
          // When both voltage modes yield the same rating string, the rating name cannot tell the
          // options apart. The voltage-mode text is then appended in parentheses to the duty name
          // so those entries stay distinct.
          if (humanRatingNameHV == humanRatingNameLV)
            noVoltageOption = true;
          if (noVoltageOption)
          {
            if (ratingTableInfo.VoltageModeTexts[(VoltageMode)(ratingOption.RatingOptions & 0x01)].Keys.Contains(currentLanguage))
              ratingDutyMode += string.Format(CultureInfo.CurrentCulture, " ({0})", ratingTableInfo.VoltageModeTexts[(VoltageMode)(ratingOption.RatingOptions & 0x01)][currentLanguage]);
            else if (ratingTableInfo.VoltageModeTexts[(VoltageMode)(ratingOption.RatingOptions & 0x01)].Keys.Contains(StdDriveLanguage.English))
              ratingDutyMode += string.Format(CultureInfo.CurrentCulture, " ({0})", ratingTableInfo.VoltageModeTexts[(VoltageMode)(ratingOption.RatingOptions & 0x01)][StdDriveLanguage.English]);
            else
              ratingDutyMode += string.Format(CultureInfo.CurrentCulture, " ({0})", ratingTableInfo.VoltageModeTexts[(VoltageMode)(ratingOption.RatingOptions & 0x01)].Values.First());
          }

          FullRatingData fullRatingData = new FullRatingData(ratingCode, ratingOption.RatingOptions);
          tempList.Add(new RatingStringsItemData
          {
            RatingData = fullRatingData,
            RatingName = (ratingOption.RatingOptions & 0x01) > 0 ? humanRatingNameHV : humanRatingNameLV,
            SpecialTypeString = ratingSpecialTypes,
            DutyModeName = ratingDutyMode,
            HasCustomDriverInfo = !ratingInfoSet.CompatibleDrivers.IsNullOrEmpty()
          });
        }
      }

      m_allRatingStrings = tempList;
    }

    /// <summary>
    /// Produces the voltage of the first matching option followed by each matching option's current
    /// and duty abbreviation, with duties in OrderCompareOptions order. For example, 400 V options
    /// with light duty 10 A and heavy duty 8 A give "400V  10 &lt;light&gt;  8 &lt;heavy&gt;". It
    /// returns an empty string if no option has this voltage mode.
    /// </summary>
    private static string BuildRatingString(RatingInfoSet ratingInfoSet, VoltageMode voltageMode)
    {
      string ratingString = string.Empty;
      List<RatingOption> orderedOptions = new List<RatingOption>(ratingInfoSet.RatingOptions.Values);
      orderedOptions.Sort(OrderCompareOptions);

      foreach (RatingOption option in orderedOptions)
      {
        // Compares bit 0 of the options byte with the numeric value of the requested voltage mode.
        if ((option.RatingOptions & 0x01) == (byte)voltageMode)
        {
          if (string.IsNullOrEmpty(ratingString))
            ratingString = option.RatingVoltage + "V";

          ratingString += string.Format(CultureInfo.CurrentCulture, "  {0} {1}", option.RatingCurrent, GetDutyAbbreviation(option));
        }
      }

      return ratingString;
    }

    private static int OrderCompareOptions(RatingOption option1, RatingOption option2)
    {
      DutyMode dutyMode1 = (DutyMode)(option1.RatingOptions >> 1);
      DutyMode dutyMode2 = (DutyMode)(option2.RatingOptions >> 1);

      return OrderCompareOptions(dutyMode1, dutyMode2);
    }

    private static int OrderCompareOptions(DutySelectionData option1, DutySelectionData option2)
    {
      DutyMode dutyMode1 = (DutyMode)(option1.RatingData.RatingOptions >> 1);
      DutyMode dutyMode2 = (DutyMode)(option2.RatingData.RatingOptions >> 1);

      return OrderCompareOptions(dutyMode1, dutyMode2);
    }

    /// <summary>
    /// Light duty always sorts first; the remaining duty modes follow their enum order.
    /// </summary>
    private static int OrderCompareOptions(DutyMode dutyMode1, DutyMode dutyMode2)
    {
      if (dutyMode1 == dutyMode2)
        return 0;

      if (dutyMode1 == DutyMode.LightDuty)
        return -1;

      if (dutyMode2 == DutyMode.LightDuty)
        return 1;

      return dutyMode1.CompareTo(dutyMode2);
    }

    /// <summary>
    /// Duty modes other than the three handled here show Resources.Unknown.
    /// </summary>
    private static string GetDutyAbbreviation(RatingOption option)
    {
      string dutyName = Resources.Unknown;

      switch ((DutyMode)(option.RatingOptions >> 1))
      {
        case DutyMode.HeavyDuty:
          dutyName = Resources.HeavyDuty;
          break;
        case DutyMode.LightDuty:
          dutyName = Resources.LightDuty;
          break;
        case DutyMode.NormalDuty:
          dutyName = Resources.NormalDuty;
          break;
      }

      return dutyName;
    }

    /// <summary>
    /// Target for RatingStringComparer: the current rating plus the active special-type text.
    /// </summary>
    private class RatingComparerData
    {
      public FullRatingData RatingData { get; private set; }

      public string SpecialTypeString { get; private set; }

      private RatingComparerData()
      { }
      public RatingComparerData(FullRatingData ratingData, string specialTypes)
      {
        RatingData = ratingData;
        SpecialTypeString = specialTypes;
      }
    }
    /// <summary>
    /// A struct, so FirstOrDefault on an empty match yields a default record whose string
    /// properties are null.
    /// </summary>
    private struct RatingStringsItemData
    {
      public FullRatingData RatingData { get; set; }

      public string RatingName { get; set; }

      public string DutyModeName { get; set; }

      public string SpecialTypeString { get; set; }

      public bool HasCustomDriverInfo { get; set; }
    }

    /// <summary>
    /// Ranks records by closeness to the target, so the minimum of a group is the entry most like
    /// the current selection. The criteria, in priority: same rating code, then same special-type
    /// text, then same options byte, then records without custom driver info. Two records that
    /// differ only in ways the target cannot settle compare equal.
    /// </summary>
    private class RatingStringComparer : IComparer<RatingStringsItemData>
    {
      private RatingComparerData m_targetRatingData;

      public RatingStringComparer(RatingComparerData target)
      {
        m_targetRatingData = target;
      }

      public int Compare(RatingStringsItemData x, RatingStringsItemData y)
      {
        if (x.RatingData.RatingCode != y.RatingData.RatingCode)
        {
          if (x.RatingData.RatingCode == m_targetRatingData.RatingData.RatingCode)
            return -1;
          if (y.RatingData.RatingCode == m_targetRatingData.RatingData.RatingCode)
            return 1;
        }

        if (x.SpecialTypeString != y.SpecialTypeString)
        {
          if (x.SpecialTypeString == m_targetRatingData.SpecialTypeString)
            return -1;
          if (y.SpecialTypeString == m_targetRatingData.SpecialTypeString)
            return 1;
        }

        if (x.RatingData.RatingOptions != y.RatingData.RatingOptions)
        {
          if (x.RatingData.RatingOptions == m_targetRatingData.RatingData.RatingOptions)
            return -1;
          if (y.RatingData.RatingOptions == m_targetRatingData.RatingData.RatingOptions)
            return 1;
        }

        if (x.HasCustomDriverInfo != y.HasCustomDriverInfo)
        {
          if (!x.HasCustomDriverInfo)
            return -1;

          return 1;
        }

        return 0;
      }
    }

    /// <summary>
    /// Like RatingStringComparer, but uses only the rating code and then the options byte of the
    /// target.
    /// </summary>
    private class FullRatingDataComparer : IComparer<RatingStringsItemData>
    {
      private FullRatingData m_targetRatingData;

      public FullRatingDataComparer(FullRatingData target)
      {
        m_targetRatingData = target;
      }

      public int Compare(RatingStringsItemData x, RatingStringsItemData y)
      {
        if (x.RatingData.RatingCode != y.RatingData.RatingCode)
        {
          if (x.RatingData.RatingCode == m_targetRatingData.RatingCode)
            return -1;
          if (y.RatingData.RatingCode == m_targetRatingData.RatingCode)
            return 1;
        }

        if (x.RatingData.RatingOptions != y.RatingData.RatingOptions)
        {
          if (x.RatingData.RatingOptions == m_targetRatingData.RatingOptions)
            return -1;
          if (y.RatingData.RatingOptions == m_targetRatingData.RatingOptions)
            return 1;
        }

        return 0;
      }
    }

    /// <summary>
    /// Runs the synchronous overload on a worker thread. It creates a fresh TaskToken for that call
    /// and disposes it afterwards.
    /// </summary>
    public Task<List<RatingSelectionData>> GetRatingsForConfig()
    {
      return Task.Run(() =>
      {
        using (TaskToken taskToken = new TaskToken())
        {
          return GetRatingsForConfig(taskToken);
        }
      });
    }

    public List<RatingSelectionData> GetRatingsForConfig(TaskToken token)
    {
      List<RatingSelectionData> resultList = new List<RatingSelectionData>();
      // Grouping by display name merges options that produce the same rating string. Each group
      // becomes one choice in the list.
      IEnumerable<IGrouping<string, RatingStringsItemData>> ratingStringGroups = m_allRatingStrings.GroupBy(ratingData => ratingData.RatingName);
      // The comparer takes the current value and active descriptive text, so each group's
      // representative stays as close as possible to what is already selected.
      RatingStringComparer comparer = new RatingStringComparer(new RatingComparerData(Data.Value, m_owner.ActiveDescriptiveText.Data.String));
      foreach (IGrouping<string, RatingStringsItemData> group in ratingStringGroups)
      {
        RatingStringsItemData minRepresentative = group.Min(comparer);
        resultList.Add(new RatingSelectionData
        {
          RatingData = minRepresentative.RatingData,
          RatingName = minRepresentative.RatingName
        });
      }

      List<FullRatingData> q = new List<FullRatingData>();
      q = (resultList.Select(a => a.RatingData)).ToList();
      // The validation responses are read by position in GetListFromValidated, so q must keep the
      // order of resultList.
      var ratingResponses = Model.Core.ModelExtensions.Validate(m_owner.Node, this, q);
      // Locates the current selection among the candidates. This lets it survive the filter below
      // even when it fails validation.
      int currentArrangementIndex = resultList.IndexOf(a => a.RatingData == Data.Value);
      resultList = GetListFromValidated(resultList, ratingResponses, currentArrangementIndex);

      // Natural ordering, so numeric parts of the names sort by value, not character by character.
      resultList.Sort((a, b) => NaturalStringComparer.InvariantInstance.Compare(a.RatingName, b.RatingName));

      return resultList;

    }

    public Task<List<DutySelectionData>> GetDutyModesForRating()
    {
      return Task.Run(() =>
      {
        using (TaskToken taskToken = new TaskToken())
        {
          return GetDutyModesForRating(taskToken);
        }
      });
    }

    /// <summary>
    /// Offers the duty modes available under the current rating name. Each duty-mode name maps to
    /// the candidate closest to the current code and options.
    /// </summary>
    public List<DutySelectionData> GetDutyModesForRating(TaskToken token)
    {
      // If the current value has no record, this is an empty string, and normally no record
      // matches it. The result is then an empty list.
      string currentRatingString = GetCurrentRatingString();

      List<FullRatingData> q = new List<FullRatingData>();
      List<DutySelectionData> resultList = new List<DutySelectionData>();
      IEnumerable<IGrouping<string, RatingStringsItemData>> ratingStringGroups = m_allRatingStrings.Where(r => r.RatingName == currentRatingString)
                                                                                                   .GroupBy(ratingData => ratingData.DutyModeName);
      FullRatingDataComparer comparer = new FullRatingDataComparer(Data.Value);
      foreach (IGrouping<string, RatingStringsItemData> group in ratingStringGroups)
      {
        RatingStringsItemData minRepresentative = group.Min(comparer);
        resultList.Add(new DutySelectionData
        {
          RatingData = minRepresentative.RatingData,
          DutyModeName = minRepresentative.DutyModeName
        });
      }

      q = (resultList.Select(a => a.RatingData)).ToList();
      var ratingResponses = Model.Core.ModelExtensions.Validate(m_owner.Node, this, q);
      int currentArrangementIndex = resultList.IndexOf(a => a.RatingData == Data.Value);
      resultList = GetListFromValidated(resultList, ratingResponses, currentArrangementIndex);

      // Orders duty modes with light duty first, using the options byte of each representative.
      resultList.Sort(OrderCompareOptions);

      return resultList;

    }

    public Task<List<SpecialTypeSelectionData>> GetSpecialTypesForDutyMode()
    {
      return Task.Run(() =>
      {
        using (TaskToken taskToken = new TaskToken())
        {
          return GetSpecialTypesForDutyMode(taskToken);
        }
      });
    }

    /// <summary>
    /// Offers the special types available for the current rating name and duty mode. Unlike the
    /// other two queries, it is not sorted, so groups appear in the order GroupBy first meets each
    /// special-type string.
    /// </summary>
    public List<SpecialTypeSelectionData> GetSpecialTypesForDutyMode(TaskToken token)
    {
      string currentRatingString = GetCurrentRatingString();
      string currentDutyString = GetCurrentDutyString();

      List<FullRatingData> q = new List<FullRatingData>();
      List<SpecialTypeSelectionData> resultList = new List<SpecialTypeSelectionData>();
      IEnumerable<IGrouping<string, RatingStringsItemData>> ratingStringGroups = m_allRatingStrings.Where(r => r.RatingName == currentRatingString && r.DutyModeName == currentDutyString)
                                                                                                   .GroupBy(ratingData => ratingData.SpecialTypeString);
      FullRatingDataComparer comparer = new FullRatingDataComparer(Data.Value);
      foreach (IGrouping<string, RatingStringsItemData> group in ratingStringGroups)
      {
        RatingStringsItemData minRepresentative = group.Min(comparer);
        SpecialTypeSelectionData itemData = new SpecialTypeSelectionData
        {
          RatingData = minRepresentative.RatingData,
          SpecialTypeName = minRepresentative.SpecialTypeString
        };

        resultList.Add(itemData);
      }

      q = (resultList.Select(a => a.RatingData)).ToList();
      var ratingResponses = Model.Core.ModelExtensions.Validate(m_owner.Node, this, q);
      int currentArrangementIndex = resultList.IndexOf(a => a.RatingData == Data.Value);
      resultList = GetListFromValidated(resultList, ratingResponses, currentArrangementIndex);

      return (resultList);

    }

    /// <summary>
    /// Pairs originalList[i] with validatedList[i], so the response list must be at least as long
    /// and in the same order. Successful entries are kept with their RatingData replaced by the
    /// validated data. A failed entry is kept unchanged only when its index equals
    /// currentArrangementIndex, so the current selection never drops out of its own list.
    /// </summary>
    public static List<T> GetListFromValidated<T>(List<T> originalList, List<ValidateResponse<FullRatingData>> validatedList, int currentArrangementIndex) where T : IRatingData
    {
      var resultList = new List<T>();

      for (int i = 0; i < originalList.Count; i++)
      {
        ValidateResponse<FullRatingData> qr = validatedList[i];
        T item = originalList[i];
        if ((qr.Result).IsSuccess())
        {
          item.RatingData = qr.Data;
          resultList.Add(item);
        }
        else if (i == currentArrangementIndex)
        {
          resultList.Add(item);
        }
      }
      return resultList;
    }

    /// <summary>
    /// Returns an empty string when the list is null or empty, or when no record matches the
    /// current code and options. In that case FirstOrDefault yields a default struct whose null
    /// RatingName becomes empty.
    /// </summary>
    private string GetCurrentRatingString()
    {
      bool isInitializing = m_allRatingStrings.IsNullOrEmpty();
      if (isInitializing)
        return string.Empty;

      return m_allRatingStrings.FirstOrDefault(r => r.RatingData.RatingCode == Data.Value.RatingCode && r.RatingData.RatingOptions == Data.Value.RatingOptions).RatingName ?? string.Empty;
    }

    private string GetCurrentDutyString()
    {
      bool isInitializing = m_allRatingStrings.IsNullOrEmpty();
      if (isInitializing)
        return string.Empty;

      return m_allRatingStrings.FirstOrDefault(r => r.RatingData.RatingCode == Data.Value.RatingCode && r.RatingData.RatingOptions == Data.Value.RatingOptions).DutyModeName ?? string.Empty;
    }

    #endregion IRatingChange Members

    #region IDpiRatingChange members

    /// <summary>
    /// Sets the preferred default as the current value, then builds the display records; it must
    /// run before the Get… query methods.
    /// </summary>
    internal void Initialize(Datum<FullRatingData> preferredDefault)
    {
      m_default = preferredDefault;
      Data = Default;

      BuildRatingData();
    }

    /// <summary>
    /// Links the options byte to up to two drive parameters; a parameter number of 0 means there is
    /// no such parameter. The null check under SyncRoot creates the sync and subscribes only once,
    /// so a second call returns before adding parameters again.
    /// </summary>
    internal void InitParameterSync(ushort voltageParameterNumber, ushort dutyParameterNumber)
    {
      if (!IsSupported)
        return;

      lock (SyncRoot)
      {
        if (m_optionsSync != null)
          return;

        m_optionsSync = new MultiSync(Manager.Node);
        m_optionsSync.Update += new EventHandler<EventArgs<UpdatedDataSet>>(OptionsSync_Update);
      }

      if (voltageParameterNumber != 0)
      {
        m_voltageParameter = Manager.Parameters.Items[voltageParameterNumber].InternalValue;
        m_optionsSync.Items.Add(m_voltageParameter);
      }

      if (dutyParameterNumber != 0)
      {
        m_dutyParameter = Manager.Parameters.Items[dutyParameterNumber].InternalValue;
        m_optionsSync.Items.Add(m_dutyParameter);
      }
    }

    /// <summary>
    /// Rebuilds the options byte from the parameters' new values, keeping the current rating code.
    /// </summary>
    private void OptionsSync_Update(object sender, EventArgs<UpdatedDataSet> e)
    {
      lock (SyncRoot)
      {
        // Returns without changing anything unless the update set reports true for
        // HasBeenUpdatedLess with this object and the sync items.
        if (!e.Value.HasBeenUpdatedLess(this, m_optionsSync.Items))
          return;

        uint voltageParameterValue;
        uint dutyParameterValue;
        // Starting from the current options split into parameter values means a missing parameter
        // keeps its current part of the options.
        FullRatingData.GetRatingParameterValues(Data.Value.RatingOptions, out voltageParameterValue, out dutyParameterValue);

        // if none of the options are available, we assume the previous setting
        DateTime optionsTimestamp = DateTime.UtcNow;
        if (m_voltageParameter.IsNotNull())
        {
          Datum<DpiParameterData> voltageData = e.Value.GetNewValue(m_voltageParameter);
          voltageParameterValue = voltageData.Value.GetUIntToWrite();
          // The resulting timestamp is the oldest of the parameter timestamps and the current
          // time.
          optionsTimestamp = Math2.Min(optionsTimestamp, voltageData.UtcTimeStamp);
        }
        if (m_dutyParameter.IsNotNull())
        {
          Datum<DpiParameterData> dutyData = e.Value.GetNewValue(m_dutyParameter);
          dutyParameterValue = dutyData.Value.GetUIntToWrite();
          optionsTimestamp = Math2.Min(optionsTimestamp, dutyData.UtcTimeStamp);
        }

        byte ratingOptionsValue = FullRatingData.GetRatingOptions(voltageParameterValue, dutyParameterValue);

        FullRatingData optionsData = new FullRatingData(Data.Value.RatingCode, ratingOptionsValue);
        // base.SetData is called here rather than the override, so the value read from the
        // parameters is not written back to them.
        Datum<FullRatingData> newData = GetData(optionsData, optionsTimestamp);

        // The non-short-circuit & means SetData always runs. Text attributes are updated only if
        // the set succeeded and this instance matches the connection state: the configured
        // instance when offline, the actual instance when online.
        if (base.SetData(newData, e.Value) & ((Manager.Connection.IsOffline() && RefEqualityExtensions.RefEquals(this, Manager.RatingManagement)) || (Manager.Connection.IsOnline() && RefEqualityExtensions.RefEquals(this, Manager.RatingManagementActual))))
          Manager.UpdateRatingTextAttributes(newData.Value, e.Value);
      }
    }

    #endregion IDpiRatingChange members

    #region IValidateData<FullRatingData> Members

    /// <summary>
    /// Local checks run first; only a locally valid value is passed to the manager's wider
    /// validation.
    /// </summary>
    public ValidateResponse<FullRatingData> Validate(FullRatingData value)
    {
      Result localResult = LocalValidate(value);
      if (localResult.IsError())
        return new ValidateResponse<FullRatingData>(value, localResult);

      List<ValidateResponse<FullRatingData>> allResponses = new List<ValidateResponse<FullRatingData>>();

      ValidateResponse<FullRatingData> currentResponse = new ValidateResponse<FullRatingData>(value, Resources.ChangeDeviceRating);
      allResponses.Add(currentResponse);

      // The manager receives the list holding currentResponse, and that same object is returned.
      // Whatever the manager records on it is what the caller sees.
      Manager.Validate(this, allResponses);

      return currentResponse;
    }

    /// <summary>
    /// Rejects null, a rating code missing from the rating table, and an options byte that code
    /// does not list, in that order.
    /// </summary>
    public Result LocalValidate(FullRatingData value)
    {
      if (value == null)
        return new Result("value cannot be null", DescriptionHelper.InvalidValueHeader(this), Resources.InvalidRatingData_Message);

      if (!m_owner.RatingTableXml.RatingInfos.ContainsKey(value.RatingCode))
        return new Result("rating code doesn't exist", DescriptionHelper.InvalidValueHeader(this), string.Format(CultureInfo.CurrentCulture, Resources.InvalidRatingCode_Message, value.RatingCode));

      if (!m_owner.RatingTableXml.RatingInfos[value.RatingCode].RatingOptions.ContainsKey(value.RatingOptions))
        return new Result("rating option doesn't exist for rating code", DescriptionHelper.InvalidValueHeader(this), string.Format(CultureInfo.CurrentCulture, Resources.InvalidRatingOption_Message, value.RatingOptions));

      return Result.GetSuccessResult();
    }

    #endregion IValidateData<FullRatingData> Members

    #region Overrides of BasicChangingData

    public override Datum<FullRatingData> GetData(FullRatingData value, DateTime utcTimeStamp)
    {
      return new Datum<FullRatingData>(value, string.Empty, utcTimeStamp);
    }

    public override Datum<FullRatingData> Default
    {
      get { return m_default; }
    }

    public override string Description
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return Resources.RatingManagement_Desc; }
    }

    Datum IChangingData.Data
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return Data; }
    }

    /// <summary>
    /// The datum is cast to Datum&lt;FullRatingData&gt;, so any other datum type throws. The linked
    /// parameters are then written from the new options even when base.SetData returned false.
    /// </summary>
    public override bool SetData(Datum data, UpdatedDataSet updater)
    {
      Datum<FullRatingData> currentFullRatingDatum = (Datum<FullRatingData>)data;

      bool result = base.SetData(data, updater);
      // Same connection-state rule as in OptionsSync_Update: only the instance matching the
      // offline or online state updates the rating text attributes.
      if (result && ((Manager.Connection.IsOffline() && RefEqualityExtensions.RefEquals(this, Manager.RatingManagement)) || (Manager.Connection.IsOnline() && RefEqualityExtensions.RefEquals(this, Manager.RatingManagementActual))))
        Manager.UpdateRatingTextAttributes(currentFullRatingDatum.Value, updater);

      uint voltageParameterValue;
      uint dutyParameterValue;
      FullRatingData.GetRatingParameterValues(currentFullRatingDatum.Value.RatingOptions, out voltageParameterValue, out dutyParameterValue);
      // A parameter is written only if the update set reports true for HasBeenUpdatedLess with
      // that parameter and this object. This is the reverse argument order from the check in
      // OptionsSync_Update.
      if (m_voltageParameter.IsNotNull() && updater.HasBeenUpdatedLess(m_voltageParameter, this))
        m_voltageParameter.SetData(m_voltageParameter.ParameterItem.GetInternalValue(voltageParameterValue), data.UtcTimeStamp, updater);
      if (m_dutyParameter.IsNotNull() && updater.HasBeenUpdatedLess(m_dutyParameter, this))
        m_dutyParameter.SetData(m_dutyParameter.ParameterItem.GetInternalValue(dutyParameterValue), data.UtcTimeStamp, updater);
      return result;
    }

    /// <summary>
    /// Parsing from text is not supported; every call returns a failed response with null data.
    /// </summary>
    public ValidateResponse<FullRatingData> TryGetValue(string valueString)
    {
      Result parseResult = new Result("cannot parse full rating data from a string.  Sorry.", Resources.UnableToParse);

      return new ValidateResponse<FullRatingData>(null, parseResult);
    }

    public IWritable<FullRatingData> WriteSource { get; set; }

    /// <summary>
    /// Write permission is decided entirely by the manager.
    /// </summary>
    public Result CanWrite
    {
      get { return Manager.CanWrite(this); }
    }

    #endregion Overrides of BasicChangingData
  }
}
