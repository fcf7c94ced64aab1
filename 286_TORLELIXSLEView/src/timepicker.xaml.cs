/*
 * Provides a minutes/seconds/milliseconds picker made of three grouped combo boxes, each fed by a
 * list of ComboBoxItemString wrapped in a ListCollectionView. The Minute, Second and Millisecond
 * dependency properties mirror the combo selections: property callbacks select the matching item,
 * and selection handlers write the chosen value back. MaxMinute resizes the minute list and caps
 * the time, because at the top minute seconds and milliseconds are locked to zero. The offered
 * milliseconds are narrowed by filtering the view rather than the list. The step widens from 50 to
 * 250 ms from minute 5 up, and when minute and second are both zero, values below MinMillisecond
 * are hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TORLELIX.SLE.Globalization;
namespace TORLELIX.SLE.View
{
  /// <summary>
  /// Interaction logic for TimePicker.xaml
  /// </summary>
  public partial class TimePicker
  {
    private const int MillisecondIntervalShort = 50;
    private const int MillisecondIntervalLong = 250;
    /// <summary>
    /// Minute index from which the coarser 250 ms step is used.
    /// </summary>
    private const int MinuteDemarcation = 5;

    /// <summary>
    /// Copy of MinMillisecond kept for the filter delegates; set only by
    /// MinMillisecondPropertyChanged.
    /// </summary>
    private int minMillisecondForDisplay_;

    private readonly List<ComboBoxItemString> minutes_ = new List<ComboBoxItemString>();
    private readonly List<ComboBoxItemString> seconds_ = new List<ComboBoxItemString>();
    /// <summary>
    /// Always holds 0, 50, ... 950; the shown subset is chosen by filters on its view.
    /// </summary>
    private List<ComboBoxItemString> milliseconds_ = new List<ComboBoxItemString>();

    /// <summary>
    /// Defaults to 5, and values are clamped to 0..59 before the change callback sees them.
    /// </summary>
    public static readonly DependencyProperty MaxMinuteProperty =
      DependencyProperty.Register("MaxMinute", typeof(int), typeof(TimePicker), new PropertyMetadata(5, MaxMinutePropertyChanged, CoerceMaxMinute));

    public static readonly DependencyProperty MinMillisecondProperty =
      DependencyProperty.Register("MinMillisecond", typeof(int), typeof(TimePicker), new PropertyMetadata(0, MinMillisecondPropertyChanged));

    public static readonly DependencyProperty MinuteProperty =
      DependencyProperty.Register("Minute", typeof (int), typeof (TimePicker), new PropertyMetadata(0, MinutePropertyChanged));

    public static readonly DependencyProperty SecondProperty =
      DependencyProperty.Register("Second", typeof(int), typeof(TimePicker), new PropertyMetadata(0, SecondropertyChanged));

    public static readonly DependencyProperty MillisecondProperty =
      DependencyProperty.Register("Millisecond", typeof(int), typeof(TimePicker), new PropertyMetadata(0, MillisecondropertyChanged));

    public TimePicker()
    {
      InitializeComponent();
      InitList();
    }

    private static void MaxMinutePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      TimePicker timePicker = dependencyObject as TimePicker;
      int maxMinute = (int)dependencyPropertyChangedEventArgs.NewValue;
      if (timePicker == null) {
        return;
      }

      // Grows or trims the list so it holds exactly 0..maxMinute. From 0..5 with maxMinute 3 the
      // call is RemoveRange(4, 2), leaving 0..3; with maxMinute 8, items 6..8 are appended.
      if (timePicker.minutes_.Count <= maxMinute) {
        for (int seq = timePicker.minutes_.Count; seq <= maxMinute;seq++) {
          timePicker.minutes_.Add(new ComboBoxItemString() {Value = seq,Group = SafetyLogicEditorVMRes.TimeDelayMinuteGroupTitle, Unit = "m"});
        }
      }
      else if (timePicker.minutes_.Count > maxMinute) {
        timePicker.minutes_.RemoveRange(maxMinute + 1, timePicker.minutes_.Count - maxMinute - 1);
      }

      // A new view is built and the selection is reset to minute 0, so the previous Minute
      // selection is not kept.
      var lcv = new ListCollectionView(timePicker.minutes_);
      lcv.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

      timePicker.MinutesCombobox.ItemsSource = lcv;
      timePicker.MinutesCombobox.SelectedIndex = 0;

      // From 20 minutes up the list uses a four-column drop-down style.
      if (maxMinute >= 20) {
        timePicker.MinutesCombobox.Style = timePicker.FindResource("FourColumnGroupComboBoxStyle") as Style;
      }
      else {
        timePicker.MinutesCombobox.Style = timePicker.FindResource("GroupComboBoxStyle") as Style;
      }
    }

    private static object CoerceMaxMinute(DependencyObject dependencyObject, object value)
    {
      if ((int) value < 0) {return 0;}
      if ((int) value >= 60) {return 59;}
      return value;
    }

    public int MaxMinute
    {
      get { return (int) GetValue(MaxMinuteProperty); }
      set { SetValue(MaxMinuteProperty, value); }
    }

    private static void MinMillisecondPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      TimePicker timePicker = dependencyObject as TimePicker;
      if (timePicker == null) {
        return;
      }
      timePicker.minMillisecondForDisplay_ = (int) dependencyPropertyChangedEventArgs.NewValue;
    }

    public int MinMillisecond
    {
      get { return (int) GetValue(MinMillisecondProperty); }
      set
      {
        // Only multiples of 50 from 0 to 0x3E7 (999) are accepted; other values are silently
        // ignored. The check runs only through this wrapper, not on bindings that call SetValue
        // directly.
        if (value%MillisecondIntervalShort == 0 && value >= 0 && value <= 0x3E7) {
          SetValue(MinMillisecondProperty, value);
        }
      }
    }

    private static void MinutePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      TimePicker timePicker = dependencyObject as TimePicker;
      int newMinute = (int)dependencyPropertyChangedEventArgs.NewValue;
      if (timePicker != null) {
        // FindIndex returns -1 for a minute outside the list, which clears the selection.
        int index = timePicker.minutes_.FindIndex(m => m.Value == newMinute);
        timePicker.MinutesCombobox.SelectedIndex = index;

        // At or above MaxMinute the time is capped, so seconds and milliseconds are reset to their
        // first item (0) and disabled.
        if (newMinute >= timePicker.MaxMinute) {
          timePicker.SecondsCombobox.IsEnabled = false;
          timePicker.SecondsCombobox.SelectedIndex = 0;
          timePicker.MillisecondCombobox.IsEnabled = false;
          timePicker.MillisecondCombobox.SelectedIndex = 0;
        }
        else {
          timePicker.SecondsCombobox.IsEnabled = true;
          timePicker.MillisecondCombobox.IsEnabled = true;
        }

        timePicker.UpdateMillisecondFilter();
      }
    }

    public int Minute
    {
      get { return (int)GetValue(MinuteProperty); }
      set { SetValue(MinuteProperty, value); }
    }

    private static void SecondropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      TimePicker timePicker = dependencyObject as TimePicker;
      if (timePicker != null) {
        int index = timePicker.seconds_.FindIndex(m => m.Value == (int)dependencyPropertyChangedEventArgs.NewValue);
        timePicker.SecondsCombobox.SelectedIndex = index;
        timePicker.UpdateMillisecondFilter();
      }
    }

    public int Second
    {
      get { return (int) GetValue(SecondProperty); }
      set { SetValue(SecondProperty, value); }
    }

    private static void MillisecondropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      TimePicker timePicker = dependencyObject as TimePicker;
      if (timePicker != null) {
        // The millisecond list always starts at 0, so in practice this runs whenever minute and
        // second are both 0. The filter replaces the one from UpdateMillisecondFilter and checks
        // only the lower bound.
        if (((ComboBoxItemString) timePicker.MinutesCombobox.SelectedValue).Value == 0 &&
            ((ComboBoxItemString) timePicker.SecondsCombobox.SelectedValue).Value == 0 &&
            timePicker.milliseconds_.First().Value == 0)
        {
          var lcv = timePicker.MillisecondCombobox.ItemsSource as ListCollectionView;
          if (lcv != null) {
            lcv.Filter = delegate(object o) {
                           ComboBoxItemString item = o as ComboBoxItemString;
                           return item != null && item.Value >= timePicker.minMillisecondForDisplay_;
                         };
          }
        }

        // Finds the item in the full list, not the filtered view.
        ComboBoxItemString oldItem =
          timePicker.milliseconds_.Find(m => m.Value == (int) dependencyPropertyChangedEventArgs.NewValue);
        timePicker.MillisecondCombobox.SelectedItem = oldItem;
      }
    }

    public int Millisecond
    {
      get { return (int) GetValue(MillisecondProperty); }
      set { SetValue(MillisecondProperty, value); }
    }

    /// <summary>
    /// Runs in the constructor while MaxMinute still has its default of 5, giving minutes 0..5;
    /// MaxMinutePropertyChanged resizes the list later.
    /// </summary>
    private void InitList()
    {
      for (int seq = 0; seq <= MaxMinute; seq++) {
        minutes_.Add(new ComboBoxItemString() {Value = seq, Group = SafetyLogicEditorVMRes.TimeDelayMinuteGroupTitle, Unit = "m"});
      }

      var minutesView = new ListCollectionView(minutes_);
      minutesView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
      MinutesCombobox.ItemsSource = minutesView;
      MinutesCombobox.SelectedIndex = 0;

      for (int seq = 0; seq < 60; seq++) {
        seconds_.Add(new ComboBoxItemString() {Value = seq, Group = SafetyLogicEditorVMRes.TimeDelaySecondGroupTitle, Unit = "s"});
      }

      var secondsView = new ListCollectionView(seconds_);
      secondsView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
      SecondsCombobox.ItemsSource = secondsView;
      SecondsCombobox.SelectedIndex = 0;

      for (int seq = 0; seq < 1000; seq += MillisecondIntervalShort) {
        milliseconds_.Add(new ComboBoxItemString() {Value = seq, Group = SafetyLogicEditorVMRes.TimeDelayMillisecondGroupTitle, Unit = "ms"});
      }

      var millisecondsView = new ListCollectionView(milliseconds_);
      millisecondsView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
      MillisecondCombobox.ItemsSource = millisecondsView;
      MillisecondCombobox.SelectedIndex = 0;
    }

    /// <summary>
    /// Rebuilds the millisecond filter for the current minute and second and keeps the selected
    /// value. With MinMillisecond 100: at 0 m 0 s it shows 100..950 in steps of 50; at 1 m it shows
    /// 0..950; at 6 m it shows 0, 250, 500, 750.
    /// </summary>
    private void UpdateMillisecondFilter()
    {
      // The selection is read before the filter changes, falling back to the Millisecond property
      // when nothing is selected.
      int lastValue = MillisecondCombobox.SelectedValue is ComboBoxItemString
                        ? ((ComboBoxItemString) MillisecondCombobox.SelectedValue).Value
                        : Millisecond;
      int intervalTime = MillisecondIntervalShort;
      // The minute list starts at 0, so the index equals the minute value.
      if (MinutesCombobox.SelectedIndex >= MinuteDemarcation) {
        intervalTime = MillisecondIntervalLong;
      }
      // A minimum smaller than the step is treated as 0; with 100 ms and a 250 step the list
      // starts at 0.
      int firstValue = minMillisecondForDisplay_ >= intervalTime ? minMillisecondForDisplay_ : 0;

      var lcv = MillisecondCombobox.ItemsSource as ListCollectionView;
      if (lcv != null) {
        // intervalTime and firstValue are captured now, but the minute and second selections are
        // read each time the view refreshes.
        lcv.Filter = delegate(object o) {
                       ComboBoxItemString item = o as ComboBoxItemString;
                       if (((ComboBoxItemString) MinutesCombobox.SelectedValue).Value != 0 ||
                           ((ComboBoxItemString) SecondsCombobox.SelectedValue).Value != 0) {
                         return item.Value % intervalTime == 0;
                       }
                       return item.Value % intervalTime == 0 && item.Value >= firstValue;
                     };
      }

      ComboBoxItemString lastItem = milliseconds_.Find(m => m.Value == lastValue);
      MillisecondCombobox.SelectedItem = lastItem;
    }

    private void MinutesCombobox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBoxItemString item = e.AddedItems.Count > 0 ? e.AddedItems[0] as ComboBoxItemString : null;
      if (item != null) {
        Minute = item.Value;
      }
    }

    private void SecondsCombobox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBoxItemString item = e.AddedItems.Count > 0 ? e.AddedItems[0] as ComboBoxItemString : null;
      if (item != null) {
        Second = item.Value;
      }
    }

    private void MillisecondCombobox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBoxItemString item = e.AddedItems.Count > 0 ? e.AddedItems[0] as ComboBoxItemString : null;
      // Writes back only when the value differs from the current Millisecond.
      if (item != null && item.Value != Millisecond) {
        Millisecond = item.Value;
      }
    }

    /// <summary>
    /// Takes focus onto the picker and marks arrow keys handled during preview, so they do not
    /// change the child combo boxes' selections.
    /// </summary>
    private void TimePickerPanel_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      Focusable = true;
      Focus();
      if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Left || e.Key == Key.Right) {
        e.Handled = true;
      }
    }
  }

  public class ComboBoxItemString
  {
    /// <summary>
    /// Value and unit run together, e.g. 5 and "s" give "5s".
    /// </summary>
    public string DisplayText
    {
      get { return Value + Unit; }
    }

    public string Unit { get; set; }

    public int Value
    {
      get;
      set;
    }

    public string Group { get; set; }

    public string DisplayString
    {
      // Two-digit form, e.g. 5 gives "05"; wider values such as 950 are shown in full.
      get { return string.Format("{0:D2}", Value); }
    }
  }
}
