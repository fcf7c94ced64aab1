/*
 * Maps a safety output function block's settings to three parameter bytes (Param0 to Param2) and
 * back, and keeps references from that block to the feedback, reset and muting blocks it uses.
 * SOFParamsConfigVM holds a delay counted in 50 ms ticks and mirrors it in minute, second and
 * millisecond fields. CollectParameters writes twice the tick count big-endian into Param2 and
 * Param1, and AssignParameters reads it back before the subclasses turn FunctionBlockVm.Type into
 * mode selections; changing a selection makes the subclass write Type again. Selecting a feedback,
 * reset or muting block registers this block's instance id with that block's config view model and
 * subscribes to its DeleteEvent, so deleting the target clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;
using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using System.Windows.Data;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
  /// <summary>
  /// Mapping between Safety Output Function Button file and Design Element
  /// .SOF where x = Reset
  /// </summary>
  public abstract class SOFParamsConfigVM : SOFParamsConfigVMBase
  {
    /// <summary>
    /// Fixed bounds published for TimeDelay in ticks; 6000 ticks times 50 ms is 300000 ms, five
    /// minutes. The TimeDelay setter itself does not check them.
    /// </summary>
    public int TimeDelayMin
    {
      get { return 1; }
    }
    public int TimeDelayMax
    {
      get { return 6000; }
    }

    /// <summary>
    /// Two ticks, so a new block starts with a delay of 100 ms.
    /// </summary>
    private static readonly ushort TimeDelayDefaultValue = 2;
    private FunctionBlockItemVm selectedFeedbackVm_;
    private FunctionBlockItemVm selectedResetVm_;
    private List<ListItem<ResetConfigMode>> sofConfigModeList_;
    private ListItem<ResetConfigMode> selectedConfigModeItem_;
    private ushort timeDelay_;
    private ushort minuteDelay_;
    private ushort secondDelay_;
    private ushort milliSecondDelay_;
    /// <summary>
    /// Milliseconds per TimeDelay tick, used both to split TimeDelay into parts and to rebuild it
    /// from them.
    /// </summary>
    private const int IntervalTime = 50;
    private List<ListItem<OFFDelayRetriggerableMode>> retriggerableModeList_;
    private ListItem<OFFDelayRetriggerableMode> selectedRetriggerableModeItem_;
    /// <summary>
    /// Wraps no block, so its InstanceId is -1 and its FunctionBlockVm is null; it serves as the
    /// "none" choice in FeedbackList.
    /// </summary>
    private FunctionBlockItemVm noneItem_ = new FunctionBlockItemVm(null, SafetyLogicEditorVMRes.ConfiguredFeedbacksGroupTitle);

    /// <summary>
    /// Order matters: TimeDelay is set first so the minute, second and millisecond fields are
    /// filled. Setting the mode runs the virtual UpdateFunctionType, so a subclass override runs
    /// before the subclass constructor body. Starting on NoneItem registers nothing, because its
    /// FunctionBlockVm is null.
    /// </summary>
    public SOFParamsConfigVM(FunctionBlockVM parent) : base(parent)
    {
      TimeDelay = TimeDelayDefaultValue;
      SelectedConfigMode = ResetConfigMode.Automatic;
      UpdateFunctionType();
      SelectedFeedback = NoneItem;
    }

    /// <summary>
    /// Setting both selections to null runs their setters, which unregister this block's id from
    /// the feedback and reset config view models and drop the DeleteEvent handlers.
    /// </summary>
    protected override void OnFunctionBlockDelete(VMBase sender)
    {
      base.OnFunctionBlockDelete(sender);
      SelectedFeedback = null;
      SelectedReset = null;
    }

    /// <summary>
    /// Collect the parameters of the SOF VM(Reset delay time, Configuration 
    /// Mode(maybe feedback signal) to the SOF XML file
    /// </summary>
    protected override void CollectParameters()
    {
      // Get timeDelay
      ushort timeDelay = (ushort)(TimeDelay * 2);
      // The stored 16-bit value is twice the tick count. Example: TimeDelay 6000 gives 12000
      // (0x2EE0), so Param2 = 0x2E (46) and Param1 = 0xE0 (224). A TimeDelay above 32767 wraps in
      // the ushort cast.
      byte[] timeDelays = ConvertUtil.ToBigEndianBytes(timeDelay);
      byte highByte = timeDelays[0];
      byte lowByte = timeDelays[1];
      Param2 = highByte;
      Param1 = lowByte;

      // Param0 is written only when the block has input pins; a null first input config falls back
      // to the invalid marker.
      if (FunctionBlockVm.InputPinCount > 0)
      {   // output should have only configured input
        SofParams.Param0 = FunctionBlockVm.InputsConfigs[0] ?? ConstDefines.SOFParam0InvalidValue; // Configuration Mode
      }
    }

    protected override void AssignParameters()
    {
      // Inverse of CollectParameters: the invalid marker means no configured input, otherwise a
      // single-entry input config array is rebuilt.
      if (Param0 == ConstDefines.SOFParam0InvalidValue)
      {
        FunctionBlockVm.InputsConfigs = null;
      }
      else
      {
        FunctionBlockVm.InputsConfigs = new Byte?[] { Param0 };
      }

      // Example: Param2 46 and Param1 224 give 46 * 256 + 224 = 12000, so TimeDelay becomes 6000.
      // An odd stored value loses its low bit in the division.
      ushort timeDelay = (ushort)(Param2 * 256 + Param1);
      TimeDelay = (ushort)(timeDelay / 2);
      // Mode is restored before the references, because a mode change that leaves Automatic clears
      // SelectedReset. Doing the lookup afterwards keeps the restored reset.
      UpdateConfigureMode();
      UpdateFeedbackAndResetSettings();
    }

    /// <summary>
    /// Asks the editor which feedback and reset blocks are already configured for this instance id
    /// and wraps them. When a lookup returns null, the current selection is left as it is.
    /// </summary>
    protected void UpdateFeedbackAndResetSettings()
    {
      var feedbackVm = EditorVM.FindConfiguredFeedback(FunctionBlockVm.InstanceID);
      if (feedbackVm != null)
      {
        SelectedFeedback = new FunctionBlockItemVm(feedbackVm, SafetyLogicEditorVMRes.ConfiguredFeedbacksGroupTitle);
      }
      var resetVm = EditorVM.FindConfiguredReset(FunctionBlockVm.InstanceID);
      if (resetVm != null)
      {
        SelectedReset = new FunctionBlockItemVm(resetVm, SafetyLogicEditorVMRes.ConfiguredResetsGroupTitle);
      }
    }

    #region Feedback

    /// <summary>
    /// Shared "none" entry; it is also what the feedback selection falls back to when the chosen
    /// feedback block is deleted.
    /// </summary>
    protected FunctionBlockItemVm NoneItem
    {
      get { return noneItem_; }
    }

    /// <summary>
    /// Create Feedback ListView when other SOF's Reset is true
    /// </summary>
    public ListCollectionView FeedbackList
    {
      get
      {
        // Rebuilt from the editor on every read, with NoneItem passed so that "no feedback" can be
        // picked.
        var refFBList = EditorVM.FindAvailableFeedbackList(FunctionBlockVm.InstanceID);
        return GetNullableGroupedFunctionList(SelectedFeedback, refFBList, SafetyLogicEditorVMRes.ConfiguredFeedbacksGroupTitle, NoneItem);
      }
    }

    /// <summary>
    ///  Selected Item of SF button
    /// </summary>
    public FunctionBlockItemVm SelectedFeedback
    {
      get { return selectedFeedbackVm_; }
      set
      {
        // Unregisters from the old block before storing the new one and registering with it. Items
        // without a block, such as NoneItem, are stored but not registered. Removing the handler
        // before adding it keeps a single subscription.
        if (selectedFeedbackVm_ != value)
        {
          if (selectedFeedbackVm_ != null && selectedFeedbackVm_.FunctionBlockVm != null)
          {
            RemoveFeedbackSetting(selectedFeedbackVm_.FunctionBlockVm, (byte)FunctionBlockVm.InstanceID);
            selectedFeedbackVm_.FunctionBlockVm.DeleteEvent -= FeedbackFunctionBlockVm_DeleteEvent; ;
          }
          selectedFeedbackVm_ = value;
          if (selectedFeedbackVm_ != null && selectedFeedbackVm_.FunctionBlockVm != null)
          {
            AddFeedbackSetting(selectedFeedbackVm_.FunctionBlockVm, (byte)FunctionBlockVm.InstanceID);
            selectedFeedbackVm_.FunctionBlockVm.DeleteEvent -= FeedbackFunctionBlockVm_DeleteEvent;
            selectedFeedbackVm_.FunctionBlockVm.DeleteEvent += FeedbackFunctionBlockVm_DeleteEvent;
          }
          OnPropertyChangedAndTriggerDirty("SelectedFeedback");
        }
      }
    }

    /// <summary>
    /// Going back to NoneItem through the setter also removes this block's value from the deleted
    /// block's feedback config.
    /// </summary>
    private void FeedbackFunctionBlockVm_DeleteEvent(VMBase sender)
    {
      SelectedFeedback = NoneItem; // clear feedback refrence
    }

    /// <summary>
    /// Registers this block's instance id as a config value on the feedback block; does nothing if
    /// that block's ParamsConfigVM is not a FeedbackConfigVM.
    /// </summary>
    protected void AddFeedbackSetting(FunctionBlockVM feedbackVm, byte configValue)
    {
      FeedbackConfigVM configVM = feedbackVm.ParamsConfigVM as FeedbackConfigVM;
      if (configVM != null)
      {
        configVM.AddSofConfigValue(configValue);
      }
    }

    /// <summary>
    /// Counterpart of AddFeedbackSetting, with the same type check.
    /// </summary>
    protected void RemoveFeedbackSetting(FunctionBlockVM feedbackVm, byte configValue)
    {
      FeedbackConfigVM configVM = feedbackVm.ParamsConfigVM as FeedbackConfigVM;
      if (configVM != null)
      {
        configVM.RemoveSofConfigValue(configValue);
      }
    }
    #endregion

    #region Reset

    /// <summary>
    /// True only in Automatic mode; with no mode selected it is false.
    /// </summary>
    public bool ResetInputVisible
    {
      get
      {
        ResetConfigMode? mode = SelectedConfigMode;
        return mode == ResetConfigMode.Automatic;
      }
    }

    /// <summary>
    /// Create Reset ListView
    /// </summary>
    public ListCollectionView ResetList
    {
      get
      {
        // Rebuilt on every read and, unlike FeedbackList, offers no "none" entry.
        var refFBList = EditorVM.FindResetList();
        return GetGroupedFunctionList(SelectedReset, refFBList, SafetyLogicEditorVMRes.ConfiguredResetsGroupTitle);
      }
    }

    public FunctionBlockItemVm SelectedReset
    {
      get { return selectedResetVm_; }
      set
      {
        // Same detach-then-attach pattern as SelectedFeedback, but any non-null item must have a
        // non-null FunctionBlockVm, because it is used without a check. The reset block learns
        // this block's instance id through its ResetConfigVM.
        if (selectedResetVm_ != value)
        {
          if (selectedResetVm_ != null)
          {
            ResetConfigVM configVM = selectedResetVm_.FunctionBlockVm.ParamsConfigVM as ResetConfigVM;
            if (configVM != null)
            {
              configVM.RemoveSOFInstance((byte)FunctionBlockVm.InstanceID);
            }
            selectedResetVm_.FunctionBlockVm.DeleteEvent -= ResetFunctionBlockVm_DeleteEvent;
          }
          selectedResetVm_ = value;
          if (selectedResetVm_ != null)
          {
            ResetConfigVM configVM = selectedResetVm_.FunctionBlockVm.ParamsConfigVM as ResetConfigVM;
            if (configVM != null)
            {
              configVM.AddSOFInstance((byte)FunctionBlockVm.InstanceID);
            }
            selectedResetVm_.FunctionBlockVm.DeleteEvent -= ResetFunctionBlockVm_DeleteEvent;
            selectedResetVm_.FunctionBlockVm.DeleteEvent += ResetFunctionBlockVm_DeleteEvent;
          }
          OnPropertyChangedAndTriggerDirty("SelectedReset");
        }
      }
    }

    /// <summary>
    /// Nulling through the setter also removes this block from the deleted reset's instance list.
    /// </summary>
    private void ResetFunctionBlockVm_DeleteEvent(VMBase sender)
    {
      SelectedReset = null;   // clear reset refrence
    }

    #endregion

    public List<ListItem<ResetConfigMode>> SOFConfigModes
    {
      get
      {
        // Built once, one item per enum value in enum order; the same item objects are reused, so
        // SelectedConfigMode can find and reselect them.
        if (sofConfigModeList_ == null)
        {
          sofConfigModeList_ = new List<ListItem<ResetConfigMode>>();
          foreach (ResetConfigMode item in Enum.GetValues(typeof(ResetConfigMode)))
          {
            sofConfigModeList_.Add(new ListItem<ResetConfigMode>(item));
          }
        }
        return sofConfigModeList_;
      }
    }

    public ListItem<ResetConfigMode> SelectedConfigModeItem
    {
      get { return selectedConfigModeItem_; }
      set
      {
        // The mode check runs before the new item is stored, so it sees the mode being left.
        if (selectedConfigModeItem_ != value)
        {
          if (SelectedConfigMode == ResetConfigMode.Automatic)
          {
            // clear the reset when mode changes away from direct
            SelectedReset = null;
          }
          selectedConfigModeItem_ = value;
          // Runs after the new item is stored, so subclasses map the new mode to a Type.
          UpdateFunctionType();
          OnPropertyChangedAndTriggerDirty("SelectedConfigModeItem");
          OnPropertyChanged("ResetInputVisible"); // reset visibility may have changed.
        }
      }
    }
    public ResetConfigMode? SelectedConfigMode
    {
      get
      {
        // Null when no item is selected, which subclasses treat as "leave Type unchanged".
        if (SelectedConfigModeItem != null)
        {
          return SelectedConfigModeItem.EnumItemValue;
        }
        return null;
      }
      set
      {
        // A value with no matching item, null included, leaves the selection as it is.
        foreach (var item in SOFConfigModes)
        {
          if (item.EnumItemValue == value)
          {
            SelectedConfigModeItem = item;
            break;
          }
        }
      }
    }

    /// <summary>
    /// ImmediateConfigVM overrides this to false.
    /// </summary>
    public virtual bool TimeDelayVisible
    {
      get
      {
        return true;
      }
    }

    public ushort TimeDelay
    {
      get { return timeDelay_; }
      set
      {
        // Splits the ticks into parts. Example: 1234 ticks gives 61700 ms, so 700 ms, 61 s, which
        // makes 1 s and 1 minute. The backing fields are written directly so that UpdateTimeDelay
        // does not run again.
        if (timeDelay_ != value)
        {
          timeDelay_ = value;
          var totalMillisecondsDelay = value * IntervalTime;

          milliSecondDelay_ = (ushort)(totalMillisecondsDelay % 1000);

          var totalSecondDelay = totalMillisecondsDelay / 1000;
          secondDelay_ = (ushort)(totalSecondDelay % 60);

          minuteDelay_ = (ushort)(totalSecondDelay / 60);

          OnPropertyChangedAndTriggerDirty("TimeDelay");
          OnPropertyChangedAndTriggerDirty("MinuteDelay");
          OnPropertyChangedAndTriggerDirty("SecondDelay");
          OnPropertyChangedAndTriggerDirty("MilliSecondDelay");
        }
      }
    }

    /// <summary>
    /// Inverse of the TimeDelay split. Example: 1 min, 1 s, 700 ms gives 61700 ms, or 1234 ticks.
    /// Milliseconds that are not a multiple of 50 are truncated (30 ms becomes 0). A total above
    /// 65535 ticks, about 54.6 minutes, wraps in the cast. The parts are not normalized, so 75
    /// seconds stays 75.
    /// </summary>
    private void UpdateTimeDelay()
    {
      var totalMillisecondsDelay = minuteDelay_ * 60 * 1000 + secondDelay_ * 1000 + milliSecondDelay_;
      timeDelay_ = (ushort)(totalMillisecondsDelay / IntervalTime);
      OnPropertyChangedAndTriggerDirty("TimeDelay");
    }

    public ushort MinuteDelay
    {
      get
      {
        return minuteDelay_;
      }

      // Each part setter changes only its own part and then rebuilds TimeDelay from all three.
      set
      {
        if (minuteDelay_ != value)
        {
          minuteDelay_ = value;
          OnPropertyChangedAndTriggerDirty("MinuteDelay");
          UpdateTimeDelay();
        }
      }
    }

    public ushort SecondDelay
    {
      get
      {
        return secondDelay_;
      }

      set
      {
        if (secondDelay_ != value)
        {
          secondDelay_ = value;
          OnPropertyChangedAndTriggerDirty("SecondDelay");
          UpdateTimeDelay();
        }
      }
    }

    public ushort MilliSecondDelay
    {
      get
      {
        return milliSecondDelay_;
      }

      set
      {
        if (milliSecondDelay_ != value)
        {
          milliSecondDelay_ = value;
          OnPropertyChangedAndTriggerDirty("MilliSecondDelay");
          UpdateTimeDelay();
        }
      }
    }

    /// <summary>
    /// OffDelayConfigVM overrides this to true.
    /// </summary>
    public virtual bool RetriggerableTypeVisible
    {
      get
      {
        return false;
      }
    }

    public List<ListItem<OFFDelayRetriggerableMode>> RetriggerableModes
    {
      get
      {
        // Built lazily once, like SOFConfigModes, so that item objects can be matched by
        // reference.
        if (retriggerableModeList_ == null)
        {
          retriggerableModeList_ = new List<ListItem<OFFDelayRetriggerableMode>>();
          foreach (OFFDelayRetriggerableMode item in Enum.GetValues(typeof(OFFDelayRetriggerableMode)))
          {
            retriggerableModeList_.Add(new ListItem<OFFDelayRetriggerableMode>(item));
          }
        }
        return retriggerableModeList_;
      }
    }

    public ListItem<OFFDelayRetriggerableMode> SelectedRetriggerableModeItem
    {
      get { return selectedRetriggerableModeItem_; }
      set
      {
        // A change also makes the subclass recompute FunctionBlockVm.Type.
        if (selectedRetriggerableModeItem_ != value)
        {
          selectedRetriggerableModeItem_ = value;
          UpdateFunctionType();
          OnPropertyChangedAndTriggerDirty("SelectedRetriggerableModeItem");
        }
      }
    }
    public OFFDelayRetriggerableMode? SelectedRetriggerableMode
    {
      get
      {
        if (SelectedRetriggerableModeItem != null)
        {
          return SelectedRetriggerableModeItem.EnumItemValue;
        }
        return null;
      }
      // An unmatched value leaves the selection unchanged.
      set
      {
        foreach (var item in RetriggerableModes)
        {
          if (item.EnumItemValue == value)
          {
            SelectedRetriggerableModeItem = item;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Update currently selected function type to other classes.
    /// It is called in SelectedConfigModeItem and SelectedRetriggerableMode setter method.
    /// </summary>
    protected virtual void UpdateFunctionType()
    {
      // override by sub class
    }

    /// <summary>
    /// Called from AssignParameters to derive the selections from FunctionBlockVm.Type; the base
    /// does nothing.
    /// </summary>
    protected virtual void UpdateConfigureMode()
    {
      // override by sub class
    }

    /// <summary>
    /// Only unsubscribes the DeleteEvent handlers; unlike OnFunctionBlockDelete, it leaves the
    /// feedback and reset registrations in place.
    /// </summary>
    protected override void Cleanup()
    {
      base.Cleanup();
      if (SelectedFeedback != null && SelectedFeedback.FunctionBlockVm != null)
      {
        SelectedFeedback.FunctionBlockVm.DeleteEvent -= FeedbackFunctionBlockVm_DeleteEvent;
      }
      if (SelectedReset != null)
      {
        SelectedReset.FunctionBlockVm.DeleteEvent -= ResetFunctionBlockVm_DeleteEvent;
      }
    }
  }

  /// <summary>
  /// Mapping between Safety Output Function Button and Design element 
  /// .SOF where x = jog
  /// </summary>
  public class JoggingConfigVM : SOFParamsConfigVM
  {
    public JoggingConfigVM(FunctionBlockVM parent)
      : base(parent)
    {
    }

    /// <summary>
    /// Automatic maps to Type 9 and Manual to Type 10; with no mode, Type is left unchanged.
    /// </summary>
    protected override void UpdateFunctionType()
    {
      var configMode = SelectedConfigMode;
      if (configMode != null)
      {
        switch ((ResetConfigMode)configMode)
        {
          case ResetConfigMode.Automatic:
            FunctionBlockVm.Type = 9;
            break;
          case ResetConfigMode.Manual:
            FunctionBlockVm.Type = 10;
            break;
        }
      }
    }

    /// <summary>
    /// Reverse of UpdateFunctionType; any other Type leaves the mode as it is.
    /// </summary>
    protected override void UpdateConfigureMode()
    {
      switch (FunctionBlockVm.Type)
      {
        case 9:
          SelectedConfigMode = ResetConfigMode.Automatic;
          break;
        case 10:
          SelectedConfigMode = ResetConfigMode.Manual;
          break;
      }
    }

  }

  /// <summary>
  /// Parameters configure VM for logic NOT gate
  /// .LLA
  /// </summary>
  public class LLANotParamsConfigVM : LLAParamsConfigVMBase
  {
    public LLANotParamsConfigVM(FunctionBlockVM parent)
      : base(parent)
    {}

    /// <summary>
    /// Minimum and maximum are both 1, so the gate always has exactly one input.
    /// </summary>
    protected override int MaxInputCount
    {     
      get { return 1; }
    }

    protected override int MinInputCount
    {      
      get { return 1; }
    }
  }

    /// <summary>
    /// Parameters configure VM for logic OFF_DELAY
    /// .SOF
    /// Feedback allow only one Feedback and set FunctionType value accordingly.
    /// </summary>
  public class OffDelayConfigVM : SOFParamsConfigVM
  {
    public OffDelayConfigVM(FunctionBlockVM parent) : base(parent)
    {
      // During the base constructor the retriggerable mode is still null, so Automatic yields Type
      // 5. Setting Disabled here recomputes it to 7.
      SelectedRetriggerableMode = OFFDelayRetriggerableMode.Disabled;
    }
    public override bool RetriggerableTypeVisible
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Automatic with Disabled gives 7 and otherwise 5; Manual with Disabled gives 8 and otherwise
    /// 6. A null retriggerable mode counts as not Disabled.
    /// </summary>
    protected override void UpdateFunctionType()
    {
      ResetConfigMode? reset = SelectedConfigMode;
      if (reset != null)
      {
        switch ((ResetConfigMode)reset)
        {
          case ResetConfigMode.Automatic:
            if (SelectedRetriggerableMode == OFFDelayRetriggerableMode.Disabled)
            {
              FunctionBlockVm.Type = 7;
            }
            else
            {
              FunctionBlockVm.Type = 5;
            }

            break;
          case ResetConfigMode.Manual:
            if (SelectedRetriggerableMode == OFFDelayRetriggerableMode.Disabled)
            {
              FunctionBlockVm.Type = 8;
            }
            else
            {
              FunctionBlockVm.Type = 6;
            }

            break;
        }
      }
    }

    /// <summary>
    /// Inverse table of UpdateFunctionType; Types outside 5 to 8 change nothing.
    /// </summary>
    protected override void UpdateConfigureMode()
    {
      switch (FunctionBlockVm.Type)
      {
        case 7:
          SelectedConfigMode = ResetConfigMode.Automatic;
          SelectedRetriggerableMode = OFFDelayRetriggerableMode.Disabled;
          break;
        case 5:
          SelectedConfigMode = ResetConfigMode.Automatic;
          SelectedRetriggerableMode = OFFDelayRetriggerableMode.Enabled;
          break;
        case 8:
          SelectedConfigMode = ResetConfigMode.Manual;
          SelectedRetriggerableMode = OFFDelayRetriggerableMode.Disabled;
          break;
        case 6:
          SelectedConfigMode = ResetConfigMode.Manual;
          SelectedRetriggerableMode = OFFDelayRetriggerableMode.Enabled;
          break;
      }
    }
  }

  /// <summary>
  /// Identifies a function block by its lane and instance id.
  /// </summary>
  public class FunctionBlockEventArgs : EventArgs
  {
    public SafetyFunctionLane Lane { get; set; }
    public int InstanceId { get; set; }
    public FunctionBlockEventArgs(SafetyFunctionLane sfLane, int instanceId)
    {
      Lane = sfLane;
      InstanceId = instanceId;
    }
  }

  /// <summary>
  /// Either holds a direct block reference or resolves lane and id through the editor on each read
  /// of FunctionBlockVm.
  /// </summary>
  public class FunctionBlockItemVm : VMBase
  {
    public FunctionBlockVM FunctionBlockVm
    {
      get
      {
        if (functionBlockVm_ != null)
        {
          return functionBlockVm_;
        }
        // An InstanceId of -1 marks an entry with no block.
        if (InstanceId == -1 || VMParent == null || EditorVM == null)
        {
          return null;
        }
        return EditorVM.GetFunctionBlockVm(FunctionLane, InstanceId);
      }
    }

    public SafetyFunctionLane FunctionLane { get; private set; }
    public int InstanceId { get; private set; }
    /// <summary>
    /// Shows the block's displayed instance id, or the NoneItem text when no block resolves.
    /// </summary>
    public string DisplayString
    {
      get
      {
        if (FunctionBlockVm != null)
        {
          return FunctionBlockVm.DisplayedInstanceID;
        }
        return SafetyLogicEditorVMRes.NoneItem;
      }
    }

    private FunctionBlockVM functionBlockVm_;
    /// <summary>
    /// A null block gives the "none" shape (default lane, id -1); otherwise the id keeps only the
    /// low 8 bits because of the byte cast.
    /// </summary>
    public FunctionBlockItemVm(FunctionBlockVM fbVm, string group)
      : base(fbVm)
    {
      if (fbVm == null)
      {
        FunctionLane = default(SafetyFunctionLane);
        InstanceId = -1;
      }
      else
      {
        FunctionLane = fbVm.FunctionLane;
        InstanceId = (byte)fbVm.InstanceID;
      }
      functionBlockVm_ = fbVm;
      Group = group;
    }

    /// <summary>
    /// No direct reference is stored, so the block is looked up again on every FunctionBlockVm read
    /// and may be null.
    /// </summary>
    public FunctionBlockItemVm(SafetyFunctionLane sfl, byte instanceId, string group, VMBase parent)
      : base(parent)
    {
      FunctionLane = sfl;
      InstanceId = (int)instanceId;
      Group = group;
    }

    /// <summary>
    /// Group title under which the entry is listed in the grouped function lists.
    /// </summary>
    public string Group { get; set; }

    /// <summary>
    /// Lists that show the item call ToString, so this is the display text.
    /// </summary>
    public override string ToString()
    {
      return DisplayString;
    }
  }
  
  /// <summary>
  /// Mapping between Safety Output Function Button and Design element 
  /// .SOF where x = delayImmed
  /// </summary>
  public class ImmediateConfigVM : SOFParamsConfigVM
  {
    public ImmediateConfigVM(FunctionBlockVM parent)
      : base(parent)
    {

    }

    /// <summary>
    /// Collect the parameters of the SOF VM(Reset delay time, Configuration 
    /// Mode(maybe feedback signal) to the SOF XML file
    /// </summary>
    protected override void CollectParameters()
    {
      // The base fills Param0 and the delay bytes, then the delay bytes are zeroed because this
      // function has no delay; Param0 is kept.
      base.CollectParameters();
      SofParams.Param2 = 0;
      SofParams.Param1 = 0;
    }

    /// <summary>
    /// Hides the delay editor for this function type.
    /// </summary>
    public override bool TimeDelayVisible
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Automatic maps to Type 1 and Manual to Type 2; with no mode, Type is left unchanged.
    /// </summary>
    protected override void UpdateFunctionType()
    {
      var configMode = SelectedConfigMode;
      if (configMode != null)
      {
        switch ((ResetConfigMode)configMode)
        {
          case ResetConfigMode.Automatic:
            FunctionBlockVm.Type = 1;
            break;
          case ResetConfigMode.Manual:
            FunctionBlockVm.Type = 2;
            break;
        }
      }
    }

    /// <summary>
    /// Reverse of UpdateFunctionType; other Types leave the mode unchanged.
    /// </summary>
    protected override void UpdateConfigureMode()
    {
      switch (FunctionBlockVm.Type)
      {
        case 1:
          SelectedConfigMode = ResetConfigMode.Automatic;
          break;
        case 2:
          SelectedConfigMode = ResetConfigMode.Manual;
          break;
      }
    }
  }
  
  /// <summary>
  /// Mapping between Safety Output Function Button and Design element 
  /// .SOF where x = MuteLamp
  /// </summary>
  public class MuteLampConfigVM : SOFParamsConfigVMBase
  {
    /// <summary>
    /// Param0 values telling whether the muting's override input is used.
    /// </summary>
    private static readonly byte Param0ValueNotUseOverride = 0;
    private static readonly byte Param0ValueUseOverride = 1;
    private FunctionBlockItemVm selectedMuting_;

    /// <summary>
    /// Starts with all three parameters set to the invalid marker (unconfigured), then preselects
    /// the first muting function in the list if there is one.
    /// </summary>
    public MuteLampConfigVM(FunctionBlockVM parent)
      : base(parent)
    {      
      // Muting Lamp by default is not configured
      Param2 = ConstDefines.SOFParam0InvalidValue; // type to unconfigured input in bits
      Param1 = ConstDefines.SOFParam0InvalidValue;
      Param0 = ConstDefines.SOFParam0InvalidValue;

      var mutingList = MutingFunctionsList;
      if (mutingList.Count > 0)
      {
        SelectedMuting = mutingList.GetItemAt(0) as FunctionBlockItemVm;
      }
    }

    /// <summary>
    /// With no muting selected, all three bytes are set to the invalid marker. Otherwise the
    /// selected block must be a MuteFunctionBlockVM, since the cast result is used unchecked.
    /// Param1 gets the mute id, Param2 the override id, and Param0 says whether override is
    /// enabled.
    /// </summary>
    protected override void CollectParameters()
    {

      if (SelectedMuting == null)
      {
        Param2 = ConstDefines.SOFParam0InvalidValue; // type to unconfigured input in bits
        Param1 = ConstDefines.SOFParam0InvalidValue;
        Param0 = ConstDefines.SOFParam0InvalidValue;
        Logger.Debug("The Mute Lamp function is not configured.");
        return;
      }
      MuteFunctionBlockVM muting = SelectedMuting.FunctionBlockVm as MuteFunctionBlockVM;

      Param1 = (byte)muting.MuteInstanceId;
      Param2 = (byte)muting.OverrideInstanceId;
      if (muting.MutingConfigVm.IsOverrideEnabled)
      {
        Param0 = Param0ValueUseOverride;
      }
      else
      {
        Param0 = Param0ValueNotUseOverride;
      }
    }

    /// <summary>
    /// Param1, the mute id, decides between configured and unconfigured. The id is looked up in the
    /// SMF lane. If no mute block is found, a debug message is logged and an exception is thrown.
    /// </summary>
    protected override void AssignParameters()
    {
      if (Param1 == ConstDefines.SOFParam0InvalidValue)
      {
        SelectedMuting = null;
        return;
      }
      byte muteInstanceId = (byte)Param1;
      var referredVm = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.SMF,
                (byte)muteInstanceId) as MuteFunctionBlockVM;
      if (referredVm == null)
      {
        var msg = string.Format(CultureInfo.InvariantCulture, "Cannot find Mute function with instance id {0}", muteInstanceId);
        Logger.Debug(msg);
        throw new Exception(msg);
      }

      SelectedMuting = new FunctionBlockItemVm(referredVm, SafetyLogicEditorVMRes.ConfiguredMuteGroupTitle);
    }

    /// <summary>
    /// Rebuilt from the editor on every read; the constructor takes its default from item 0.
    /// </summary>
    public ListCollectionView MutingFunctionsList
    {
      get
      {
        var refMutingList = EditorVM.FindMutingList();
        return GetGroupedFunctionList(SelectedMuting, refMutingList, SafetyLogicEditorVMRes.ConfiguredMuteGroupTitle);
      }
    }

    public FunctionBlockItemVm SelectedMuting
    {
      get
      {
        return selectedMuting_;
      }
      set
      {
        // Same detach-then-attach pattern as SelectedReset; any non-null item must resolve to a
        // block.
        if (selectedMuting_ != value)
        {
          if (selectedMuting_ != null)
          {
            selectedMuting_.FunctionBlockVm.DeleteEvent -= MutingFunctionBlock_DeleteEvent;
          }
          selectedMuting_ = value;
          if (selectedMuting_ != null)
          {
            selectedMuting_.FunctionBlockVm.DeleteEvent -= MutingFunctionBlock_DeleteEvent;
            selectedMuting_.FunctionBlockVm.DeleteEvent += MutingFunctionBlock_DeleteEvent;
          }
          OnPropertyChangedAndTriggerDirty("SelectedMuting");
        }
      }
    }

    /// <summary>
    /// Clears the selection when the referenced muting block is deleted, which also unsubscribes
    /// this handler.
    /// </summary>
    private void MutingFunctionBlock_DeleteEvent(VMBase sender)
    {
      SelectedMuting = null; // clear reset refrence
    }
  }

  /// <summary>
  /// The parameter is configured at the parent of this tab
  /// .SMF
  /// </summary>
  public class MuteOverrideVM : TestSrcsWithAdvSettingsVM
  {
    /// <summary>
    /// Muting settings supplied by the parent, read when choosing the function definition.
    /// </summary>
    private MutingConfigVM MutingConfigVm
    {
      get;
      set;
    }

    /// <summary>
    /// Param2 starts as the invalid marker.
    /// </summary>
    public MuteOverrideVM(SMFFunctionBlockVM parent, MutingConfigVM mutingVm)
      : base(parent)
    {
      MutingConfigVm = mutingVm;
      SmfParams.Param2 = ConstDefines.SOFParam0InvalidValue;
    }

    /// <summary>
    /// Lets the base fill the input types, then removes the first OneOSSD entry so this override
    /// cannot use a single-OSSD input, and notifies the view.
    /// </summary>
    protected override void UpdateInputsTypeList()
    {
      base.UpdateInputsTypeList();
      ListItem<InputsType> toBeRemove = null;
      foreach (var item in InputsTypeList)
      {
        if (item.EnumItemValue == InputsType.OneOSSD)
        {
          toBeRemove = item;
          break;
        }
      }
      if (toBeRemove != null)
      {
        InputsTypeList.Remove(toBeRemove);
      }
      OnPropertyChanged("InputsTypeList");
    }
    /// <summary>
    /// Returns early when the data manager is gone or no mute type is chosen. Otherwise it looks up
    /// the definition from mute type, override option and input type, and applies it only when one
    /// is found.
    /// </summary>
    protected override void UpdateFunctionSkin()
    {
      // SF has been deleted so return
      if (SleDataMgr == null)
      {
        return;
      }

      var selectedMuteType = MutingConfigVm.SelectedMuteType;
      if (selectedMuteType == null)
      {
        return;
      }

      var muteInputsType = SelectedInputsType;
      if (muteInputsType != null)
      {
        if (MutingConfigVm != null)
        {
          var definition = SleDataMgr.GetSafetyFunctionDefs(GSRActiveDeviceMetaData.FunctionBlockDefinitionFileName).GetMutingDefinition(
              MutingConfigVm.SelectedMuteType.Value, MutingConfigVm.SelectedOverrideOption, SelectedInputsType.Value);
          if (definition != null)
          {
            FunctionBlockVm.UpdateDefinition(definition);
          }
        }
      }
    }
  }

    /// <summary>
    /// Parameters configure VM for logic ON_DELAY
    /// .SOF.
    /// )Feedback allow only one Feedback and set value accordingly.
    /// </summary>
  public class OnDelayConfigVM : SOFParamsConfigVM
  {
    public OnDelayConfigVM(FunctionBlockVM parent) : base(parent)
    {
    }
    /// <summary>
    /// Automatic maps to Type 3 and Manual to Type 4; with no mode, Type is left unchanged.
    /// </summary>
    protected override void UpdateFunctionType()
    {
      ResetConfigMode? reset = SelectedConfigMode;
      if (reset != null)
      {
        switch ((ResetConfigMode)reset)
        {
          case ResetConfigMode.Automatic:
            FunctionBlockVm.Type = 3;
            break;
          case ResetConfigMode.Manual:
            FunctionBlockVm.Type = 4;
            break;
        }
      }
    }

    /// <summary>
    /// Reverse of UpdateFunctionType; other Types leave the mode unchanged.
    /// </summary>
    protected override void UpdateConfigureMode()
    {
      switch (FunctionBlockVm.Type)
      {
        case 3:
          SelectedConfigMode = ResetConfigMode.Automatic;
          break;
        case 4:
          SelectedConfigMode = ResetConfigMode.Manual;
          break;
      }
    }
  }
}
