using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode
{
    /// <summary>
    /// Model for Module Definition UI.
    /// </summary>
    public class DsiModuleDefinition : DsiRevisionModel, IDriveRating
    {
        private int m_selectedDriveRatingOption;

        private string[] m_driveRatingOptions;

        private WeakEvent<EventArgs> m_driveRatingChangedEventArgs = new WeakEvent<EventArgs>();
        
        /// <summary>
        /// Constructs a new instance of <see cref="DsiModuleDefinition"/>.
        /// </summary>
        /// <param name="dsiNode">Dsi node.</param>
        /// <param name="portNumber">Port number.</param>
        public DsiModuleDefinition(IDsiNode dsiNode, byte portNumber) : base(dsiNode, portNumber)
        {
            // Fills the rating options and selection at construction, so both are valid before any
            // binding reads them.
            UpdateAllDriveRatingValues();
        }

        /// <summary>
        /// invoked when value of selected drive rating was changed.
        /// </summary>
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

        /// <summary>
        /// Gets an array of Drive Rating options as string.
        /// </summary>
        public string[] DriveRatingOptions
        {
            get
            {
                return m_driveRatingOptions;
            }
        }

        /// <summary>
        /// Gets or sets the selection of the Drive Rating options.
        /// </summary>
        public int SelectedDriveRatingOption
        {
            get
            {
                return m_selectedDriveRatingOption;
            }

            set
            {
                // Setting the same index again does nothing, so no write or event occurs.
                if (m_selectedDriveRatingOption != value)
                {
                    // CommittingData and DataCommitted bracket the write so the change is handled
                    // as one commit.
                    CommittingData();

                    // m_selectedDriveRatingOption is not set to value here; it is reread from the
                    // helper, so the property reflects what the node holds after the write.
                    SelectedDriveRatingChanged(value);

                    DataCommitted();
                }
            }
        }

        public bool IsSelectedDriveRatingEnabled
        {
            get
            {
                // Uses the same enabled rule as the other module definition fields.
                return IsFieldEnabled();
            }
        }
       
        /// <summary>
        /// Method ran when SelectedMinor has changed.
        /// </summary>
        /// <param name="value">New selected minor version.</param>
        protected override void SelectedMinorChanged(int value)
        {
            CommittingData();

            base.SelectedMinorChanged(value);

            // A revision change can change the rating list, so options and selection are reloaded
            // before listeners are told.
            UpdateAllDriveRatingValues();

            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);

            DataCommitted();
        }

        protected override void SelectedMajorChanged(int value)
        {
            CommittingData();

            base.SelectedMajorChanged(value);

            // Same order as for a minor change: reload ratings, raise the event, then commit.
            UpdateAllDriveRatingValues();

            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);

            DataCommitted();
        }

        protected override void RefreshAll(IReadOnlyList<PortChange> portChanges)
        {
            base.RefreshAll(portChanges);
            
            // Ratings are reloaded after the base refresh so they match the updated ports; no
            // DriveRatingChanged is raised here.
            UpdateAllDriveRatingValues();
        }

        private void SelectedDriveRatingChanged(int value)
        {
            // The index is passed to the helper unchecked; its range is whatever
            // GetConfigModulesOptions produced.
            FullPortArrangement configModule = DsiExchangeModuleHelper.GetConfigModuleByIndex(value);

            // Update the type, catalog number and firmware files
            DsiExchangeModuleHelper.WriteExchangeModuleDataToNode(configModule);

            // Refresh the drive rating values.
            UpdateAllDriveRatingValues();

            // Raised after the reload so handlers see the new options and selection.
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Updates the selected drive rating and the drive rating options.
        /// </summary>
        private void UpdateAllDriveRatingValues()
        {
            // Both values come from the helper and are only ever replaced together, so the
            // selection stays an index into the current options.
            m_selectedDriveRatingOption = DsiExchangeModuleHelper.GetSelectedConfigModuleIndex();
            m_driveRatingOptions = DsiExchangeModuleHelper.GetConfigModulesOptions().ToArray();
        }

    }

    /// <summary>
    /// Class used for repository browser module definition
    /// </summary>
    public class DsiRepositoryModuleDefinition : DsiModuleDefinition, IRepositoryItem
    {
        /// <summary>
        /// Creates new instance of <see cref="DsiRepositoryModuleDefinition"/>.
        /// </summary>
        /// <param name="dsiNode">Dsi node.</param>
        public DsiRepositoryModuleDefinition(IDsiNode dsiNode) : base(dsiNode, dsiNode.PrimaryModule.DeviceInfo.PortNumber)
	    {
	    }
    }

    /// <summary>
    /// Class used for repository browser revision definition
    /// </summary>
    public class DsiRepositoryRevisionModel : DsiRevisionModel, IRepositoryItem
    {
        /// <summary>
        /// Creates new instance of <see cref="DsiRepositoryRevisionModel"/>.
        /// </summary>
        /// <param name="dsiNode">Dsi node.</param>
        public DsiRepositoryRevisionModel(IDsiNode dsiNode) : base(dsiNode, dsiNode.PrimaryModule.DeviceInfo.PortNumber)
	    {
	    }
    }
}
