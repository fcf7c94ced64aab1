using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Class that serves as the View Model for the Change Module Rating UI and is only accessible from the Device State Screen
    /// </summary>
    public class DpiModuleRatingManagement : DpiRevisionModel, IDriveRating, IRatingInfo, IRepositoryItem
    {

        private readonly IDpiNode m_dpiNode;
        private readonly RatingManagementHelper m_ratingManagementHelper;
        private readonly WeakEvent<EventArgs> m_ratingInfoChangedEventArgs = new WeakEvent<EventArgs>();
        private readonly WeakEvent<EventArgs> m_driveRatingChangedEventArgs = new WeakEvent<EventArgs>();
        private List<RatingSelectionData> m_ratingSelectionDataList;

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiModuleRatingManagement"/> class.
        /// </summary>
        /// <param name="dpiNode">The DPI node.</param>
        public DpiModuleRatingManagement(IDpiNode dpiNode)
            : base(dpiNode, dpiNode.PrimaryModule.DeviceInfo.PortNumber)
        {
            m_dpiNode = dpiNode;
            m_ratingManagementHelper = new RatingManagementHelper(dpiNode);

            m_dpiNode.CanWriteRefreshed += CanWriteRefresh;
        }

        /// <summary>
        /// Gets or sets the selected drive rating option.
        /// </summary>
        public int SelectedDriveRatingOption
        {
            get { return GetSelectedDriveRatingOptionIndex(m_ratingManagementHelper.GetCurrentFullRatingData()); }
            set
            {
                // The write runs between CommittingData and DataCommitted so the steps between
                // count as one committed change.
                CommittingData();
                SelectedDriveRatingChanged(value);
                DataCommitted();
            }
        }

        /// <summary>
        /// Gets the drive rating options.
        /// </summary>
        public string[] DriveRatingOptions
        {
            get { return GetDriveRatingOptionsArray(); }
        }

        /// <summary>
        /// Occurs when the drive rating has changed.
        /// </summary>
        public event EventHandler<EventArgs> DriveRatingChanged
        {
            add { m_driveRatingChangedEventArgs.Add(value); }
            remove { m_driveRatingChangedEventArgs.Remove(value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can select a drive rating option.
        /// </summary>
        public bool IsSelectedDriveRatingEnabled => IsDriveRatingEnabled;

        /// <summary>
        /// Gets a value indicating whether this instance is drive rating option Enabled.
        /// </summary>
        public virtual bool IsDriveRatingEnabled => GetRatingsForConfig().Count > 1;

        /// <summary>
        /// Gets or sets the selected rating option.
        /// </summary>
        public object SelectedRatingOption
        {
            get { return m_ratingManagementHelper.SelectedRatingOption; }
            set
            {
                CommittingData();
                // A value of the wrong type becomes null here, and the overload then throws when
                // it reads RatingData.
                WriteToRatingManagement(value as DutySelectionData);
                // The helper is refreshed before RatingInfoChanged is raised so that listeners
                // read the rating, duty and special type that were written, not the old ones.
                m_ratingManagementHelper.RefreshData();
                m_ratingInfoChangedEventArgs.Invoke(this, EventArgs.Empty);
                DataCommitted();
            }
        }

        /// <summary>
        /// Gets the rating options.
        /// </summary>
        public Dictionary<object, string> RatingOptions => m_ratingManagementHelper.RatingOptions;

        /// <summary>
        /// Gets or sets the selected special type option.
        /// </summary>
        public object SelectedSpecialTypeOption
        {
            get { return m_ratingManagementHelper.SelectedSpecialTypeOption; }
            set
            {
                CommittingData();
                WriteToRatingManagement(value as SpecialTypeSelectionData);
                m_ratingManagementHelper.RefreshData();
                m_ratingInfoChangedEventArgs.Invoke(this, EventArgs.Empty);
                DataCommitted();
            }
        }

        /// <summary>
        /// Gets the special type options.
        /// </summary>
        public Dictionary<object, string> SpecialTypeOptions => m_ratingManagementHelper.SpecialTypeOptions;

        /// <summary>
        /// Gets the selected rating text.
        /// </summary>
        public string SelectedRatingText => m_dpiNode.PrimaryModule?.RatingTable.ActiveRatingText.Data.ToString();

        /// <summary>
        /// Gets the selected catalog
        /// </summary>
        public string SelectedCatalogText => m_dpiNode.PrimaryModule?.RatingTable.ActiveCatalogNumberText.Data.ToString();

        /// <summary>
        /// Gets or sets a value indicating whether ths rating is valid or not
        /// </summary>
        public bool IsValidRating { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is selected rating option enabled.
        /// </summary>
        public bool IsSelectedRatingOptionEnabled
        {
            get
            {
                // A null rating management object makes the lifted comparison false, so the
                // control is disabled rather than throwing; the second call only runs when the
                // first one returned an object.
                using (var taskToken = new TaskToken())
                    return m_ratingManagementHelper.GetDpiRatingManagement()?.GetDutyModesForRating(taskToken).Count > 1 &&
                        m_ratingManagementHelper.GetDpiRatingManagement().CanWrite.IsSuccess();
            }

        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected special type option enabled.
        /// </summary>
        public bool IsSelectedSpecialTypeOptionEnabled
        {
            get
            {
                using (var taskToken = new TaskToken())
                    return m_ratingManagementHelper.GetDpiRatingManagement()?.GetSpecialTypesForDutyMode(taskToken).Count > 1 &&
                        m_ratingManagementHelper.GetDpiRatingManagement().CanWrite.IsSuccess();
            }
        }

        /// <summary>
        /// Occurs when [rating info changed].
        /// </summary>
        public event EventHandler<EventArgs> RatingInfoChanged
        {
            add { m_ratingInfoChangedEventArgs.Add(value); }
            remove { m_ratingInfoChangedEventArgs.Remove(value); }
        }

        private int GetSelectedDriveRatingOptionIndex(FullRatingData fullRatingData)
        {
            // The getter caches the list here, and DriveRatingOptions and
            // SelectedDriveRatingChanged index this cached list, so the options and the write use
            // the list from the most recent read of SelectedDriveRatingOption.
            m_ratingSelectionDataList = GetRatingsForConfig();

            // Zero is returned both when the current rating sits at index 0 and when it is not in
            // the list at all, so the first option shows as selected whenever the active rating is
            // unknown.
            if (!m_ratingSelectionDataList.Any(x => x.RatingData.Equals(fullRatingData)))
                return 0;

            return (m_ratingSelectionDataList.FindIndex(0, x => x.RatingData.Equals(fullRatingData)));
        }

        /// <summary>
        /// Writes to rating management.
        /// </summary>
        /// <param name="fullRatingData">The full rating data.</param>
        public void WriteToRatingManagement(FullRatingData fullRatingData)
        {
            // Check to see if the fiedlds can be written
            var response = m_ratingManagementHelper.GetDpiRatingManagement().Validate(fullRatingData);

            // If the response is not successful, show the user this error
            if (!response.Result.IsSuccess())
            {
                // A rejected rating is shown as an error with only OK, and nothing is written.
                var errorMessage = new ErrorMessage( response.Result, MessageInputButtonData.GetOk());
                m_dpiNode.UserConfirmation.RequestInput(errorMessage);
                return;
            }
            // Check if there are side effects
            else if (response.SideEffects.Count > 0)
            {
                // Build the message that asks the user to confirm the side effects
                var message = new ImageStringMessage(response.MainChangeDescription, response.GetConfirmationMessage(), MessageInputButtonData.GetOkCancel());

                // If the user selects OK continue otherwise, return without writing value
                if (m_dpiNode.UserConfirmation.RequestInput(message) && message.Response == MessageInputButtons.Cancel)
                    return;
            }

            // The validated data from the response is written, not the argument, and the change
            // set is disposed right after so the write is closed off at once.
            using (var changeSet = new UpdatedDataSet(m_dpiNode))
                m_ratingManagementHelper.GetDpiRatingManagement().SetData(response.Data, DateTime.UtcNow, changeSet);
        }

        private List<RatingSelectionData> GetRatingsForConfig()
        {
            using (var taskToken = new TaskToken())
                return m_ratingManagementHelper.GetDpiRatingManagement()?.GetRatingsForConfig(taskToken) ?? new List<RatingSelectionData>();
        }

        private string[] GetDriveRatingOptionsArray()
        {
            // This throws if DriveRatingOptions is read before SelectedDriveRatingOption has
            // filled the cached list.
            return m_ratingSelectionDataList.Select(x => x.RatingName).ToArray();
        }

        private void WriteToRatingManagement(IRatingData value)
        {
            WriteToRatingManagement(value.RatingData);
        }

        /// <summary>
        /// Method to handle the event when the <see cref="LORLEVEX.Model.Core.INode.CanWriteRefreshed" /> event occurs
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Empty event args</param>
        private void CanWriteRefresh(object sender, EventArgs e)
        {
            // A change in write access only tells listeners to re-read the model; no rating data
            // is refreshed here.
            ModelChangedInvocation();
        }

        protected override void SelectedMinorChanged(int value)
        {
            CommittingData();
            // The base write of the revision runs first, and the rating data is refreshed after it
            // because the ratings on offer depend on the firmware revision.
            base.SelectedMinorChanged(value);
            m_ratingManagementHelper.RefreshData();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
            m_ratingInfoChangedEventArgs.Invoke(this, EventArgs.Empty);
            DataCommitted();
        }

        protected override void SelectedMajorChanged(int value)
        {
            CommittingData();
            base.SelectedMajorChanged(value);
            m_ratingManagementHelper.RefreshData();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
            m_ratingInfoChangedEventArgs.Invoke(this, EventArgs.Empty);
            DataCommitted();
        }

        /// <summary>
        /// Refreshes all data on the screen.
        /// </summary>
        protected override void RefreshAll(IReadOnlyList<PortChange> portChanges)
        {
            // The base may return early when the port was removed, yet the rating data is still
            // refreshed and both events are still raised.
            base.RefreshAll(portChanges);
            m_ratingManagementHelper.RefreshData();
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
            m_ratingInfoChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        protected void SelectedDriveRatingChanged(int value)
        {
            // The index comes from the binding against DriveRatingOptions; a value outside the
            // cached list throws ArgumentOutOfRangeException before anything is written.
            var selectedRating = m_ratingSelectionDataList[value];
            WriteToRatingManagement(selectedRating.RatingData);
            m_ratingManagementHelper.RefreshData();

            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
            m_ratingInfoChangedEventArgs.Invoke(this, EventArgs.Empty);
        }
    }
}
