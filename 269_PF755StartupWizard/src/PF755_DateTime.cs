/*
 * Shows a drive's clock on a wizard page and lets the user change its time zone and time. While
 * the device is online, a background thread polls the device through SendGeneric calls. Each pass
 * reads the time, the clock status and the active zone index, and the first complete pass also
 * reads the whole time zone list. Each result passes through an Update method that can marshal
 * onto the wizard's UI thread and stores it in a field. A 100 ms forms timer renders those fields,
 * adding the stored drive-minus-PC offset to the PC's UTC clock so the display keeps ticking
 * between polls. Button handlers write new values to the device and interrupt the polling sleep so
 * the next pass runs at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using RADrvWizardControls;
using PF755_StartupWizard.PF755_DateTimeResources;

namespace PF755_StartupWizard
{
	/// <summary>
	/// Most display fields are written by the Update methods and read by the display timer. The
	/// polling thread also touches some fields directly: it publishes m_pTimeZoneArray and
	/// m_UpdateRanOnce and reads m_ActiveTimeZoneIndex.
	/// </summary>
	public class PF755_DateTime : WizardPage
    {
        /// <summary>
        /// One entry of the device's time zone list as read by ReadTimeObjectTimeZoneListItem; its
        /// position in m_pTimeZoneArray is the index the device reports as active.
        /// </summary>
        public struct TimeZoneListItem
        {
            /// <summary>
            /// Value sent to the device by SetActiveTimeZoneID; -1 marks the custom zone, whose
            /// rules come from the custom zone data instead of the active zone data.
            /// </summary>
            public short TimeZoneID;
            /// <summary>
            /// Trimmed text decoded by ConvertStringNToString; empty when the entry could not be
            /// read.
            /// </summary>
            public string TimeZoneName;
        }

        // Algorithm Variables
        protected System.TimeSpan m_DriveTimeOffset;
        /// <summary>
        /// Clock status bits from GetClockStatus, shown by the display timer as Yes/No and
        /// OK/BatteryFailed.
        /// </summary>
        protected bool m_IsSyncronized;
        protected bool m_BatteryLow;
        /// <summary>
        /// Position in m_pTimeZoneArray of the active zone as last stored; starts at 0, and each
        /// polling pass compares it with the device's value to decide whether to reload zone rules.
        /// </summary>
        protected short m_ActiveTimeZoneIndex;
        /// <summary>
        /// Name shown in textBox2 on every display tick.
        /// </summary>
        protected string m_ActiveTimeZoneText = "";
        /// <summary>
        /// Rules used both to turn the drive's UTC time into local time for display and to turn a
        /// user-entered local time back into UTC; holds the custom zone when the active entry's ID
        /// is -1.
        /// </summary>
        protected RA_TIME_ZONE_DATA m_ActiveTimeZoneData;
        /// <summary>
        /// Last custom zone read from the device; handed to the time zone dialog for editing.
        /// </summary>
        protected RA_TIME_ZONE_DATA m_tzCustomTimeZone;

        /// <summary>
        /// Created anew on each OnPageShow while online and discarded by OnPageUnshow; ticks every
        /// 100 ms.
        /// </summary>
        protected System.Windows.Forms.Timer UpdateDisplayTimer;
        protected System.Threading.Thread DriveUpdateThread;
        /// <summary>
        /// Cooperative stop flag: CloseThread clears it, DriveUpdateFunc checks it between device
        /// calls, and the thread clears it itself when it exits.
        /// </summary>
        protected bool m_DriveUpdateIsRunning;
        /// <summary>
        /// Set only after the whole time zone list was read; once set, the list is not read again
        /// by later passes or threads.
        /// </summary>
        protected bool m_UpdateRanOnce = false;
        /// <summary>
        /// Tested by the polling loop, which sleeps and repeats only while it is true, and by the
        /// Update methods, which marshal and redraw only while it is true.
        /// </summary>
        protected bool m_PageIsShown;
        protected System.Threading.Thread WaitForTimeZonesThread;
        private TreeWizardForm myparent = null;
        /// <summary>
        /// Replaced as a whole by the polling thread after the last entry was read, so the list it
        /// holds is never partly filled.
        /// </summary>
        protected List<TimeZoneListItem> m_pTimeZoneArray = new List<TimeZoneListItem>();

        /// <summary>
        /// Sampled in OnPageShow; OnPageUnshow uses it to decide whether a timer and thread need
        /// stopping.
        /// </summary>
        protected bool m_IsOnline;
        /// <summary>
        /// One-shot retry for the Set Time Zone button while the list does not yet cover the active
        /// index; being static, it is shared by every instance of this page.
        /// </summary>
        private static System.Timers.Timer delayButtonClick;
             #region UI Variables

        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label TitleLabel;
        /// <summary>
        /// Read-only box showing the drive's local time.
        /// </summary>
        private System.Windows.Forms.TextBox CurrentTimeTB;
        /// <summary>
        /// Read-only box showing the active time zone name.
        /// </summary>
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.GroupBox CurDevTimeGpBox;
        private System.Windows.Forms.GroupBox ClockStatusGrpBox;
        private System.Windows.Forms.Label BatCondLabel;
        private System.Windows.Forms.Label SyncLabel;
        private System.Windows.Forms.Button b1SetTimeZoneButton;
        private System.Windows.Forms.Button b2MatchPCTime;
        private System.Windows.Forms.Button b3SetDeviceTime;
        /// <summary>
        /// Visible only when OnPageShow finds the device offline.
        /// </summary>
        private System.Windows.Forms.Label OfflineLabel;
		private System.Windows.Forms.TextBox BatCondValueTB;
		private System.Windows.Forms.TextBox SyncValueTB;


		#endregion

        /// <summary>
        /// Disposes the designer components before the base page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Code

        /// <summary>
        /// Parameterless constructor; it neither sets myparent nor subscribes to the load-finished
        /// event, so polling starts only from OnPageShow.
        /// </summary>
        public PF755_DateTime()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the wizard and subscribes OnLoadFinishedHandler to its load-finished event, so one
        /// polling pass can fill the fields before the page is first shown.
        /// </summary>
        public PF755_DateTime(RADrvWizardControls.TreeWizardForm mywizard)
		{
            if (!DesignMode)
            {
                myparent = mywizard;
            }
			InitializeComponent();
            myparent.OnLoadFinishedHandler += new System.EventHandler(OnLoadFinishedHandler);
		}
        /// <summary>
        /// Sets m_PageIsShown first, because the polling loop and Update methods test it. Online:
        /// starts the display timer, enables the three buttons and shows the status fields.
        /// Offline: disables the buttons and shows only OfflineLabel.
        /// </summary>
        public override void OnPageShow()
        {
            m_PageIsShown = true;
            ((RADrvAPIForm)Wizard).DeviceAccessObj.IsDeviceOnline(out this.m_IsOnline);
            if (m_IsOnline)
            {
                // A new timer each time, since OnPageUnshow drops the previous one.
                UpdateDisplayTimer = new System.Windows.Forms.Timer();
                UpdateDisplayTimer.Interval = 100;
                UpdateDisplayTimer.Tick += new System.EventHandler(UpdateDisplayTimer_Tick);
                UpdateDisplayTimer.Start();
                this.b1SetTimeZoneButton.Enabled = true;
                this.b2MatchPCTime.Enabled = true;
                this.b3SetDeviceTime.Enabled = true;
                this.OfflineLabel.Visible = false;
                this.SyncLabel.Visible = true;
                this.SyncValueTB.Visible = true;
                this.BatCondLabel.Visible = true;
                this.BatCondValueTB.Visible = true;
                
                // Starts a thread only when none is running; a finished thread object left from
                // OnLoadFinishedHandler is first cleared by CloseThread, whose join returns at
                // once for it.
                if (!m_DriveUpdateIsRunning)
                {
                    if (DriveUpdateThread != null)
                        CloseThread();
                    DriveUpdateThread = new Thread(new System.Threading.ThreadStart(DriveUpdateFunc));
                    // The thread takes the page's UI culture so anything it looks up by culture
                    // matches the page.
                    DriveUpdateThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    DriveUpdateThread.TrySetApartmentState(ApartmentState.STA);
                    // Set before Start so the loop's first check does not exit immediately.
                    m_DriveUpdateIsRunning = true;
                    DriveUpdateThread.Start();
                }
            }
            else
            {
                this.b1SetTimeZoneButton.Enabled = false;
                this.b2MatchPCTime.Enabled = false;
                this.b3SetDeviceTime.Enabled = false;
                this.OfflineLabel.Visible = true;
                this.SyncLabel.Visible = false;
                this.SyncValueTB.Visible = false;
                this.BatCondLabel.Visible = false;
                this.BatCondValueTB.Visible = false;
            }
        }
        /// <summary>
        /// Clearing m_PageIsShown first makes the polling loop end after its current pass and stops
        /// the Update methods from redrawing; then the timer is stopped and the thread closed.
        /// </summary>
        public override void OnPageUnshow()
        {
            m_PageIsShown = false;
            if (m_IsOnline)
            {
                if (UpdateDisplayTimer != null)
                {
                    UpdateDisplayTimer.Tick -= new System.EventHandler(UpdateDisplayTimer_Tick);
                    UpdateDisplayTimer.Stop();
                    UpdateDisplayTimer = null;
                }

                CloseThread();
            }
        }
        /// <summary>
        /// Clears the stop flag, then waits up to 250 ms for the thread to finish. If it has not,
        /// it interrupts a pending sleep and aborts the thread, ignoring any exception from either.
        /// DriveUpdateThread is always null afterwards, so the next OnPageShow creates a fresh
        /// thread.
        /// </summary>
        public void CloseThread()
        {
            m_DriveUpdateIsRunning = false;

            if (DriveUpdateThread == null)
                return;
            if (!DriveUpdateThread.Join(250 /*ms.*/))
            {
                try
                {
                    DriveUpdateThread.Interrupt();
                    DriveUpdateThread.Abort();
                }
                catch (Exception)
                {
                }
            }
            DriveUpdateThread = null;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        /// <summary>
        /// Starts polling once the wizard has loaded, if the device is online and no thread exists.
        /// m_PageIsShown is normally still false here, so the Update methods store values straight
        /// from the worker thread, and the loop runs one pass and exits because its while condition
        /// needs the page shown.
        /// </summary>
        private void OnLoadFinishedHandler(object sender, EventArgs e)
        {
            bool retb;
            base.DeviceAccessObj.IsDeviceOnline(out retb);
            if (retb)
            {
                 if (DriveUpdateThread == null)
                 {
                    DriveUpdateThread = new Thread(new System.Threading.ThreadStart(DriveUpdateFunc));
                    DriveUpdateThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    DriveUpdateThread.TrySetApartmentState(ApartmentState.STA);
                    m_DriveUpdateIsRunning = true;
                    DriveUpdateThread.Start();
                 }
            }                   
        }
        /// <summary>
        /// Delegate types through which each Update method re-invokes itself on the wizard's UI
        /// thread.
        /// </summary>
        delegate void del_UpdateTimeOffset(System.TimeSpan driveTimeOffset);
        delegate void del_UpdateClockStatus(bool isSyncronized, bool batteryLow);
        delegate void del_UpdateTimeZone(RA_TIME_ZONE_DATA tzCustomTimeZone);
        delegate void del_UpdateTimeZoneText(string activeTimeZoneText);
        delegate void del_UpdateActiveTimeZoneIndex(short activeTimeZoneIndex);

        /// <summary>
        /// Renders the stored state; it is also called directly by the Update methods for an
        /// immediate redraw. The drive's time is estimated as PC UTC plus the last measured offset,
        /// then converted with the active zone rules. Example: with an offset of +2.5 s, a PC time
        /// of 12:00:00.000 UTC becomes 12:00:02.500 UTC before conversion.
        /// </summary>
        void UpdateDisplayTimer_Tick(object sender, System.EventArgs e)
        {
            System.DateTime UtcTime = System.DateTime.UtcNow + m_DriveTimeOffset;
            // The millisecond part is passed again as nanoseconds, 1 ms being 1,000,000 ns.
            System.DateTime TziTime = RASystemTimeConverter.UtcToTziTime(UtcTime, (uint)UtcTime.Millisecond * 1000000, m_ActiveTimeZoneData);
            // Invariant format so the layout is the same in every culture.
            CurrentTimeTB.Text = TziTime.ToString("yyyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
            
            if (m_BatteryLow)
                BatCondValueTB.Text = PF755_DateTime_Page2.BatteryFailed;
            else
                BatCondValueTB.Text = PF755_DateTime_Page2.OK;

            if (m_IsSyncronized)
                SyncValueTB.Text = PF755_DateTime_Page2.Yes;
            else
                SyncValueTB.Text = PF755_DateTime_Page2.No;

            this.textBox2.Text = m_ActiveTimeZoneText;
        }
        /// <summary>
        /// Polling loop run on DriveUpdateThread. The stop flag is checked between device calls so
        /// CloseThread can end it quickly. Failed reads leave the fields unchanged. The loop
        /// repeats every 5 s while the page is shown and the flag is set, and a button's Interrupt
        /// cuts the sleep short. Any exception ends the loop silently, and the flag is cleared on
        /// exit so OnPageShow knows to start a new thread.
        /// </summary>
        public void DriveUpdateFunc()
        {
            System.DateTime DriveTime;
            System.TimeSpan DriveTimeOffset;
            bool IsSyncronized;
            bool batteryLow;
            RA_TIME_ZONE_DATA activeTimeZoneData;
            RA_TIME_ZONE_DATA tzCustomTimeZone;
            TimeZoneListItem timeZoneItem;
            int rc;
            int numTimeZones;
            short activeTzIndex = 0;

            try
            {
                do
                {
                    // Exit if requested:
                    if (!m_DriveUpdateIsRunning)
                        break;
                    rc = GetDriveDateTime(out DriveTime);
                    if (rc == 0)
                    {
                        // Offset is the drive's time minus the PC's UTC time; example: drive
                        // 10:00:05 and PC 10:00:02 give +3 s, which the display timer adds back to
                        // the PC clock.
                        DriveTimeOffset = DriveTime.Subtract(System.DateTime.UtcNow);
                        UpdateTimeOffset(DriveTimeOffset);
                    }
                    
                    // Exit if requested:
                    if (!m_DriveUpdateIsRunning)
                        break;
                    rc = GetClockStatus(out IsSyncronized, out batteryLow);
                    if (rc == 0)
                        UpdateClockStatus(IsSyncronized, batteryLow);
                    
                    // Exit if requested:
                    if (!m_DriveUpdateIsRunning)
                        break;
                    // The return code is not checked; a failed read leaves activeTzIndex at 0.
                    GetActiveTimeZoneIndex(out activeTzIndex);

                    // Exit if requested:
                    if (!m_DriveUpdateIsRunning)
                        break;
                    // get time zone info on the first loop
                    if (!this.m_UpdateRanOnce)
                    {                       
                        // First full pass: load both the active zone rules and the custom zone,
                        // then choose between them by the active entry's ID.
                        GetActiveTimeZoneData(out activeTimeZoneData);
                        ReadTimeObjectCustomTimeZoneData(out tzCustomTimeZone);
                        UpdateCustomTimeZone(tzCustomTimeZone);

                        // Reads only the active entry, so its name can be shown before the full
                        // list is loaded.
                        ReadTimeObjectTimeZoneListItem(activeTzIndex, out timeZoneItem);
                        UpdateActiveTimeZoneText(timeZoneItem.TimeZoneName);

                        // ID -1 selects the custom zone rules instead of the active zone data.
                        if (timeZoneItem.TimeZoneID == -1)  // custom time zone
                            UpdateActiveTimeZone(tzCustomTimeZone);
                        else
                            UpdateActiveTimeZone(activeTimeZoneData);

                        numTimeZones = 0;
                        // If the count read fails, numTimeZones stays 0, the loop is skipped and
                        // an empty list is stored.
                        GetNumberOfTimeZones(out numTimeZones);
                        List<TimeZoneListItem> tzArray = new List<TimeZoneListItem>(numTimeZones);

						// Entries are read by index; a failed read still adds an entry with ID 0
						// and an empty name, so list positions stay aligned with device indexes.
						for (short i = 0; i < numTimeZones; i++)
                        {
                            ReadTimeObjectTimeZoneListItem(i, out timeZoneItem);
                            tzArray.Add(timeZoneItem);

                            // Count - 1 is the index just added; example: an active index of 3
                            // matches after the fourth entry, which publishes its name and the
                            // index.
                            if (activeTzIndex == (tzArray.Count - 1))
                            {
                                UpdateActiveTimeZoneText(timeZoneItem.TimeZoneName);
                                UpdateActiveTimeZoneIndex(activeTzIndex);
                            }

                            // Exit if requested
                            if (!m_DriveUpdateIsRunning)
                                break;
                        }

                        // Exit if requested:
                        if (!m_DriveUpdateIsRunning)
                            break;

                        // Published only when complete. A stop request mid-read breaks out above,
                        // leaving the old list and m_UpdateRanOnce false, so the next thread reads
                        // the list again.
                        m_pTimeZoneArray = tzArray;
                        m_UpdateRanOnce = true;
                    }


                    // Exit if requested:
                    if (!m_DriveUpdateIsRunning)
                        break;
                    // update active time zone index
                    if (this.m_ActiveTimeZoneIndex != activeTzIndex)
                    {
                        // Runs when the device's active index differs from the stored one, for
                        // example after the user picks a new zone. Rules are reloaded as in the
                        // first pass, but the name comes from the stored list.
                        GetActiveTimeZoneData(out activeTimeZoneData);
                        ReadTimeObjectCustomTimeZoneData(out tzCustomTimeZone);
                        UpdateCustomTimeZone(tzCustomTimeZone);
                        ReadTimeObjectTimeZoneListItem(activeTzIndex, out timeZoneItem);

                        if (timeZoneItem.TimeZoneID == -1)  // custom time zone
                            UpdateActiveTimeZone(tzCustomTimeZone);
                        else
                            UpdateActiveTimeZone(activeTimeZoneData);

                        // Guards the lookup when the index lies past the list, such as when the
                        // list is empty.
                        if (this.m_pTimeZoneArray.Count > activeTzIndex)
                        {
                            UpdateActiveTimeZoneText(m_pTimeZoneArray[activeTzIndex].TimeZoneName);
                        }
                        // Storing the index makes later passes skip this block until the device
                        // reports another zone.
                        UpdateActiveTimeZoneIndex(activeTzIndex);
                    }

                    // Sleeps only while the page is shown. An Interrupt from a button handler
                    // raises ThreadInterruptedException here, ending the wait so the next pass
                    // starts at once.
                    try
                    {
                        // If this page is visible, update time very 5 seconds or interruped
                        if (m_PageIsShown)
                            Thread.Sleep(5000);
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
                while (m_DriveUpdateIsRunning && m_PageIsShown);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
            }
            // Cleared on every way out of the loop, so OnPageShow sees that no thread is running.
            this.m_DriveUpdateIsRunning = false;
        }
        /// <summary>
        /// Pattern shared by the Update methods: off the UI thread while the page is shown, it
        /// re-invokes itself through Invoke, which waits until the UI thread has run it, and
        /// swallows any failure. Otherwise it stores the value directly and redraws if the page is
        /// shown. While the page is hidden, the worker thread writes the field itself.
        /// </summary>
        protected void UpdateTimeOffset(System.TimeSpan driveTimeOffset)
        {
            if (this.Wizard.InvokeRequired && this.m_PageIsShown)
            {
                try
                {
                    this.Wizard.Invoke(new PF755_DateTime.del_UpdateTimeOffset(UpdateTimeOffset), driveTimeOffset);
                }
                catch (Exception) { }
            }
            else
            {
                m_DriveTimeOffset = driveTimeOffset;
                if (m_PageIsShown)            
                    UpdateDisplayTimer_Tick(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// Stores the two clock status flags the same way as UpdateTimeOffset.
        /// </summary>
        protected void UpdateClockStatus(bool isSyncronized, bool batteryLow)
        {
            if (this.Wizard.InvokeRequired && this.m_PageIsShown)
            {
                try
                {
                    this.Wizard.Invoke(new PF755_DateTime.del_UpdateClockStatus(UpdateClockStatus), isSyncronized, batteryLow);
                }
                catch (Exception) { }
            }
            else
            {
                m_IsSyncronized = isSyncronized;
                m_BatteryLow = batteryLow;
                if (m_PageIsShown)
                    UpdateDisplayTimer_Tick(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// Stores the custom zone rules the same way as UpdateTimeOffset.
        /// </summary>
        protected void UpdateCustomTimeZone(RA_TIME_ZONE_DATA tzCustomTimeZone)
        {
            if (this.Wizard.InvokeRequired && this.m_PageIsShown)
            {
                try
                {
                    this.Wizard.Invoke(new PF755_DateTime.del_UpdateTimeZone(UpdateCustomTimeZone), tzCustomTimeZone);
                }
                catch (Exception) { }
            }
            else
            {
                m_tzCustomTimeZone = tzCustomTimeZone;
                if (m_PageIsShown)
                   UpdateDisplayTimer_Tick(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// Stores the rules used for display and time conversion the same way as UpdateTimeOffset.
        /// </summary>
        protected void UpdateActiveTimeZone(RA_TIME_ZONE_DATA tzActiveTimeZone)
        {
            if (this.Wizard.InvokeRequired && this.m_PageIsShown)
            {
                try
                {
                    this.Wizard.Invoke(new PF755_DateTime.del_UpdateTimeZone(UpdateActiveTimeZone), tzActiveTimeZone);
                }
                catch (Exception) { }
            }
            else
            {
                m_ActiveTimeZoneData = tzActiveTimeZone;
                if (m_PageIsShown)
                    UpdateDisplayTimer_Tick(this, new System.EventArgs());
            }
        } 
        /// <summary>
        /// Stores the zone name shown in textBox2 the same way as UpdateTimeOffset.
        /// </summary>
        protected void UpdateActiveTimeZoneText(string activeTimeZoneText)
        {
            if (this.Wizard.InvokeRequired && this.m_PageIsShown)
            {
                try
                {
                    this.Wizard.Invoke(new PF755_DateTime.del_UpdateTimeZoneText(UpdateActiveTimeZoneText), activeTimeZoneText);
                }
                catch (Exception) { }
            }
            else
            {
                m_ActiveTimeZoneText = activeTimeZoneText;
                if (m_PageIsShown)
                    UpdateDisplayTimer_Tick(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// Unlike the other Update methods, this one marshals only when the page is not shown. When
        /// the page is shown it stores the index from the calling thread. It never redraws, since
        /// the index is not displayed.
        /// </summary>
        protected void UpdateActiveTimeZoneIndex(short activeTimeZoneIndex)
        {
            if (this.Wizard.InvokeRequired && !this.m_PageIsShown)
            {
                try
                {
                    this.Wizard.Invoke(new PF755_DateTime.del_UpdateActiveTimeZoneIndex(UpdateActiveTimeZoneIndex), activeTimeZoneIndex);
                }
                catch (Exception) { }
            }
            else
            {
                m_ActiveTimeZoneIndex = activeTimeZoneIndex;
            }
        }
        /// <summary>
        /// Opens the time zone dialog once the list covers the active index. Each click first
        /// disposes any pending retry, so at most one is queued. On OK it may write custom zone
        /// rules, then sets the active zone ID and interrupts the polling thread so the change is
        /// read back soon. Any exception is swallowed.
        /// </summary>
        private void SetTimeZoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                if (delayButtonClick != null)
                {
                    delayButtonClick.Enabled = false;
                    delayButtonClick.Dispose();
                    delayButtonClick = null;
                }

                if (this.m_pTimeZoneArray.Count <= this.m_ActiveTimeZoneIndex)
                {
                    // AutoReset false makes it fire once; if the list is still short when it
                    // fires, another retry is scheduled, so retries continue every 250 ms until
                    // the list is ready.
                    delayButtonClick = new System.Timers.Timer(250);
                    delayButtonClick.AutoReset = false;
                    delayButtonClick.SynchronizingObject = this;

                    // This retry is marshalled to the UI thread through this page, and reuses the
                    // click handler through the Elapsed signature.
                    delayButtonClick.Elapsed += new ElapsedEventHandler(SetTimeZoneButton_Click);
                    delayButtonClick.Enabled = true;
                    return;
                }

                PF755_DateTime_SetTimeZone dlg = new PF755_DateTime_SetTimeZone(this.m_tzCustomTimeZone, this.m_pTimeZoneArray, this.m_ActiveTimeZoneIndex);
                // The wait cursor set above is reset before the modal dialog appears.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    RA_TIME_ZONE_DATA tzData;
                    short idIndex;
                    bool isCustomTimeZoneChanged;

                    dlg.GetSelection(out tzData, out idIndex, out isCustomTimeZoneChanged);

                    // The custom time zone index has been changed so send it before we mark it as the active one.
                    if (isCustomTimeZoneChanged)
                        SetActiveTimeZoneData(tzData);

                    // idIndex is a position in m_pTimeZoneArray; the device is sent the ID stored
                    // at that position, not the position itself.
                    SetActiveTimeZoneID(this.m_pTimeZoneArray[idIndex].TimeZoneID);
                    DriveUpdateThread.Interrupt();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the PC's current UTC time to the drive, then interrupts the polling sleep so the
        /// new offset is measured at once.
        /// </summary>
        private void b2MatchPCTime_Click(object sender, EventArgs e)
        {
            System.DateTime BaseDate = System.DateTime.UtcNow;
            this.SetDriveDateTime(BaseDate);
            DriveUpdateThread.Interrupt();
        }

        /// <summary>
        /// Lets the user enter a local time for the drive and writes it back as UTC.
        /// </summary>
        private void b3SetDeviceTime_Click(object sender, EventArgs e)
        {
            System.DateTime TziTimeBaseDate;
            System.DateTime UtcTimeBaseDate;
            bool isDst;

            // The dialog starts from the drive's current time, estimated as in the display timer
            // and converted with the active zone rules.
            RASystemTimeConverter.TziTimeToDateTimeValues(out TziTimeBaseDate,
                System.DateTime.UtcNow + this.m_DriveTimeOffset,
                this.m_ActiveTimeZoneData, out isDst);

            PF755_DateTime_SetDevTime dlg = new PF755_DateTime_SetDevTime(TziTimeBaseDate);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Make sure setting does not cross DST event.
                UtcTimeBaseDate = RASystemTimeConverter.TziTimeToUtcTime(dlg.NewDateTime, this.m_ActiveTimeZoneData, false);
                // First converts assuming standard time, tests whether that UTC instant falls in
                // daylight time, then converts again with the result, so the entered time is read
                // with the DST state that applies to it.
                isDst = RASystemTimeConverter.IsDaylightTime(UtcTimeBaseDate, this.m_ActiveTimeZoneData);
                UtcTimeBaseDate = RASystemTimeConverter.TziTimeToUtcTime(dlg.NewDateTime, this.m_ActiveTimeZoneData, isDst);

                SetDriveDateTime(UtcTimeBaseDate);
                DriveUpdateThread.Interrupt();
            }
        }
        /// <summary>
        /// Encodes newDT as whole seconds since 1970-01-01 in an 8-byte buffer: bytes 0-3 stay zero
        /// and bytes 4-7 hold the seconds, least significant byte first. Example: 1970-01-02
        /// 00:00:00 is 86,400 s = 0x00015180, so bytes 4-7 are 0x80, 0x51, 0x01, 0x00. Returns -1
        /// when SendGeneric reports an error, otherwise 0.
        /// </summary>
        public int SetDriveDateTime(System.DateTime newDT)
        {
            System.DateTime ReferenceDT = new System.DateTime(1970, 1, 1);
            System.TimeSpan TS = newDT - ReferenceDT;


            byte[] buffer = new byte[8];
            int size = 8;
            buffer[0] = 0;
            buffer[1] = 0;
            buffer[2] = 0;
            buffer[3] = 0;
            // Casting TotalSeconds to uint drops the fractional second.
            buffer[4] = (byte)(((uint)TS.TotalSeconds & 0x000000FF));
            buffer[5] = (byte)(((uint)TS.TotalSeconds & 0x0000FF00) >> 8);
            buffer[6] = (byte)(((uint)TS.TotalSeconds & 0x00FF0000) >> 16);
            buffer[7] = (byte)(((uint)TS.TotalSeconds & 0xFF000000) >> 24);
            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 1,
                    24, 1, 2, ref buffer, ref size) != 0)
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Returns -1 only when SendGeneric fails. The time is decoded only when both bits 0x04 and
        /// 0x08 of the 16-bit word at bytes 24-25 are set; otherwise DriveDateTime stays 1970-01-01
        /// and 0 is still returned. Bytes 16-19 hold nanoseconds and bytes 20-23 seconds since
        /// 1970, each least significant byte first.
        /// </summary>
        public int GetDriveDateTime(out System.DateTime DriveDateTime)
        {
            System.DateTime referenceDT = new System.DateTime(1970, 1, 1);
            byte[] buffer = new byte[128];

            int size = 0;

            DriveDateTime = referenceDT;


            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 1, 0, ref buffer, ref size)
                == 0)
            {
                uint flags = (uint)(buffer[24] + (buffer[25] << 8));
                if (((flags & 0x04) == 0x04) &&
                        ((flags & 0x08) == 0x08))
                {
                    uint nanos = (uint)((buffer[19] << 24) + (buffer[18] << 16) + (buffer[17] << 8) + buffer[16]);
                    uint seconds = (uint)((buffer[23] << 24) + (buffer[22] << 16) + (buffer[21] << 8) + buffer[20]);

                    // A tick is 100 ns, so nanoseconds divide by 100; example: 500,000,000 ns adds
                    // 5,000,000 ticks, half a second.
                    DriveDateTime = referenceDT.AddSeconds(seconds).AddTicks(nanos / 100);
                }
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Bit 0 of the first reply byte gives isSynchronized and bit 1 gives batteryLow; both stay
        /// false when the read fails and -1 is returned.
        /// </summary>
        public int GetClockStatus(out bool isSynchronized, out bool batteryLow)
        {
            byte[] buffer = new byte[4];

            int size = 0;

            isSynchronized = false;
            batteryLow = false;

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 1, 6, ref buffer, ref size)
                == 0)
            {
                isSynchronized = ((buffer[0] & 0x01) == 0x01);
                batteryLow = ((buffer[0] & 0x02) == 0x02);
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Takes the count from the first two reply bytes as a 16-bit value; numTimeZones is 0 on
        /// failure.
        /// </summary>
        public int GetNumberOfTimeZones(out int numTimeZones)
        {
            byte[] buffer = new byte[4];

            int size = 0;

            numTimeZones = 0;

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 0, 5, ref buffer, ref size)
                == 0)
            {
                numTimeZones = System.BitConverter.ToInt16(buffer, 0);
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// The value read here is used by DriveUpdateFunc as a position in m_pTimeZoneArray; it is
        /// 0 when the read fails.
        /// </summary>
        public int GetActiveTimeZoneIndex(out short timeZoneID)
        {
            byte[] buffer = new byte[4];

            int size = 0;

            timeZoneID = 0;

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 0, 10, ref buffer, ref size)
                == 0)
            {
                timeZoneID = System.BitConverter.ToInt16(buffer, 0);
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Sends the ID as two bytes, low byte first; example: -1 goes out as 0xFF, 0xFF.
        /// </summary>
        public int SetActiveTimeZoneID(short timeZoneID)
        {
            byte[] buffer = new byte[2];

            int size = 2;

            buffer[0] = (byte)(timeZoneID);
            buffer[1] = (byte)(timeZoneID >> 8);

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 1,
                    24, 0, 7, ref buffer, ref size)
                == 0)
            {
                return 0;
            }

            return -1;
        }
        /// <summary>
        /// The index goes out in the first two bytes of the same buffer that receives the reply,
        /// low byte first. The reply holds a 16-bit ID at bytes 0-1 and a length-prefixed string
        /// from byte 2 on. On failure the item keeps ID 0 and an empty name.
        /// </summary>
        public int ReadTimeObjectTimeZoneListItem(short index, out TimeZoneListItem timeZoneItem)
        {
            byte[] buffer = new byte[128];

            buffer[0] = (byte)(index);
            buffer[1] = (byte)(index >> 8);
            int size = 2;

            timeZoneItem.TimeZoneID = 0;
            timeZoneItem.TimeZoneName = "";

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 0, 6, ref buffer, ref size)
                == 0)
            {
                timeZoneItem.TimeZoneID = System.BitConverter.ToInt16(buffer, 0);
                ConvertStringNToString(ref buffer, out timeZoneItem.TimeZoneName, 2);
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Every field is zeroed first so the out struct is fully assigned even when the read
        /// fails. The 16-byte reply holds the standard block at bytes 0-7 and the daylight block at
        /// bytes 8-15, each made of a 16-bit bias followed by month, day of week, week, hour,
        /// minute and second.
        /// </summary>
        public int GetActiveTimeZoneData(out RA_TIME_ZONE_DATA activeTimeZoneData)
        {
            byte[] buffer = new byte[128];

            int size = 0;

            activeTimeZoneData.StandardBias = 0;
            activeTimeZoneData.StandardMonth = 0;
            activeTimeZoneData.StandardDayOfWeek = 0;
            activeTimeZoneData.StandardWeek = 0;
            activeTimeZoneData.StandardHour = 0;
            activeTimeZoneData.StandardMinute = 0;
            activeTimeZoneData.StandardSecond = 0;

            activeTimeZoneData.DaylightBias = 0;
            activeTimeZoneData.DaylightMonth = 0;
            activeTimeZoneData.DaylightDayOfWeek = 0;
            activeTimeZoneData.DaylightWeek = 0;
            activeTimeZoneData.DaylightHour = 0;
            activeTimeZoneData.DaylightMinute = 0;
            activeTimeZoneData.DaylightSecond = 0;

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 0, 8, ref buffer, ref size)
                == 0)
            {
                activeTimeZoneData.StandardBias = System.BitConverter.ToInt16(buffer, 0);
                activeTimeZoneData.StandardMonth = buffer[2];
                activeTimeZoneData.StandardDayOfWeek = buffer[3];
                activeTimeZoneData.StandardWeek = buffer[4];
                activeTimeZoneData.StandardHour = buffer[5];
                activeTimeZoneData.StandardMinute = buffer[6];
                activeTimeZoneData.StandardSecond = buffer[7];

                activeTimeZoneData.DaylightBias = System.BitConverter.ToInt16(buffer, 8);
                activeTimeZoneData.DaylightMonth = buffer[10];
                activeTimeZoneData.DaylightDayOfWeek = buffer[11];
                activeTimeZoneData.DaylightWeek = buffer[12];
                activeTimeZoneData.DaylightHour = buffer[13];
                activeTimeZoneData.DaylightMinute = buffer[14];
                activeTimeZoneData.DaylightSecond = buffer[15];
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Packs the rules into the same 16-byte layout, with biases low byte first. The address
        /// arguments match ReadTimeObjectCustomTimeZoneData, so what is written here is what that
        /// method reads back.
        /// </summary>
        public int SetActiveTimeZoneData(RA_TIME_ZONE_DATA activeTimeZoneData)
        {
            byte[] buffer = new byte[128];

            int size = 16;

            buffer[0] = (byte)(activeTimeZoneData.StandardBias);
            buffer[1] = (byte)(activeTimeZoneData.StandardBias >> 8);
            buffer[2] = activeTimeZoneData.StandardMonth;
            buffer[3] = activeTimeZoneData.StandardDayOfWeek;
            buffer[4] = activeTimeZoneData.StandardWeek;
            buffer[5] = activeTimeZoneData.StandardHour;
            buffer[6] = activeTimeZoneData.StandardMinute;
            buffer[7] = activeTimeZoneData.StandardSecond;
            buffer[8] = (byte)(activeTimeZoneData.DaylightBias);
            buffer[9] = (byte)(activeTimeZoneData.DaylightBias >> 8);
            buffer[10] = activeTimeZoneData.DaylightMonth;
            buffer[11] = activeTimeZoneData.DaylightDayOfWeek;
            buffer[12] = activeTimeZoneData.DaylightWeek;
            buffer[13] = activeTimeZoneData.DaylightHour;
            buffer[14] = activeTimeZoneData.DaylightMinute;
            buffer[15] = activeTimeZoneData.DaylightSecond;

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 1,
                    24, 0, 9, ref buffer, ref size)
                == 0)
            {
                return 0;
            }

            return -1;
        }
        /// <summary>
        /// Decodes the same 16-byte layout as GetActiveTimeZoneData, then range-checks the fields;
        /// if any is out of range, the whole struct is replaced by fixed fallback values. Example:
        /// a StandardMonth of 0 or 13 triggers the fallback.
        /// </summary>
        public int ReadTimeObjectCustomTimeZoneData(out RA_TIME_ZONE_DATA customTimeZoneData)
        {
            byte[] buffer = new byte[128];

            int size = 0;
            customTimeZoneData = new RA_TIME_ZONE_DATA();

            if (((RADrvAPIForm)Wizard).DeviceAccessObj.SendGeneric(this.portNumber, false, 0,
                    24, 0, 9, ref buffer, ref size)
                == 0)
            {
                customTimeZoneData.StandardBias = System.BitConverter.ToInt16(buffer, 0);
                customTimeZoneData.StandardMonth = buffer[2];
                customTimeZoneData.StandardDayOfWeek = buffer[3];
                customTimeZoneData.StandardWeek = buffer[4];
                customTimeZoneData.StandardHour = buffer[5];
                customTimeZoneData.StandardMinute = buffer[6];
                customTimeZoneData.StandardSecond = buffer[7];

                customTimeZoneData.DaylightBias = System.BitConverter.ToInt16(buffer, 8);
                customTimeZoneData.DaylightMonth = buffer[10];
                customTimeZoneData.DaylightDayOfWeek = buffer[11];
                customTimeZoneData.DaylightWeek = buffer[12];
                customTimeZoneData.DaylightHour = buffer[13];
                customTimeZoneData.DaylightMinute = buffer[14];
                customTimeZoneData.DaylightSecond = buffer[15];

                // Accepted ranges: standard month 1-12 and daylight month at most 12, day of week
                // 0-6, week 1-5, hour 0-23, and minute and second 0-59.
                if (customTimeZoneData.StandardMonth > 12 ||
                    customTimeZoneData.StandardMonth < 1 ||
                    customTimeZoneData.StandardDayOfWeek > 6 ||
                    customTimeZoneData.StandardWeek < 1 ||
                    customTimeZoneData.StandardWeek > 5 ||
                    customTimeZoneData.StandardHour > 23 ||
                    customTimeZoneData.StandardMinute > 59 ||
                    customTimeZoneData.StandardSecond > 59 ||
                    customTimeZoneData.DaylightMonth > 12 ||
                    customTimeZoneData.DaylightDayOfWeek > 6 ||
                    customTimeZoneData.DaylightWeek < 1 ||
                    customTimeZoneData.DaylightWeek > 5 ||
                    customTimeZoneData.DaylightHour > 23 ||
                    customTimeZoneData.DaylightMinute > 59 ||
                    customTimeZoneData.DaylightSecond > 59)
                {
                    customTimeZoneData.StandardBias = 0;
                    customTimeZoneData.StandardMonth = 1;
                    customTimeZoneData.StandardDayOfWeek = 0;
                    customTimeZoneData.StandardWeek = 1;
                    customTimeZoneData.StandardHour = 1;
                    customTimeZoneData.StandardMinute = 0;
                    customTimeZoneData.StandardSecond = 0;

                    customTimeZoneData.DaylightBias = 0;
                    customTimeZoneData.DaylightMonth = 0;
                    customTimeZoneData.DaylightDayOfWeek = 0;
                    customTimeZoneData.DaylightWeek = 1;
                    customTimeZoneData.DaylightHour = 1;
                    customTimeZoneData.DaylightMinute = 0;
                    customTimeZoneData.DaylightSecond = 0;
                }
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Decodes a string that starts at the beginning of the buffer.
        /// </summary>
        public int ConvertStringNToString(ref byte[] pStringn, out string newString)
        {
            return ConvertStringNToString(ref pStringn, out newString, 0);
        }
        /// <summary>
        /// The byte at startIndex selects the character width (1 UTF-8, 2 UTF-16, 4 UTF-32), the
        /// byte two further on gives the character count, and the text begins four bytes after
        /// startIndex. Any other width byte yields an empty string, and the result is trimmed.
        /// Returns -1 when startIndex is negative or the buffer is shorter than 4 + startIndex.
        /// Example: header 0x02, x, 0x03, x at startIndex 2 decodes 6 bytes from index 6 as UTF-16.
        /// </summary>
        public unsafe int ConvertStringNToString(ref byte[] pStringn, out string newString, int startIndex)
        {
            if (pStringn.Length < 4 + startIndex || startIndex < 0)
            {
                newString = null;
                return (int)-1;
            }

            // create a mirror array
            sbyte[] schData = new sbyte[pStringn.Length - startIndex];

            // Pins the copy so its address stays fixed while the string is built.
            fixed (sbyte* schptr = schData)
            {
                for (int j = startIndex; j < pStringn.Length - startIndex; j++)
                    schData[j] = (sbyte)pStringn[j];

                int strLength = 0;
                // Caps the byte count at the space left after the header; example: with 128 bytes
                // and startIndex 2, schData has 126 bytes and at most 120 are decoded.
                int maxLength = Math.Max(0, schData.Length - (4 + startIndex));
                if (pStringn[startIndex] == 0x01)
                {
                    strLength = (int)pStringn[2 + startIndex];
                    if (strLength > maxLength)
                        strLength = maxLength;

                    newString = new string(schptr, 4 + startIndex, (int)strLength, System.Text.Encoding.UTF8);
                }
                else if (pStringn[startIndex] == 0x02)
                {
                    strLength = (int)pStringn[2 + startIndex] * 2;
                    if (strLength > maxLength)
                        strLength = maxLength;

                    newString = new string(schptr, 4 + startIndex, (int)strLength, System.Text.Encoding.Unicode);
                }
                else if (pStringn[startIndex] == 0x04)
                {
                    strLength = (int)pStringn[2 + startIndex] * 4;
                    if (strLength > maxLength)
                        strLength = maxLength;

                    newString = new string(schptr, 4 + startIndex, (int)strLength, System.Text.Encoding.UTF32);
                }
                else
                    newString = "";
            }

            newString = newString.Trim();

            if (newString == null)
            {
                return (int)-1;
            }
            return (int)0;
        }

		/// <summary>
		/// Designer layout: texts and positions come from the page's resources, and the three
		/// buttons' Click events are wired here.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_DateTime));
			this.TitleLabel = new System.Windows.Forms.Label();
			this.CurrentTimeTB = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.CurDevTimeGpBox = new System.Windows.Forms.GroupBox();
			this.ClockStatusGrpBox = new System.Windows.Forms.GroupBox();
			this.SyncValueTB = new System.Windows.Forms.TextBox();
			this.BatCondLabel = new System.Windows.Forms.Label();
			this.BatCondValueTB = new System.Windows.Forms.TextBox();
			this.SyncLabel = new System.Windows.Forms.Label();
			this.b1SetTimeZoneButton = new System.Windows.Forms.Button();
			this.b2MatchPCTime = new System.Windows.Forms.Button();
			this.b3SetDeviceTime = new System.Windows.Forms.Button();
			this.OfflineLabel = new System.Windows.Forms.Label();
			this.CurDevTimeGpBox.SuspendLayout();
			this.ClockStatusGrpBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			this.TitleLabel.AccessibleDescription = null;
			this.TitleLabel.AccessibleName = null;
			resources.ApplyResources(this.TitleLabel, "TitleLabel");
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Width = 300;
			// 
			// CurrentTimeTB
			// 
			this.CurrentTimeTB.AccessibleDescription = null;
			this.CurrentTimeTB.AccessibleName = null;
			resources.ApplyResources(this.CurrentTimeTB, "CurrentTimeTB");
			this.CurrentTimeTB.BackgroundImage = null;
			this.CurrentTimeTB.Font = null;
			this.CurrentTimeTB.Name = "CurrentTimeTB";
			this.CurrentTimeTB.ReadOnly = true;
			// 
			// textBox2
			// 
			this.textBox2.AccessibleDescription = null;
			this.textBox2.AccessibleName = null;
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.BackgroundImage = null;
			this.textBox2.Font = null;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			// 
			// CurDevTimeGpBox
			// 
			this.CurDevTimeGpBox.AccessibleDescription = null;
			this.CurDevTimeGpBox.AccessibleName = null;
			resources.ApplyResources(this.CurDevTimeGpBox, "CurDevTimeGpBox");
			this.CurDevTimeGpBox.BackgroundImage = null;
			this.CurDevTimeGpBox.Controls.Add(this.CurrentTimeTB);
			this.CurDevTimeGpBox.Controls.Add(this.textBox2);
			this.CurDevTimeGpBox.Font = null;
			this.CurDevTimeGpBox.Name = "CurDevTimeGpBox";
			this.CurDevTimeGpBox.TabStop = false;
			// 
			// ClockStatusGrpBox
			// 
			this.ClockStatusGrpBox.AccessibleDescription = null;
			this.ClockStatusGrpBox.AccessibleName = null;
			resources.ApplyResources(this.ClockStatusGrpBox, "ClockStatusGrpBox");
			this.ClockStatusGrpBox.BackgroundImage = null;
			this.ClockStatusGrpBox.Controls.Add(this.SyncValueTB);
			this.ClockStatusGrpBox.Controls.Add(this.BatCondLabel);
			this.ClockStatusGrpBox.Controls.Add(this.BatCondValueTB);
			this.ClockStatusGrpBox.Controls.Add(this.SyncLabel);
			this.ClockStatusGrpBox.Font = null;
			this.ClockStatusGrpBox.Name = "ClockStatusGrpBox";
			this.ClockStatusGrpBox.TabStop = false;
			// 
			// SyncValueTB
			// 
			this.SyncValueTB.AccessibleDescription = null;
			this.SyncValueTB.AccessibleName = null;
			resources.ApplyResources(this.SyncValueTB, "SyncValueTB");
			this.SyncValueTB.BackColor = System.Drawing.SystemColors.Control;
			this.SyncValueTB.BackgroundImage = null;
			this.SyncValueTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.SyncValueTB.Font = null;
			this.SyncValueTB.Name = "SyncValueTB";
			this.SyncValueTB.TabStop = false;
			// 
			// BatCondLabel
			// 
			this.BatCondLabel.AccessibleDescription = null;
			this.BatCondLabel.AccessibleName = null;
			resources.ApplyResources(this.BatCondLabel, "BatCondLabel");
			this.BatCondLabel.Font = null;
			this.BatCondLabel.Name = "BatCondLabel";
			// 
			// BatCondValueTB
			// 
			this.BatCondValueTB.AccessibleDescription = null;
			this.BatCondValueTB.AccessibleName = null;
			resources.ApplyResources(this.BatCondValueTB, "BatCondValueTB");
			this.BatCondValueTB.BackColor = System.Drawing.SystemColors.Control;
			this.BatCondValueTB.BackgroundImage = null;
			this.BatCondValueTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.BatCondValueTB.Font = null;
			this.BatCondValueTB.Name = "BatCondValueTB";
			this.BatCondValueTB.TabStop = false;
			// 
			// SyncLabel
			// 
			this.SyncLabel.AccessibleDescription = null;
			this.SyncLabel.AccessibleName = null;
			resources.ApplyResources(this.SyncLabel, "SyncLabel");
			this.SyncLabel.Font = null;
			this.SyncLabel.Name = "SyncLabel";
			// 
			// b1SetTimeZoneButton
			// 
			this.b1SetTimeZoneButton.AccessibleDescription = null;
			this.b1SetTimeZoneButton.AccessibleName = null;
			resources.ApplyResources(this.b1SetTimeZoneButton, "b1SetTimeZoneButton");
			this.b1SetTimeZoneButton.BackgroundImage = null;
			this.b1SetTimeZoneButton.Font = null;
			this.b1SetTimeZoneButton.Name = "b1SetTimeZoneButton";
			this.b1SetTimeZoneButton.UseVisualStyleBackColor = true;
			this.b1SetTimeZoneButton.Click += new System.EventHandler(this.SetTimeZoneButton_Click);
			// 
			// b2MatchPCTime
			// 
			this.b2MatchPCTime.AccessibleDescription = null;
			this.b2MatchPCTime.AccessibleName = null;
			resources.ApplyResources(this.b2MatchPCTime, "b2MatchPCTime");
			this.b2MatchPCTime.BackgroundImage = null;
			this.b2MatchPCTime.Font = null;
			this.b2MatchPCTime.Name = "b2MatchPCTime";
			this.b2MatchPCTime.UseVisualStyleBackColor = true;
			this.b2MatchPCTime.Click += new System.EventHandler(this.b2MatchPCTime_Click);
			// 
			// b3SetDeviceTime
			// 
			this.b3SetDeviceTime.AccessibleDescription = null;
			this.b3SetDeviceTime.AccessibleName = null;
			resources.ApplyResources(this.b3SetDeviceTime, "b3SetDeviceTime");
			this.b3SetDeviceTime.BackgroundImage = null;
			this.b3SetDeviceTime.Font = null;
			this.b3SetDeviceTime.Name = "b3SetDeviceTime";
			this.b3SetDeviceTime.UseVisualStyleBackColor = true;
			this.b3SetDeviceTime.Click += new System.EventHandler(this.b3SetDeviceTime_Click);
			// 
			// OfflineLabel
			// 
			this.OfflineLabel.AccessibleDescription = null;
			this.OfflineLabel.AccessibleName = null;
			resources.ApplyResources(this.OfflineLabel, "OfflineLabel");
			this.OfflineLabel.Name = "OfflineLabel";
			// 
			// PF755_DateTime
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.OfflineLabel);
			this.Controls.Add(this.b3SetDeviceTime);
			this.Controls.Add(this.b2MatchPCTime);
			this.Controls.Add(this.b1SetTimeZoneButton);
			this.Controls.Add(this.CurDevTimeGpBox);
			this.Controls.Add(this.TitleLabel);
			this.Controls.Add(this.ClockStatusGrpBox);
			this.Font = null;
			this.Name = "PF755_DateTime";
			this.CurDevTimeGpBox.ResumeLayout(false);
			this.CurDevTimeGpBox.PerformLayout();
			this.ClockStatusGrpBox.ResumeLayout(false);
			this.ClockStatusGrpBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
    }
}
