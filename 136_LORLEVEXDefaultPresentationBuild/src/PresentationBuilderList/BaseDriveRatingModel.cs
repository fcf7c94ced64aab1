namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList {
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Model.Core;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Base for models that let the user pick a drive rating. Derived classes fill
    /// DriveRatingOptions in Load and react to selection changes. The constructor subscribes to a
    /// static event, so CleanInstance must run or the instance stays reachable from DatabasesV2.
    /// </summary>
    public abstract class BaseDriveRatingModel : NotifyPropertyChanged
    {
        private IEnumerable<IRatingInfoData> m_driveRatingOptions;
        private IRatingInfoData m_selectedDriveRatingOption;
        private bool m_isValidDriveRating;

        protected abstract IRatingInfoData SetSelectedDriveRating();
        protected abstract void OnSelectedDriveRatingChanged();
        protected abstract void DatabasesChanged(object sender, EventArgs e);
        public abstract void Load();

        // Holds a list of options from which the user may select a drive rating.
        public IEnumerable<IRatingInfoData> DriveRatingOptions
        {
            get { return m_driveRatingOptions; }
            protected set
            {
                m_driveRatingOptions = value;
                RaisePropertyChanged("DriveRatingOptions");
            }
        }

        // Convenience accessor to avoid calling base members in the override
        // of OnSelectedDriveRatingChanged
        protected IRatingInfoData CurrentDriveRatingOption
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_selectedDriveRatingOption; }
            set
            {
                this.m_selectedDriveRatingOption = value;
                RaisePropertyChanged("SelectedDriveRatingOption");
            }
        }

        // Holds the selected rating.  Invokes 'OnSelectedDriveRatingChanged'
        // when a non-null value different from the previous one is set.
        public IRatingInfoData SelectedDriveRatingOption
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.CurrentDriveRatingOption; }
            set
            {
                // The old value is captured before assignment so the change check below compares
                // against the previous selection. Setting null clears the selection and raises the
                // property change, but never calls OnSelectedDriveRatingChanged.
                var oldSelectedDriveRatingOption = this.CurrentDriveRatingOption;
                this.CurrentDriveRatingOption = value;
                // Equals is called on the new value, so the override is skipped when the same
                // rating is set again. For example, selecting A, then A again, runs the override
                // once.
                if (this.CurrentDriveRatingOption != null && !this.CurrentDriveRatingOption.Equals(oldSelectedDriveRatingOption))
                {
                    OnSelectedDriveRatingChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether the drive rating display should be visible in
        /// the UI.
        /// </summary>
        public bool DriveRatingVisible { get; set; }

        public BaseDriveRatingModel()
        {
            // The handler is a delegate on the instance, so the static event holds this model
            // alive until CleanInstance removes it.
            DatabasesV2.DatabasesUpdated += this.DatabasesChanged;
        }

        /// <summary>
        /// Indicates whether the current drive rating selection is valid.
        /// If it's invalid, the verify step will fail.
        /// </summary>
        public bool IsValidDriveRating
        {
            get { return m_isValidDriveRating; }
            protected set
            {
                m_isValidDriveRating = value;
                RaisePropertyChanged("IsValidDriveRating");
            }
        }

        /// <summary>
        /// Clean the instance of its external references.
        /// </summary>
        protected virtual void CleanInstance()
        {
            // Derived overrides should call this base so the static subscription is always
            // released.
            DatabasesV2.DatabasesUpdated -= this.DatabasesChanged;
        }
    }
}
