namespace LORLEVEX.Model.DPI.Node {
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;

    /// <summary>
    /// The status feedback value within a <see cref="Node.IDpiNode"/>.
    /// </summary>
    internal class DpiStatusFeedbackValue : BasicChangingData<StatusFeedback, IDpiNode>, IDpiStatusFeedbackValue {

        /// <summary>
        /// The name used for referring to the value within the node.
        /// </summary>
        internal const string PathName = "StatusFeedback";
        private IDpiNode m_owner;

        /// <summary>
        /// The DPI node that owns this instance.
        /// </summary>
        public IDpiNode Manager {
            [DebuggerStepThrough]
            get { return m_owner; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiStatusFeedbackValue"/> class.
        /// </summary>
        /// <param name="owner">The DPI node that owns this instance.</param>
        public DpiStatusFeedbackValue(IDpiNode owner) 
            : base(owner, PathName) {
            m_owner = owner;
        }

        /// <summary>
        /// Gets the datum for the specified value.
        /// </summary>
        /// <param name="value">The value for which the datum should be created.  Cannot be <c>null</c>.</param>
        /// <param name="utcTimeStamp">The UTC time stamp of the value.  Zero and negative values
        /// produce an undefined result.</param>
        /// <returns>A datum containing the specified value.</returns>
        public override Datum<StatusFeedback> GetData(StatusFeedback value, DateTime utcTimeStamp) {
            // The display text is "status - feedback", formatted with the current UI culture.
            return new Datum<StatusFeedback>(value,
                value.Status.ToString(CultureInfo.CurrentCulture) + " - " + value.Feedback.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
        }

        /// <summary>
        /// Gets a description of the value.
        /// </summary>
        /// <value>A <c>String</c> value containing a description of the value.
        /// Cannot be <c>null</c>.</value>
        public override String Description {
            // No description text is provided for this value.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public override Datum<StatusFeedback> Default {
            get {
                // DateTime.MinValue marks this datum as a placeholder until the first status is
                // read.
                return GetData(new StatusFeedback(), DateTime.MinValue);
            }
        }

    }
}
