/*
 * A WPF test page that shows and edits the time data of the default module on one port of a DPI
 * node. Becoming visible fills the port list. Picking a port binds m_moduleData, shows or hides
 * the data panel by its IsSupported flag, builds a MultiUpdater over the time zone and timer
 * items, and reloads. ReloadData fans out to the Load methods, which copy module values into
 * controls; StartUpdates and PauseUpdates attach and detach Updater_Update, with m_updatesRunning
 * tracking the state. Each Commit handler reads text boxes or selections, writes one item through
 * WriteAsync, then reloads.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager
{
    public partial class DpiTimeTest
    {
        private LORLEVEX.Model.DPI.Node.IDpiNode m_dpiNode;
        /// <summary>
        /// Null until a port is chosen; ReloadData returns early while it is null.
        /// </summary>
        private IDpiTimeClass m_moduleData;
        /// <summary>
        /// Replaced on each selection of a supported port, after the old one has been detached from
        /// Updater_Update.
        /// </summary>
        private MultiUpdater m_updater;
        /// <summary>
        /// True only while Updater_Update is attached to m_updater. Each port change sets it back
        /// to false, so updates must be started again for the new port.
        /// </summary>
        private bool m_updatesRunning;

        #region Public constructors

        /// <summary>
        /// Only loads the XAML. m_dpiNode stays null and IsVisibleChanged is not hooked, so this
        /// form alone never fills the port list.
        /// </summary>
        public DpiTimeTest()
        {
            InitializeComponent();
        }

        public DpiTimeTest(LORLEVEX.Model.DPI.Node.IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
            // The port list is filled each time the page becomes visible rather than here, so
            // ports that appear later are picked up.
            IsVisibleChanged += DpiTimeTest_IsVisibleChanged;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on each updater callback and reloads every control, not only the items that
        /// changed.
        /// </summary>
        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            ReloadData();
        }

        private void DpiTimeTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged also fires when the page is hidden; only the visible case rebinds.
            if (IsVisible)
            {
                Ports.ItemsSource = m_dpiNode.Ports.Keys;
                // Refresh makes the list re-read the keys even if the same collection is bound
                // again.
                Ports.Items.Refresh();
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The selected port key is turned into text, parsed as a short in the current culture,
            // then cast to byte to index Ports. For example, key 3 becomes "3", then 3, then
            // (byte)3.
            LORLEVEX.Model.DPI.IDpiPort port = m_dpiNode.Ports[(byte)short.Parse(Ports.SelectedItem.ToString(), System.Globalization.CultureInfo.CurrentCulture)];
            m_moduleData = port.DefaultModule.Time;

            // The previous port's updater is detached first so its callbacks stop reloading the
            // page after m_moduleData has moved to the new port.
            if (m_updater.IsNotNull())
            {
                m_updater.Update -= Updater_Update;
                m_updatesRunning = false;
            }
            
            // For an unsupported module no updater is built, so m_updater keeps the old, detached
            // one.
            if (m_moduleData.IsSupported)
            {
                NotSupported.Visibility = Visibility.Collapsed;
                DataDisplay.Visibility = Visibility.Visible;
                SetupUpdater();
            }
            else
            {
                NotSupported.Visibility = Visibility.Visible;
                DataDisplay.Visibility = Visibility.Collapsed;
            }
                
            // Runs in both branches, so controls reflect the new module either way.
            ReloadData();
        }

        private void SetupUpdater()
        {
            // The updater is only built here. Updater_Update is attached later by StartUpdates.
            m_updater = new MultiUpdater(m_dpiNode)
            {
                CallbackData = CallbackData.AllReturned
            };
            // Two module items plus three per timer are tracked; four timers give 2 + 4 × 3 = 14
            // items.
            m_updater.Items.Add(m_moduleData.ActiveTimeZoneID);
            m_updater.Items.Add(m_moduleData.CustomTimeZoneData);
            m_updater.Items.AddRange(m_moduleData.Timers.Select(x => x.ClockOptionsEnable));
            m_updater.Items.AddRange(m_moduleData.Timers.Select(x => x.ClockStatus));
            m_updater.Items.AddRange(m_moduleData.Timers.Select(x => x.TimerValue));
        }

        private void ReloadData()
        {
            // Covers the case where no port has been chosen yet.
            if (m_moduleData.IsNull())
            {
                return;
            }

            LoadActiveTimeZoneID();
            LoadCustomTimeZoneData();
            LoadDefinitionData();
            LoadIsTimeZoneSupported();
            LoadTimers();
            LoadTimeZones();
        }

        private void LoadTimeZones()
        {
            TimeZones.ItemsSource = m_moduleData.TimeZones;
        }

        /// <summary>
        /// A new list is built on each call, so the grid rows are replaced rather than updated.
        /// </summary>
        private void LoadTimers()
        {
            IList<TimerContext> timerContexts = new List<TimerContext>();

            foreach (IDpiTimerItem timer in m_moduleData.Timers)
            {
                TimerContext tc = new TimerContext();
                tc.ClockOptionsEnable = timer.ClockOptionsEnable.Data.Value;
                tc.ClockStatus = timer.ClockStatus.Data.Value;
                tc.TimerInstance = timer.TimerInstance;
                tc.TimerText = timer.TimerText;
                tc.TimerType = timer.TimerType;
                // ValueTimerType repeats TimerType so the value columns can show the type too.
                tc.ValueTimerType = timer.TimerType;

                TimerData data = timer.TimerValue.Data.Value;
                // Only the fields that belong to the timer's type are filled. The rest keep their
                // default of 0, and an Unknown timer leaves every value field at 0.
                switch (timer.TimerType)
                {
                    case LORLEVEX.Model.DPI.Time.DpiTimerType.ElapsedTime:
                        // Days holds whole days and Hours only the rest from 0 to 23. For example,
                        // 26 h 3 min gives ValueDay 1, ValueHour 2, ValueMinute 3.
                        TimeSpan elapsed = data.Elapsed.TimeSpan;
                        tc.ValueDay = elapsed.Days;
                        tc.ValueHour = elapsed.Hours;
                        tc.ValueMinute = elapsed.Minutes;
                        tc.ValueSecond = elapsed.Seconds;
                        tc.ValueMillisecond = elapsed.Milliseconds;
                        tc.ValueValidData = data.Elapsed.IsValid;
                        break;
                    case LORLEVEX.Model.DPI.Time.DpiTimerType.RealTimeClock:
                        DateTime dtc = data.RTC.DateTime;
                        tc.ValueYear = dtc.Year;
                        tc.ValueMonth = dtc.Month;
                        tc.ValueDay = dtc.Day;
                        tc.ValueHour = dtc.Hour;
                        tc.ValueMinute = dtc.Minute;
                        tc.ValueSecond = dtc.Second;
                        tc.ValueMillisecond = dtc.Millisecond;
                        tc.ValueValidData = data.RTC.IsValid;
                        break;
                    case LORLEVEX.Model.DPI.Time.DpiTimerType.SystemTime:
                        DateTime dts = data.System.DateTime;
                        tc.ValueYear = dts.Year;
                        tc.ValueMonth = dts.Month;
                        tc.ValueDay = dts.Day;
                        tc.ValueHour = dts.Hour;
                        tc.ValueMinute = dts.Minute;
                        tc.ValueSecond = dts.Second;
                        tc.ValueMillisecond = dts.Millisecond;
                        // Only the system time case fills ValueNanosecond, cast to int.
                        tc.ValueNanosecond = (int)data.System.Nanoseconds;
                        tc.ValueValidData = data.System.IsValid;
                        break;
                    case LORLEVEX.Model.DPI.Time.DpiTimerType.Unknown:
                        break;    
                }
                
                timerContexts.Add(tc);
            }

            Timers.ItemsSource = timerContexts;

            #region ClockOptionEnables

            // One checkbox row per enum name, all cleared on every reload, so ticks not yet
            // committed are lost when ReloadData runs, including reloads from updater callbacks.
            IList<ClockOptionEnableContext> clockOptionEnableContexts = new List<ClockOptionEnableContext>();
            foreach (string item in Enum.GetNames(typeof(LORLEVEX.Model.DPI.Time.DpiClockOptionsEnableOptions)))
            {
                clockOptionEnableContexts.Add(new ClockOptionEnableContext() { Name = item, IsSet = false });
            }

            // Lists the timer instance numbers. The commit handlers map instance n to Timers[n -
            // 1].
            InstanceToWrite.ItemsSource = m_moduleData.Timers.Select(x => x.TimerInstance);
            ClockOptionEnables.ItemsSource = clockOptionEnableContexts;
            #endregion 

            // Offers every DpiTimerType value, Unknown included.
            DpiTimerTypes.ItemsSource = Enum.GetValues(typeof(LORLEVEX.Model.DPI.Time.DpiTimerType));
        }

        private void LoadIsTimeZoneSupported()
        {
            IsTimeZoneSupported.Text = m_moduleData.IsTimeZonesSupported.ToString();
        }

        private void LoadDefinitionData()
        {
            FirstDeviceSpecificTimer.Text = Math2.ToDecString(m_moduleData.DefinitionData.FirstDeviceSpecificTimer);
            // These selections are rebuilt on each reload from the module's definition data.
            DefinitionDataTimers.ItemsSource = m_moduleData.DefinitionData.Timers.Select(x => new DefinitionDataTimerContext() { ClockOptions = x.ClockOptions, TimerType = x.Type });
            DefinitionDataTimeZones.ItemsSource = m_moduleData.DefinitionData.TimeZones.Select(x => new DefinitionDataTimeZoneContext() { ID = x.ID });
        }

        private void LoadCustomTimeZoneData()
        {
            // The first two blocks fill the read-only fields. The two blocks after them fill the
            // editable ...Value boxes with the same values, so a reload overwrites any uncommitted
            // edits.
            CustomDaylightBias.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightBias);
            CustomDaylightDayOfWeek.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightDayOfWeek);
            CustomDaylightHour.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightHour);
            CustomDaylightMinute.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightMinute);
            CustomDaylightMonth.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightMonth);
            CustomDaylightSecond.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightSecond);
            CustomDaylightWeek.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightWeek);

            // Standard fields mirror the daylight fields above, one text box per field.
            CustomStandardBias.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardBias);
            CustomStandardDayOfWeek.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardDayOfWeek);
            CustomStandardHour.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardHour);
            CustomStandardMinute.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardMinute);
            CustomStandardMonth.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardMonth);
            CustomStandardSecond.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardSecond);
            CustomStandardWeek.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardWeek);

            // These ...Value boxes are what CommitCustomTimeZone parses back.
            CustomDaylightBiasValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightBias);
            CustomDaylightDayOfWeekValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightDayOfWeek);
            CustomDaylightHourValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightHour);
            CustomDaylightMinuteValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightMinute);
            CustomDaylightMonthValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightMonth);
            CustomDaylightSecondValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightSecond);
            CustomDaylightWeekValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.DaylightWeek);

            CustomStandardBiasValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardBias);
            CustomStandardDayOfWeekValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardDayOfWeek);
            CustomStandardHourValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardHour);
            CustomStandardMinuteValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardMinute);
            CustomStandardMonthValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardMonth);
            CustomStandardSecondValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardSecond);
            CustomStandardWeekValue.Text = Math2.ToDecString(m_moduleData.CustomTimeZoneData.Data.Value.StandardWeek);
        }

        private void LoadActiveTimeZoneID()
        {
            // Data.Value is read, not re-queried, so the text shows whatever the item currently
            // holds.
            ActiveTimeZoneID.Text = Math2.ToDecString(m_moduleData.ActiveTimeZoneID.Data.Value);
            // The edit box starts from the current value.
            ActiveTimeZoneIDValue.Text = ActiveTimeZoneID.Text;
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            // Sends the ClearAllTimers command and then reloads so the cleared timers show.
            await m_moduleData.TimeCommandWrite.WriteAsync(DpiTimeService.ClearAllTimers);
            ReloadData();
        }

        /// <summary>
        /// Handler form of ReloadData for a button, which ignores the sender and event arguments.
        /// </summary>
        private void ReloadData(object sender, RoutedEventArgs e)
        {
            ReloadData();
        }

        private void PauseUpdates(object sender, RoutedEventArgs e)
        {
            // The flag, not the updater's state, decides whether pausing is needed.
            if (m_updatesRunning == false)
            {
                MessageBox.Show("Updates are already paused");
                return;
            }

            if (m_updater.IsNotNull())
            {
                m_updater.Update -= Updater_Update;
                m_updatesRunning = false;
            }
        }

        /// <summary>
        /// With no updater built yet, for example before a supported port is chosen, neither branch
        /// acts and no message is shown.
        /// </summary>
        private void StartUpdates(object sender, RoutedEventArgs e)
        {
            if (m_updatesRunning)
            {
                MessageBox.Show("Updates are already running");
                return;
            }

            if (m_updater.IsNotNull())
            {
                // Attaching here is what starts page reloads from the updater.
                m_updater.Update += Updater_Update;
                m_updatesRunning = true;
            }
        }

        private async void CommitActiveTimeZoneID(object sender, RoutedEventArgs e)
        {
            // The raw text of the edit box is passed as is; no parsing happens in this method.
            await m_moduleData.ActiveTimeZoneID.WriteAsync(ActiveTimeZoneIDValue.Text);
            ReloadData();
        }

        private async void CommitCustomTimeZone(object sender, RoutedEventArgs e)
        {
            // Each box is parsed into the width the zone data takes: short for the two biases,
            // byte for the rest. The arguments below follow the constructor's order: standard
            // fields first, then daylight.
            short standardBias = Math2.ParseIntegerShort(CustomStandardBiasValue.Text);
            byte standardMonth = Math2.ParseIntegerByte(CustomStandardMonthValue.Text);
            byte standardDayOfWeek = Math2.ParseIntegerByte(CustomStandardDayOfWeekValue.Text);
            byte standardWeek = Math2.ParseIntegerByte(CustomStandardWeekValue.Text);
            byte standardHour = Math2.ParseIntegerByte(CustomStandardHourValue.Text);
            byte standardMinute = Math2.ParseIntegerByte(CustomStandardMinuteValue.Text);
            byte standardSecond = Math2.ParseIntegerByte(CustomStandardSecondValue.Text);
            short daylightBias = Math2.ParseIntegerShort(CustomDaylightBiasValue.Text);
            byte daylightMonth = Math2.ParseIntegerByte(CustomDaylightMonthValue.Text);
            byte daylightDayOfWeek = Math2.ParseIntegerByte(CustomDaylightDayOfWeekValue.Text);
            byte daylightWeek = Math2.ParseIntegerByte(CustomDaylightWeekValue.Text);
            byte daylightHour = Math2.ParseIntegerByte(CustomDaylightHourValue.Text);
            byte daylightMinute = Math2.ParseIntegerByte(CustomDaylightMinuteValue.Text);
            byte daylightSecond = Math2.ParseIntegerByte(CustomDaylightSecondValue.Text);

            DpiTimeZoneData tz = new DpiTimeZoneData(standardBias, standardMonth, standardDayOfWeek, standardWeek, standardHour, standardMinute, standardSecond, daylightBias, daylightMonth, daylightDayOfWeek, daylightWeek, daylightHour, daylightMinute, daylightSecond);
            // The whole zone is written in one call, so every field takes the value currently in
            // its box.
            await m_moduleData.CustomTimeZoneData.WriteAsync(tz);
            ReloadData();
        }

        private async void CommitClockOptions(object sender, RoutedEventArgs e)
        {
            // Starts from no flags, so with no box ticked an empty set is written.
            DpiClockOptionsEnableOptions options = 0;
            foreach (object item in ClockOptionEnables.Items)
            {
                ClockOptionEnableContext ceo = item as ClockOptionEnableContext;
                if (ceo.IsNotNull() && ceo.IsSet)
                {
                    // Each ticked row's name is parsed back to its flag and ORed in, so Name must
                    // stay an exact enum name.
                    options |= (DpiClockOptionsEnableOptions)Enum.Parse(typeof(DpiClockOptionsEnableOptions), ceo.Name);
                }
            }

            // The flags are built before this check, but nothing is written without a chosen
            // instance.
            if (InstanceToWrite.SelectedValue == null)
            {
                return;
            }

            // SelectedValue is unboxed as ushort; instance 1 writes Timers[0].
            await m_moduleData.Timers[(ushort)InstanceToWrite.SelectedValue - 1].ClockOptionsEnable.WriteAsync(options);
            ReloadData();
        }

        private async void CommitTimerValue(object sender, RoutedEventArgs e)
        {
            // The value is written to the instance chosen in InstanceToWrite, not to the row
            // selected in the grid. Nothing is written until an instance and a type are selected.
            if (InstanceToWrite.SelectedValue == null || DpiTimerTypes.SelectedItem == null)
            {
                return;
            }

            // The chosen type, not the instance's current type, decides which TimerData form is
            // built.
            LORLEVEX.Model.DPI.Time.DpiTimerType type = (LORLEVEX.Model.DPI.Time.DpiTimerType)DpiTimerTypes.SelectedItem;
            TimerData td;
            try
            {
                // All eight boxes are parsed whatever the type, so every box must hold a number
                // even if its field is not used.
                int nanosec = Math2.ParseIntegerInt(TimerNanosecondValue.Text);
                int millisec = Math2.ParseIntegerInt(TimerMillisecondValue.Text);
                int sec = Math2.ParseIntegerInt(TimerSecondValue.Text);
                int min = Math2.ParseIntegerInt(TimerMinuteValue.Text);
                int hour = Math2.ParseIntegerInt(TimerHourValue.Text);
                int day = Math2.ParseIntegerInt(TimerDayValue.Text);
                int month = Math2.ParseIntegerInt(TimerMonthValue.Text);
                int year = Math2.ParseIntegerInt(TimerYearValue.Text);

                if (type == DpiTimerType.SystemTime)
                {
                    // The value is tagged as UTC.
                    DateTime st = new DateTime(year, month, day, hour, min, sec, millisec, DateTimeKind.Utc);
                    td = new TimerData(new TimerSystem(st));
                }
                else if (type == DpiTimerType.RealTimeClock)
                {
                    // Like the system time branch, the RTC value is tagged as UTC.
                    DateTime rt = new DateTime(year, month, day, hour, min, sec, millisec, DateTimeKind.Utc);
                    td = new TimerData(new TimerRtc(rt));
                }
                else
                {
                    // Covers ElapsedTime and Unknown alike. TimeSpan sums components past their
                    // usual range; for example, hour 25 with day 0 gives 1 day 1 hour.
                    TimeSpan ts = new TimeSpan(day, hour, min, sec, millisec);
                    td = new TimerData(new TimerElapsed(ts));
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentOutOfRangeException)
            {
                // An empty or non-numeric box, or an impossible date such as month 0 or
                // 31 February, writes nothing.
                MessageBox.Show("The timer value entered is not valid");
                return;
            }

            // The same n - 1 mapping as CommitClockOptions; instance 2 writes Timers[1].
            await m_moduleData.Timers[(ushort)InstanceToWrite.SelectedValue - 1].TimerValue.WriteAsync(td);
            ReloadData();
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// One checkbox row. Name is an enum name that CommitClockOptions parses back, and IsSet is
        /// the tick state read at commit time.
        /// </summary>
        private class ClockOptionEnableContext
        {
            public string Name { get; set; }

            public bool IsSet { get; set; }
        }

        /// <summary>
        /// One grid row per timer. Value fields not used by the timer's type stay at 0.
        /// </summary>
        private class TimerContext
        {
            public LORLEVEX.Model.DPI.Time.DpiClockOptionsEnableOptions ClockOptionsEnable { get; set; }

            public LORLEVEX.Model.DPI.Time.DpiClockStatusOptions ClockStatus { get; set; }

            public ushort TimerInstance { get; set; }

            public string TimerText { get; set; }

            public LORLEVEX.Model.DPI.Time.DpiTimerType TimerType { get; set; }

            public int ValueDay { get; set; }

            public int ValueHour { get; set; }

            public int ValueMillisecond { get; set; }

            public int ValueMinute { get; set; }

            public int ValueMonth { get; set; }

            public int ValueNanosecond { get; set; }

            public int ValueSecond { get; set; }

            public LORLEVEX.Model.DPI.Time.DpiTimerType ValueTimerType { get; set; }

            public bool ValueValidData { get; set; }

            public int ValueYear { get; set; }
        }

        /// <summary>
        /// One row of definition data per timer, giving its clock options and type.
        /// </summary>
        private class DefinitionDataTimerContext
        {
            public LORLEVEX.Model.DPI.Time.DpiClockOptions ClockOptions { get; set; }

            public LORLEVEX.Model.DPI.Time.DpiTimerType TimerType { get; set; }
        }

        /// <summary>
        /// One row of definition data per time zone, holding only its ID.
        /// </summary>
        private class DefinitionDataTimeZoneContext
        {
            public ushort ID { get; set; }
        }

        #endregion
    }
}
