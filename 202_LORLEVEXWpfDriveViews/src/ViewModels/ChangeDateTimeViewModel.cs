/*
 * Backs the dialog that edits a device clock's date, time and, where supported, time zone. A
 * single DateTime field holds the edited value. When the current time model supports time zones,
 * this value is treated as UTC, and the Date and Time properties convert to and from the selected
 * zone on every read and write. When time zones are not supported, it is used as it stands. The OK
 * command joins Date and Time, builds a custom zone from CustomTimeZoneVM if that zone is chosen,
 * writes zone and time back to the model and publishes a close-modal event. Validation failures
 * show an error box and keep the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Views;
using System.Windows.Controls;
using LORLEVEX.WpfDriveViews.Properties;
using System.Drawing;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class ChangeDateTimeViewModel : NotifyPropertyChanged, IChangeDateTimeViewModel
    {
        /// <summary>
        /// UTC when time zones are supported, otherwise the model's value unchanged; Date and Time
        /// are both views of this one field.
        /// </summary>
        private DateTime m_currentDateTime;
        private Guid m_frameworkModalEventScope;
        private IDpiTimeZoneInfo m_timeZoneInfo;
        /// <summary>
        /// Time zone ID that selects the user-defined zone, whose offset and daylight rules come
        /// from CustomTimeZoneVM.
        /// </summary>
        private const ushort m_CustomTimeZoneID = 0xffff;

        public ICurrentTimeModel CurrentTimeModel { get; private set; }

        public ICustomTimeZoneViewModel CustomTimeZoneVM { get; private set; }

        public DateTime Date
        {
            get
            {
                return GetCurrentDate();
            }
            set
            {
                SetCurrentDate(value);
            }
        }

        public bool IsCustomTimeZoneVisible
        {
            get
            {
                return IsTimeZoneVisible && (TimeZoneInfo.ID == m_CustomTimeZoneID);
            }
        }

        public bool IsTimeZoneVisible
        {
            get
            {
                return CurrentTimeModel.IsTimeZoneSupported;
            }
        }

        public ICommand OKButton { get; private set; }

        public DateTime Time
        {
            get
            {
                return GetCurrentTime();
            }
            set
            {
                SetCurrentTime(value);
            }
        }

        public IDpiTimeZoneInfo TimeZoneInfo
        {
            get
            {
                return m_timeZoneInfo;
            }
            set
            {
                if (value != m_timeZoneInfo)
                {
                    // The stored instant does not move when the zone changes; only its display
                    // does, for example 12:00 UTC shows as 14:00 under a +2 hour zone, hence Date
                    // and Time are re-raised.
                    m_timeZoneInfo = value;
                    RaisePropertyChanged("IsCustomTimeZoneVisible");
                    RaisePropertyChanged("Date");
                    RaisePropertyChanged("Time");
                }
            }
        }

        public List<IDpiTimeZoneInfo> TimeZoneInfoList { get; private set; }

        public ChangeDateTimeViewModel(ICurrentTimeModel currentTimeModel, Guid frameworkModalEventScope)
        {
            m_frameworkModalEventScope = frameworkModalEventScope;
            OKButton = new RelayCommand(SendOKCommand);
            // CurrentTimeModel must be set before SetProperties, which reads it through
            // IsTimeZoneVisible.
            CurrentTimeModel = currentTimeModel;
            SetProperties();
        }

        public bool HasValidationErrors()
        {
            // False when no custom zone view model exists, which is the case whenever time zones
            // are unsupported.
            return (CustomTimeZoneVM != null) && CustomTimeZoneVM.HasValidationErrors();
        }

        public bool HasBeenLoaded { get; private set; }

        public void SetFocus()
        {
            // Reached from SendOKCommand only after HasValidationErrors is true, which requires
            // CustomTimeZoneVM to exist.
            this.CustomTimeZoneVM.SetFocus();
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            // Accessors discard every handler, so subscribers to this event are never called.
            add { }
            remove { }
        }

        private void SendCloseModalEvent(object obj)
        {
            UdcFullBlockingEventArgs args = new UdcFullBlockingEventArgs(m_frameworkModalEventScope);
            args.CloseModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(args);
            // Publishing first and then unsubscribing detaches this view model from the aggregator
            // once the dialog is closed.
            EventAggregatorSingleton.Instance.EventAggregator.Unsubscribe(this);
        }

        private void SendOKCommand(object obj)
        {
            if (!HasValidationErrors())
            {
                DateTime newDateTime = Date;
                // Date is midnight of the local day, so adding Time's time-of-day ticks gives the
                // full local value, such as midnight plus 4:30 giving 4:30 that day.
                newDateTime = newDateTime.AddTicks(Time.TimeOfDay.Ticks);
                if (IsTimeZoneVisible)
                {
                    if (TimeZoneInfo.ID == m_CustomTimeZoneID)
                    {
                        try
                        {
                            // Invalid custom offset or daylight settings throw here; the message
                            // shows the exception text and the method returns before the model is
                            // written or the dialog closed.
                            SetAdjustmentRules();
                        }
                        catch (Exception e)
                        {
                            BasicMessageHelper.ShowMessageBox(new ImageStringMessage(Resources.DateTime_InvalidTimeZoneError, e.Message, MessageInputButtonData.GetOk()) { Image = SystemIcons.Error.ToBitmap() });
                            return;
                        }
                    }
                    // The zone is written before the time, and the time goes to the model as UTC
                    // converted from the selected zone.
                    CurrentTimeModel.CurrentTimeZoneInfo = TimeZoneInfo;
                    CurrentTimeModel.CurrentDateTime = System.TimeZoneInfo.ConvertTimeToUtc(newDateTime, TimeZoneInfo.ModelTimeZoneInfo);
                }
                else
                {
                    CurrentTimeModel.CurrentDateTime = newDateTime;
                }
                SendCloseModalEvent(null);
            }
            else
            {
                ShowErrorMessageBox();
                SetFocus();
            }
        }

        private void ShowErrorMessageBox()
        {
            BasicMessageHelper.ShowMessageBox(new ImageStringMessage(Resources.Validation_ChangeDateTime_OKButtonError_Header, Resources.Validation_ChangeDateTime_OKButtonError, MessageInputButtonData.GetOk()) { Image = SystemIcons.Error.ToBitmap() });
        }

        private void SetCurrentDate(DateTime date)
        {
            if (IsTimeZoneVisible)
            {
                // The new date is combined with the current time-of-day, read through Time, so
                // editing the date keeps the clock time.
                m_currentDateTime = System.TimeZoneInfo.ConvertTimeToUtc(date + Time.TimeOfDay, TimeZoneInfo.ModelTimeZoneInfo);
            }
            else
            {
                m_currentDateTime = date + Time.TimeOfDay;
            }
        }

        private DateTime GetCurrentDate()
        {
            if (IsTimeZoneVisible)
            {
                // Converts the stored UTC value into the selected zone and strips the time part.
                return System.TimeZoneInfo.ConvertTimeFromUtc(m_currentDateTime, TimeZoneInfo.ModelTimeZoneInfo).Date;
            }
            return m_currentDateTime.Date;
        }

        private void SetCurrentTime(DateTime time)
        {
            if (IsTimeZoneVisible)
            {
                // Keeps the local date read through Date and replaces only the time-of-day before
                // converting back to UTC.
                m_currentDateTime = System.TimeZoneInfo.ConvertTimeToUtc(Date.AddTicks(time.TimeOfDay.Ticks), TimeZoneInfo.ModelTimeZoneInfo);
            }
            else
            {
                m_currentDateTime = Date.AddTicks(time.TimeOfDay.Ticks);
            }
        }

        private DateTime GetCurrentTime()
        {
            DateTime time;
            if (IsTimeZoneVisible)
            {
                // The result carries only the time-of-day on the first day of year one; the date
                // portion is meaningless and only TimeOfDay is used by callers here.
                time = new DateTime(System.TimeZoneInfo.ConvertTimeFromUtc(m_currentDateTime, TimeZoneInfo.ModelTimeZoneInfo).TimeOfDay.Ticks, DateTimeKind.Local);
            }
            else
            {
                time = new DateTime(m_currentDateTime.TimeOfDay.Ticks);
            }
            return time;
        }

        private void SetProperties()
        {
            m_currentDateTime = CurrentTimeModel.CurrentDateTime;
            if (IsTimeZoneVisible)
            {
                // Assigning through the property raises the dependent notifications; the list and
                // custom zone view model stay null when zones are unsupported.
                TimeZoneInfo = CurrentTimeModel.CurrentTimeZoneInfo;
                TimeZoneInfoList = CurrentTimeModel.TimeZoneInfoList;
                CustomTimeZoneVM = new CustomTimeZoneViewModel(CurrentTimeModel, m_frameworkModalEventScope);
            }
       }

        private void SetAdjustmentRules() 
        {
            System.TimeZoneInfo.AdjustmentRule defaultRule;
            // One rule spans the whole DateTime range with a daylight delta in minutes. Each
            // transition time is set on year one, month one, day one because floating-date rules
            // take only the time part. Month is raised by one, so a view-model month of 0 becomes
            // January, as CreateFloatingDateRule expects 1 to 12.
            defaultRule = System.TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(DateTime.MinValue.Date, DateTime.MaxValue.Date, TimeSpan.FromMinutes(CustomTimeZoneVM.DaylightSavingTimeChange),                 System.TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 
                CustomTimeZoneVM.DstStartViewModel.Time.Hour, 
                CustomTimeZoneVM.DstStartViewModel.Time.Minute,
                CustomTimeZoneVM.DstStartViewModel.Time.Second), 
                CustomTimeZoneVM.DstStartViewModel.Month + 1, 
                CustomTimeZoneVM.DstStartViewModel.Week, 
                CustomTimeZoneVM.DstStartViewModel.Day),
                                      System.TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1,
                CustomTimeZoneVM.DstEndViewModel.Time.Hour,
                CustomTimeZoneVM.DstEndViewModel.Time.Minute,
                CustomTimeZoneVM.DstEndViewModel.Time.Second),
                CustomTimeZoneVM.DstEndViewModel.Month + 1,
                CustomTimeZoneVM.DstEndViewModel.Week,
                CustomTimeZoneVM.DstEndViewModel.Day));
            // The zone's display name serves as its ID and as its standard, daylight and display
            // names, with the custom UTC offset in minutes and the single rule built above.
            TimeZoneInfo.AddCustomTimeZone(System.TimeZoneInfo.CreateCustomTimeZone(TimeZoneInfo.DisplayName, TimeSpan.FromMinutes(CustomTimeZoneVM.UtcOffset),
                TimeZoneInfo.DisplayName, TimeZoneInfo.DisplayName, TimeZoneInfo.DisplayName,new System.TimeZoneInfo.AdjustmentRule[]{defaultRule}));
        }
    }
}
