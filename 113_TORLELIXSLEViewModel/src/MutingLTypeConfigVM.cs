using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System;
using System.Collections.Generic;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// View model for the L-type muting block: two sensor synchronisation times and a muting time
    /// that is a value plus a unit, packed into one byte by MutingTime.
    /// </summary>
    public class MutingLTypeConfigVM : VMBase
    {
        #region FIELDS

        /// <summary>
        /// The minimum value of time of LType.
        /// </summary>
        private const byte TimeValueMin = 1;

        /// <summary>
        /// The maximum value of second of LType.
        /// </summary>
        private const byte SecondValueMax = 59;

        /// <summary>
        /// The maximum value of minute of LType.
        /// </summary>
        private const byte MinuteValueMax = 59;

        /// <summary>
        /// The maximum value of hour of LType.
        /// </summary>
        private const byte HourValueMax = 23;

        /// <summary>
        /// The maximum value of day of LType.
        /// </summary>
        private const byte DayValueMax = 10;

        /// <summary>
        /// The index of syncTime of S1S2.
        /// </summary>
        private byte s1S2SynchTime_;

        /// <summary>
        /// The index of syncTime of S2LC.
        /// </summary>
        private byte s2LCSynchTime_;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets the minimum value of LType synchronization time.
        /// </summary>
        public byte LTypeSynchTimeMin
        {
            get { return TimeValueMin; }
        }

        /// <summary>
        /// Gets the maximum value of LType synchronization time.
        /// </summary>
        public byte LTypeSynchTimeMax
        {
            // The upper bound for both synchronisation times is fixed at 200, against a lower
            // bound of 1.
            get { return 200; }
        }

        /// <summary>
        /// Index of synch time of S1S2.
        /// </summary>
        public byte S1S2SynchTime
        {
            get { return s1S2SynchTime_; }
            set
            {
                if (s1S2SynchTime_ != value)
                {
                    s1S2SynchTime_ = value;
                    OnPropertyChangedAndTriggerDirty("S1S2SynchTime");
                }
            }
        }

        /// <summary>
        /// Index of synch time of S2LC.
        /// </summary>
        public byte S2LCSynchTime
        {
            get { return s2LCSynchTime_; }
            set
            {
                if (s2LCSynchTime_ != value)
                {
                    s2LCSynchTime_ = value;
                    OnPropertyChangedAndTriggerDirty("S2LCSynchTime");
                }
            }
        }

        #endregion

        #region Time Unit
        /// <summary>
        /// The time unit of Ltype
        /// </summary>
        private List<ListItem<MutingLTypeTimeUnits>> timeUnits_;

        /// <summary>
        /// Gets the list of unit of syncTime of Ltype Config.
        /// </summary>
        public List<ListItem<MutingLTypeTimeUnits>> TimeUnits
        {
            get
            {
                // The list is built once, in the enum's declared order, and reused so item
                // identity stays stable for selection.
                if (timeUnits_ == null)
                {
                    timeUnits_ = new List<ListItem<MutingLTypeTimeUnits>>();
                    foreach (MutingLTypeTimeUnits resultName in Enum.GetValues(typeof(MutingLTypeTimeUnits)))
                    {
                        timeUnits_.Add(new ListItem<MutingLTypeTimeUnits>(resultName));
                    }
                }
                return timeUnits_;
            }
        }

        /// <summary>
        /// The item of selected MutingLTypeTimeUnits.
        /// </summary>
        private ListItem<MutingLTypeTimeUnits> selectedTimeUnitItem_;

        /// <summary>
        /// The value of the selected MutingLTypeTimeUnits.
        /// </summary>
        private MutingLTypeTimeUnits SelectedTimeUnit
        {
            // This throws if no item has been selected yet; the constructor selects seconds so
            // later reads have an item.
            get { return selectedTimeUnitItem_.EnumItemValue; }
            set
            {
                // Selection goes through the item of the cached list, so the selected item is the
                // same instance the bound list holds.
                foreach (var item in TimeUnits)
                {
                    if (item.EnumItemValue == value)
                    {
                        SelectedTimeUnitItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The item of selected MutingLTypeTimeUnits.
        /// </summary>
        public ListItem<MutingLTypeTimeUnits> SelectedTimeUnitItem
        {
            get { return selectedTimeUnitItem_; }
            set
            {
                if (selectedTimeUnitItem_ != value)
                {
                    selectedTimeUnitItem_ = value;
                    UpdateTimeRange();
                    OnPropertyChangedAndTriggerDirty("SelectedTimeUnitItem");
                }
            }
        }

        /// <summary>
        /// Each unit change narrows TimeMax to that unit's range and resets Time to 1, so a value
        /// valid for one unit never carries over to a smaller range.
        /// </summary>
        private void UpdateTimeRange()
        {
            switch (SelectedTimeUnit)
            {
                case MutingLTypeTimeUnits.Seconds:
                    TimeMax = SecondValueMax;
                    break;
                case MutingLTypeTimeUnits.Minutes:
                    TimeMax = MinuteValueMax;
                    break;
                case MutingLTypeTimeUnits.Hours:
                    TimeMax = HourValueMax;
                    break;
                case MutingLTypeTimeUnits.Days:
                    TimeMax = DayValueMax;
                    break;
                default:
                    break;
            }
            // This runs on every unit change, including the one MutingTime's setter triggers.
            Time = TimeValueMin;
        }

        /// <summary>
        /// The minimum value of time of the SyncTime of S1S2.
        /// </summary>
        public byte TimeMin
        {
            get { return TimeValueMin; }
        }

        /// <summary>
        /// The maximum value of time of the SyncTime of S1S2.
        /// </summary>
        private byte timeMax_;

        /// <summary>
        /// The maximum value of time of the SyncTime of S1S2.
        /// </summary>
        public byte TimeMax
        {
            get { return timeMax_; }
            set
            {
                if (timeMax_ != value)
                {
                    timeMax_ = value;
                    OnPropertyChangedAndTriggerDirty("TimeMax");
                }
            }
        }

        /// <summary>
        /// The innercycle time of the SyncTime of S1S2.
        /// </summary> 
        private byte time_;

        /// <summary>
        /// The innercycle time of the SyncTime of S1S2.
        /// </summary>
        public byte Time
        {
            get { return time_; }
            set
            {
                if (time_ != value)
                {
                    time_ = value;
                    OnPropertyChangedAndTriggerDirty("Time");
                }
            }
        }

        /// <summary>
        /// Gets the LType muting type number.
        /// </summary>
        public byte TypeNumber
        {
            get { return 65; }
        }
        #endregion

        #region For config value

        /// <summary>
        /// The index of second of MutingLType muting index of the first byte of 6 mute time parameters for LType.
        /// </summary>
        private const byte MutingTimeStartedIndexForSecond = 0;

        /// <summary>
        /// The index of minute of MutingLType muting index of the first byte of 6 mute time parameters for LType.
        /// </summary>
        private const byte MutingTimeStartedIndexForMinute = 64;

        /// <summary>
        /// The index of hour of MutingLType muting index of the first byte of 6 mute time parameters for LType.
        /// </summary>
        private const byte MutingTimeStartedIndexForHour = 128;

        /// <summary>
        /// The index of day of MutingLType muting index of the first byte of 6 mute time parameters for LType.
        /// </summary>
        private const byte MutingTimeStartedIndexForDay = 160;

        /// <summary>
        /// Gets or sets the value of Muting Time defined by model configuration using.
        /// </summary>
        public byte MutingTime
        {
            get
            {
                byte startValueForMutingTime = 0;

                switch (SelectedTimeUnit)
                {
                    case MutingLTypeTimeUnits.Seconds:
                        startValueForMutingTime = MutingTimeStartedIndexForSecond;
                        break;
                    case MutingLTypeTimeUnits.Minutes:
                        startValueForMutingTime = MutingTimeStartedIndexForMinute;
                        break;
                    case MutingLTypeTimeUnits.Hours:
                        startValueForMutingTime = MutingTimeStartedIndexForHour;
                        break;
                    case MutingLTypeTimeUnits.Days:
                        startValueForMutingTime = MutingTimeStartedIndexForDay;
                        break;
                    default:
                        break;
                }

                // Example: minute with Time 5 gives 64 + 5 = 69; hour with Time 23 gives 128 + 23
                // = 151. If no unit matches, the base stays 0 and the byte reads as seconds.
                return (byte)(startValueForMutingTime + Time);
            }
            set
            {
                const byte timeNumberFlag = 1;
                byte timeNumber = timeNumberFlag;

                // Decoding picks the unit by range: below 64 is seconds, 64 to 127 minutes, 128 to
                // 159 hours, 160 and above days. Example: 165 gives day with Time 5.
                if (value < MutingTimeStartedIndexForMinute)
                {
                    // The unit must be set before Time, because selecting a unit resets Time to
                    // the minimum and would overwrite the decoded value.
                    SelectedTimeUnit = MutingLTypeTimeUnits.Seconds;
                    timeNumber = value;
                }
                else if (value < MutingTimeStartedIndexForHour)
                {
                    SelectedTimeUnit = MutingLTypeTimeUnits.Minutes;
                    timeNumber = (byte)(value - MutingTimeStartedIndexForMinute);
                }
                else if (value < MutingTimeStartedIndexForDay)
                {
                    SelectedTimeUnit = MutingLTypeTimeUnits.Hours;
                    timeNumber = (byte)(value - MutingTimeStartedIndexForHour);
                }
                else
                {
                    SelectedTimeUnit = MutingLTypeTimeUnits.Days;
                    timeNumber = (byte)(value - MutingTimeStartedIndexForDay);
                }

                // The decoded value is stored unchecked against TimeMax or TimeMin, so a byte of
                // 64 gives minute with Time 0.
                Time = timeNumber;
            }
        }

        #endregion

        /// <summary>
        /// Construct method.
        /// </summary>
        /// <param name="parent">Parent view model.</param>
        public MutingLTypeConfigVM(VMBase parent)
            : base(parent)
        {
            S1S2SynchTime = LTypeSynchTimeMin;
            S2LCSynchTime = LTypeSynchTimeMin;
            // The unit is selected before Time is set, because selecting it resets Time and sets
            // TimeMax to 59.
            SelectedTimeUnit = MutingLTypeTimeUnits.Seconds;
            Time = TimeValueMin;
        }


    }

}
