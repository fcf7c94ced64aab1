using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Title and detail text of a fault, with the resource ids they come from; each setter notifies
    /// only on an ordinal change.
    /// </summary>
    public class FaultMessage : VMBase
    {
        string title_;

        public FaultMessage(VMBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get { return title_; }
            set
            {
                // Called as an extension on a possibly null field, so the first assignment
                // compares against null.
                if (!title_.EqualsOrdinal(value))
                {
                    title_ = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        string detail_;

        /// <summary>
        /// Gets or sets the detail.
        /// </summary>
        /// <value>
        /// The detail.
        /// </value>
        public string Detail
        {
            get { return detail_; }
            set
            {
                if (!detail_.EqualsOrdinal(value))
                {
                    detail_ = value;
                    OnPropertyChanged("Detail");
                }
            }
        }

        string faultTitleId_;

        /// <summary>
        /// Gets or sets the fault title id.
        /// </summary>
        /// <value>
        /// The fault title id.
        /// </value>
        public string FaultTitleId
        {
            get { return faultTitleId_; }
            set
            {
                // Ordinal comparison: ids differing only in case count as a change.
                if (!faultTitleId_.EqualsOrdinal(value))
                {
                    faultTitleId_ = value;
                    OnPropertyChanged("FaultTitleId");
                }
            }
        }

        string faultDetailId_;

        /// <summary>
        /// Gets or sets the fault detail id.
        /// </summary>
        /// <value>
        /// The fault detail id.
        /// </value>
        public string FaultDetailId
        {
            get { return faultDetailId_; }
            set
            {
                if (!faultDetailId_.EqualsOrdinal(value))
                {
                    faultDetailId_ = value;
                    OnPropertyChanged("FaultDetailId");
                }
            }
        }
    }
}
