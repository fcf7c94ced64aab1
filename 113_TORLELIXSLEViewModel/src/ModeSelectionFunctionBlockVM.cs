/*
 * Provides a mode selection function block that shows live high or low state for each of its
 * positions. ModeSelectionConfigVM supplies SelectPosition, the number of active positions, and
 * only that many of the three stored states are examined. A changed position recolours the lines
 * on its output pin and passes the new level to any LLA pass-through those lines feed. The block
 * as a whole is high when any examined position is high.
 */
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using System;
using TORLELIX.ModelInterface.Common;



namespace TORLELIX.SLE.ViewModel
{
  /// <summary>
  /// Mode Selection function block
  /// </summary>
  public class ModeSelectionFunctionBlockVM : SMFFunctionBlockVmV10
  {
    /// <summary>
    /// Holds the last state seen for each of the three positions, indexed like OutputPinVMs.
    /// </summary>
    protected bool[] subItemsStates_;
    public ModeSelectionFunctionBlockVM(ToolboxItemData data, int instanceId, VMBase parent)
      : base(data, instanceId, parent)
    {
      subItemsStates_ = new bool[3];
    }
    public int SelectPosition
    {
      get
      {
        if (ParamsConfigVM is ModeSelectionConfigVM)
        {
          return (ParamsConfigVM as ModeSelectionConfigVM).SelectedPosition;
        }
        // This throws for any config type other than ModeSelectionConfigVM, not only for null.
        throw new GsrException(GetType().Name, "The ParamsConfigVM is null");
      }
    }
    public void UpdateModeSelectionStates(params bool[] states)
    {
      if (states.Length != 3)
      {
        throw new ArgumentException("Not correct mode selection states count");
      }
      // Example: with SelectPosition 2 and states (false, true, true), only indices 0 and 1 are
      // compared. has_high becomes true, and the third state is neither stored nor counted.
      bool has_high = false;
      for (int i = 0; i < SelectPosition; i++ )
      {
        if (subItemsStates_[i] != states[i])
        {
          // The handler runs before the stored state is updated, and only for positions whose
          // state actually changed.
          OnSubItemStateChanged(i, states[i]);
          subItemsStates_[i] = states[i];
        }
        has_high |= states[i];
      }
      IsHighLevel = has_high;
    }

    private void OnSubItemStateChanged(int subItemIndex, bool isSubItemHighLevel)
    {
      UpdateSubItemHighLevel(subItemIndex, isSubItemHighLevel);
      UpdateLLAPassThroughHighLevel(subItemIndex, isSubItemHighLevel);
    }
    public override bool IsHighLevel
    {
      set
      {
        if (isHighLevel_ != value)
        {
          isHighLevel_ = value;
          // Only these two view bindings are refreshed, and only on an actual change.
          OnPropertyChanged("BackgroundColor");
          OnPropertyChanged("FontForeground");
        }
      }
    }
    private void UpdateSubItemHighLevel(int index, bool isHighLevel)
    {
      var lines = OutputPinVMs[index].ConnectLines;
      string colorHex;
      // One colour string marks a high line and the other a low one. Every line on that output pin
      // gets the same colour.
      if (isHighLevel)
      {
        colorHex = "#4ED762";
      }
      else
      {
        colorHex = "#787878";
      }
      foreach (var line in lines)
      {
        line.SetColor(colorHex);
      }
    }

    private void UpdateLLAPassThroughHighLevel(int index, bool isHighLevel)
    {
      var lines = OutputPinVMs[index].ConnectLines;
      foreach (var line in lines)
      {
        LLAPassThroughVM llaPassThrough = line.VMInput.VMParent as LLAPassThroughVM;
        if (llaPassThrough != null)
        {
          llaPassThrough.IsHighLevel = isHighLevel;
        }
      }
    }

    public override void ClearOnlineState()
    {
      base.ClearOnlineState();
      for (int i = 0; i < SelectPosition; i++)
      {
        // The handler is called for every active position even when it is already low, so the line
        // colours and pass-throughs are always reset.
        OnSubItemStateChanged(i, false);
        subItemsStates_[i] = false;
      }
    }
  }
}
