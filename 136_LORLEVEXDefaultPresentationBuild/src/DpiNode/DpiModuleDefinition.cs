/*
 * Adds a drive rating choice on top of the revision model: the options are the port's
 * configuration texts and the selection is the index of the node's current configuration
 * arrangement, both read from DpiExchangeModuleHelper. Each change to major, minor or drive
 * rating, and each refresh, re-reads both values and raises DriveRatingChanged so bound views
 * reload them. User-driven changes are bracketed by CommittingData and DataCommitted.
 */
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Linq;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    public class DpiModuleDefinition : DpiRevisionModel, IDriveRating
    {
        private int m_selectedDriveRatingOption;
        private string[] m_driveRatingOptions;

        private WeakEvent<EventArgs> m_driveRatingChangedEventArgs = new WeakEvent<EventArgs>();

        #region Constructors
        public DpiModuleDefinition(IDpiNode dpiNode, byte portNumber) : base(dpiNode, portNumber)
        {
            // Loads options and selection before any view reads them.
            UpdateAllDriveRatingValues();
        }
        #endregion

        #region Functions
        public event EventHandler<EventArgs> DriveRatingChanged
        {
            add
            {
                m_driveRatingChangedEventArgs.Add(value);
            }
            remove
            {
                m_driveRatingChangedEventArgs.Remove(value);
            }
        }

        public string[] DriveRatingOptions
        {
            get
            {
                return m_driveRatingOptions;
            }
        }
        public int SelectedDriveRatingOption
        {
            get
            {
                return m_selectedDriveRatingOption;
            }
            set
            {
                if (m_selectedDriveRatingOption != value)
                {
                    // The field is not assigned here; SelectedDriveRatingChanged reads the index
                    // back from the node, so a refused or cancelled write leaves the node's real
                    // selection in place.
                    CommittingData();
                    SelectedDriveRatingChanged(value);
                    DataCommitted();
                }
            }
        }

        public bool IsSelectedDriveRatingEnabled
        {
            get
            {
                return IsFieldEnabled();
            }
        }

        protected override void SelectedMinorChanged(int value)
        {
            CommittingData();
            base.SelectedMinorChanged(value);
            // Re-reads the drive rating values after the base class handles the minor change, then
            // notifies listeners.
            UpdateAllDriveRatingValues();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
            DataCommitted();
        }

        protected override void SelectedMajorChanged(int value)
        {
            CommittingData();
            base.SelectedMajorChanged(value);
            UpdateAllDriveRatingValues();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
            DataCommitted();
        }

        protected override void RefreshAll(System.Collections.Generic.IReadOnlyList<PortChange> portChanges)
        {
            base.RefreshAll(portChanges);
            UpdateAllDriveRatingValues();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        protected void SelectedDriveRatingChanged(int value)
        {
            // value is an index into the helper's cached configuration arrangements; the write's
            // boolean result is ignored and the values are re-read either way.
            FullPortArrangement arrangement = DpiExchangeModuleHelper.GetConfigModuleByIndex(value);
            DpiExchangeModuleHelper.WriteExchangeModuleDataToNode(arrangement);
            UpdateAllDriveRatingValues();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        private void UpdateAllDriveRatingValues()
        {
            m_selectedDriveRatingOption = DpiExchangeModuleHelper.GetSelectedConfigModuleIndex();
            m_driveRatingOptions = DpiExchangeModuleHelper.GetConfigModulesOptions().ToArray();
        }
        #endregion
    }
}
