using System;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.DefaultPresentationBuilders.Properties;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Presentation model for the drive clock's status word, polled every five seconds and re-read
    /// into display properties on each update.
    /// </summary>
    public class DpiClockStatusModel : IClockStatusModel
    {
        #region Member variables
        private IDpiTimeClass m_dpiTimeClass = null;
        private SingleUpdater m_updater = null;
        /// <summary>
        /// In seconds; passed through TimeSpan.FromSeconds.
        /// </summary>
        private const Double m_Interval = 5;
        #endregion

        #region Properties
        public string BackupPowerCondition { get; private set; }

        public bool IsSyncToMasterClock { get; private set; }

        public bool IsTimeZoneSupported { get; private set; }

        #endregion

        #region Constructor
        public DpiClockStatusModel(IDpiTimeClass dpiTimeClass)
        {
            this.m_dpiTimeClass = dpiTimeClass;
            // The updater is created before the first read so later status changes are picked up
            // by Updater_Update.
            this.m_updater = SingleUpdater.Create(m_dpiTimeClass.PredefinedTimer.ClockStatus, TimeSpan.FromSeconds(m_Interval), Updater_Update);

            this.IsTimeZoneSupported = m_dpiTimeClass.IsTimeZonesSupported;
            UpdateClockStatus();
        }
        #endregion

        #region Functions

        void Updater_Update(Datum<DpiClockStatusOptions> arg1, UpdateInfo arg2)
        {
            UpdateClockStatus();
        }
        void UpdateClockStatus()
        {
            // Flags are tested independently, so backup power failure and master clock sync can
            // both be reported from one status value.
            DpiClockStatusOptions clockStatus = m_dpiTimeClass.PredefinedTimer.ClockStatus.Data.Value;
            if (clockStatus.HasFlag(DpiClockStatusOptions.BatteryLow))
            {
                this.BackupPowerCondition = Resources.BackupPowerFailed;
            }
            else
            {
                this.BackupPowerCondition = Resources.OK_text;
            }
            if (clockStatus.HasFlag(DpiClockStatusOptions.IsSynchronized))
            {
                this.IsSyncToMasterClock = true;
            }
            else
            {
                IsSyncToMasterClock = false;
            }
            // Raised on every poll, even when neither property changed.
            m_modelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Events
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();
        public event EventHandler<EventArgs> ModelChanged
        {
            add
            {
                m_modelChangedEventArgs.Add(value);
            }
            remove
            {
                m_modelChangedEventArgs.Remove(value);
            }
        }
        #endregion
    }
}
