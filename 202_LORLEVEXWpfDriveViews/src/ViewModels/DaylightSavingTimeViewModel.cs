/*
 * Holds the editable fields of one daylight-saving transition, either start or end, read from a
 * TimeZoneInfo.AdjustmentRule: month, week, day of week and time. The constructor copies these
 * values once and never writes them back to the rule. Which week numbers can be chosen depends on
 * the month, so setting Month announces WeekOptions, and the WeekOptions getter may clamp Week.
 */
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class DaylightSavingTimeViewModel : NotifyPropertyChanged, IDaylightSavingTimeViewModel
    {
        #region Private Fields

        private TimeZoneInfo.AdjustmentRule m_modelAdjustmentRule;
        /// <summary>
        /// Zero-based month index (0 = January), matching positions in MonthOptions.
        /// </summary>
        private int m_month;

        #endregion Private Fields

        #region Public Properties

        public bool IsStartTime { get; set; }
        public DayOfWeek Day { get; set; }
        public IEnumerable<DayOfWeek> DayOptions { get { return Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>(); } }
        public string Header { get { return MakeHeader(); } }

        public int Month
        {
            get
            {
                return m_month;
            }

            set
            {
                m_month = value;
                // Only WeekOptions is announced, not Month, so bindings re-read the options and
                // MakeWeekOptions can clamp Week.
                RaisePropertyChanged("WeekOptions");
            }
        }

        public List<string> MonthOptions { get { return DateTimeFormatInfo.CurrentInfo.MonthNames.ToList(); } }
        public DateTime Time { get; set; }
        public int Week { get; set; }
        public List<int> WeekOptions { get { return MakeWeekOptions(); } }

        #endregion Public Properties

        #region Public Constructors

        public DaylightSavingTimeViewModel(TimeZoneInfo.AdjustmentRule modelAdjustmentRules, bool isStartTime)
        {
            m_modelAdjustmentRule = modelAdjustmentRules;
            IsStartTime = isStartTime;

            SetProperties();
        }

        #endregion Public Constructors

        #region Private Methods

        private string MakeHeader()
        {
            if (IsStartTime == false)
            {
                return String.Format(CultureInfo.CurrentCulture, Resources.DaylightSavingTimeHeader, Resources.EndLabel);
            }

            return String.Format(CultureInfo.CurrentCulture, Resources.DaylightSavingTimeHeader, Resources.StartLabel);
        }

        private List<int> MakeWeekOptions()
        {
            // Index 1 is February, which offers weeks 1 to 4 only. Example: Month 1 with Week 5
            // sets Week to 4, announces it and returns {1,2,3,4}. Every other month offers 1 to 5.
            if (Month == 1)
            {
                if (Week == 5)
                {
                    Week = 4;
                    RaisePropertyChanged("Week");
                }

                return new List<int> { 1, 2, 3, 4 };
            }

            return new List<int> { 1, 2, 3, 4, 5 };
        }

        private void SetProperties()
        {
            if (IsStartTime == true)
            {
                // TransitionTime.Month runs 1 to 12, so subtracting 1 gives the index. Example:
                // the fallback start rule (January, week 1, Monday) gives Month 0, Week 1, Day
                // Monday.
                Month = m_modelAdjustmentRule.DaylightTransitionStart.Month - 1;
                Day = m_modelAdjustmentRule.DaylightTransitionStart.DayOfWeek;
                Week = m_modelAdjustmentRule.DaylightTransitionStart.Week;
                Time = m_modelAdjustmentRule.DaylightTransitionStart.TimeOfDay;
            }
            else
            {
                Month = m_modelAdjustmentRule.DaylightTransitionEnd.Month - 1;
                Day = m_modelAdjustmentRule.DaylightTransitionEnd.DayOfWeek;
                Week = m_modelAdjustmentRule.DaylightTransitionEnd.Week;
                Time = m_modelAdjustmentRule.DaylightTransitionEnd.TimeOfDay;
            }
        }

        #endregion Private Methods
    }
}
