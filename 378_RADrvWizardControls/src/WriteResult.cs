using System.Collections;

namespace RADrvWizardControls
{
    /// <summary>
    /// Outcome of writing one or more parameters to the drive. Results add up with +, so a page
    /// can gather the writes of all its controls.
    /// </summary>
    public partial class WriteResult
    {
        /// <summary>Messages, one per failed write.</summary>
        public ArrayList Errors = new ArrayList();

        /// <summary>Number of writes that the drive refused.</summary>
        public int MajorErrorCount;

        /// <summary>Number of writes made.</summary>
        public int WriteCount;

        public bool HasMajorErrors
        {
            get { return MajorErrorCount > 0; }
        }

        /// <summary>True when any message was reported, minor ones included.</summary>
        public bool HasAnyErrors
        {
            get { return MajorErrorCount > 0 || Errors.Count > 0; }
        }

        public static WriteResult operator +(WriteResult a, WriteResult b)
        {
            WriteResult sum = new WriteResult();
            foreach (WriteResult r in new[] { a, b })
            {
                if (r == null) continue;
                sum.Errors.AddRange(r.Errors);
                sum.MajorErrorCount += r.MajorErrorCount;
                sum.WriteCount += r.WriteCount;
            }
            return sum;
        }
    }
}
