namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// This object encapsulates the start and stop time for a given borrow as well as the associated feature name
    /// and acquired context object. It should be the only entity concerned with making sure the correct feature name
    /// is returned when the borrow "expires".
    /// </summary>
    public class BorrowInfo
    {
        /// <summary>
        /// Set only in the constructor and exposed read-only, so an instance never changes after
        /// creation.
        /// </summary>
        private string featureName;
        private long startTime;
        private long endTime;
        private BorrowContext context;

    /// <summary>
    /// Public accessor for the feature name
    /// </summary>
        public string FeatureName
        {
            get { return featureName; }
        }

    /// <summary>
    /// Start time for the borrow
    /// </summary>
        public long StartTime
        {
            get { return startTime; }
        }

    /// <summary>
    /// The end (i.e. return) time for the borrow
    /// </summary>
        public long EndTime
        {
            get { return endTime; }
        }

    /// <summary>
    /// The acquired context object
    /// </summary>
        public BorrowContext Context
        {
            get { return context; }
        }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="featureName"></param>
    /// <param name="startTime"></param>
    /// <param name="endTime"></param>
    /// <param name="context"></param>
        public BorrowInfo(string featureName, long startTime, long endTime, BorrowContext context)
        {
            // No argument is checked, so a null feature name or context is stored as given. The
            // times are kept exactly as passed, with no ordering check between start and end.
            this.featureName = featureName;
            this.startTime = startTime;
            this.endTime = endTime;
            this.context = context;
        }
    }
}
