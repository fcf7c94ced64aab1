using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Holds extension methods that relate to UdcProgress
    /// </summary>
    public static class ProgressExtensions
    {
        /// <summary>
        /// Link a child UdcProgress's progress to a parent UdcProgress
        /// </summary>
        /// <param name="parent">The parent progress report object</param>
        /// <param name="child">The child progress report object</param>
        public static void LinkToSingleChild(this UdcProgress parent, UdcProgress child)
        {
#pragma warning disable CC0022 // Should dispose object
            // The listener is not stored; the child's ProgressChanged subscription keeps it
            // reachable for as long as the child is.
            new SingleListener(parent, child);
#pragma warning restore CC0022 // Should dispose object
        }

        /// <summary>
        /// Split the progress of a parent object into multiple with each child having a defined scale. They'll be weighted
        /// based on the ratios of the given scales. So a scaleSet of 1, 2, 1 would be a 25%, 50%, and 25% job respectively
        /// </summary>
        /// <param name="parent">Parent progress</param>
        /// <param name="scaleSet">Given scales</param>
        /// <returns>List of progress objects in the same order as input scales</returns>
        public static IList<UdcProgress> SplitProgress(this UdcProgress parent, IEnumerable<uint> scaleSet)
        {
            var ret = new List<UdcProgress>();
#pragma warning disable CC0022 // Should dispose object
            // The listener fills ret through the out parameter, so the list created on the line
            // above is replaced, not used.
            new SplitProgressListener(parent, scaleSet, out ret);
#pragma warning restore CC0022 // Should dispose object
            return ret;
        }

        /// <summary>
        /// Split the progress of a parent object into multiple with each child being a weighted equal chunk. So a given
        /// number of parts of 4 would be 25%, 25%, 25%, 25%.
        /// </summary>
        /// <param name="parent">Parent progress</param>
        /// <param name="numberOfParts">Given scales</param>
        /// <returns>List of progress objects</returns>
        public static IList<UdcProgress> SplitProgress(this UdcProgress parent, int numberOfParts)
        {
            var ret = new List<UdcProgress>();
#pragma warning disable CC0022 // Should dispose object
            // If numberOfParts is zero or negative, the returned list is empty.
            new SplitProgressListener(parent, numberOfParts, out ret);
#pragma warning restore CC0022 // Should dispose object
            return ret;
        }

        private class SingleListener
        {
            private readonly UdcProgress m_parent;

            public SingleListener(UdcProgress parent, UdcProgress child)
            {
                m_parent = parent;
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
                child.ProgressChanged += Child_ProgressChanged;
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
            }

            public void Child_ProgressChanged(Object sender, Tuple<Double, String> e)
            {
                // Values are forwarded as they are, with no scaling, so the child's progress
                // becomes the parent's progress.
                m_parent.Report(e.Item1, e.Item2);
            }
        }

        internal class SplitProgressListener
        {
            private readonly UdcProgress m_parent;

            /// <summary>
            /// Each entry pairs a child with its weight. Entries are replaced, never mutated,
            /// because Tuple is immutable.
            /// </summary>
            private List<Tuple<UdcProgress, UInt32>> m_children = new List<Tuple<UdcProgress, UInt32>>();

            internal SplitProgressListener(UdcProgress parent, IEnumerable<UInt32> scaleSet, out List<UdcProgress> progressSet)
            {
                progressSet = new List<UdcProgress>();
                m_parent = parent;

                foreach (var scale in scaleSet)
                {
                    var progress = new UdcProgress();
                    progress.SyncProgressChanged += Child_ProgressChanged;
                    progressSet.Add(progress);

                    m_children.Add(new Tuple<UdcProgress, uint>(progress, scale));
                }
            }

#pragma warning disable CC0034 // Use expression bodied members.
            internal SplitProgressListener(UdcProgress parent, int numberOfParts, out List<UdcProgress> progressSet)
            {
                progressSet = new List<UdcProgress>();
                m_parent = parent;

                // Every part gets weight 1, so 4 parts give 25% each.
                for (var i = 0; i < numberOfParts; ++i)
                {
                    var progress = new UdcProgress();
                    progress.SyncProgressChanged += Child_ProgressChanged;
                    progressSet.Add(progress);

                    m_children.Add(new Tuple<UdcProgress, uint>(progress, 1));
                }
            }
#pragma warning restore CC0034 // Use expression bodied members.

            /// <summary>
            /// Marks a child done and spreads its unused weight over the unfinished children, so
            /// the parent's total still reaches 100%. Unknown children are ignored.
            /// </summary>
            internal void CompleteWithoutProgress(UdcProgress toComplete)
            {
                var toCompleteChild = m_children.FirstOrDefault(a => a.Item1.RefEquals(toComplete));
                if (toCompleteChild == null)
                    return;

                //get the new denominator to hook the value as a whole
                var sumNotComplete = m_children.Where(a => a.Item1.RefNotEquals(toComplete)).Select(a => a.Item2 * (1 - a.Item1.PercentDone)).Sum(a => a);
                // With no other unfinished weight there is nothing to rescale. The call with
                // newScale 0 only sets this child's weight to zero and sends no report to the
                // parent.
                if (sumNotComplete == 0)
                {
                    Child_ProgressChanged(toComplete, new Tuple<Double, String>(1, String.Empty), 0);
                    return;
                }

                // Scales 1,2,1 with all children at 0% and the first completed: sumNotComplete = 3
                // and newDenom = 4/3. The others become (UInt32)(2*4/3) = 2 and (UInt32)(1*4/3) =
                // 1, because the cast truncates.
                var newDenom = (toCompleteChild.Item2 + sumNotComplete) / sumNotComplete;
                for (var i = 0; i < m_children.Count; i++)
                {
                    var item = m_children[i];
                    if (item.Item1.RefEquals(toComplete))
                        m_children[i] = new Tuple<UdcProgress, UInt32>(toComplete, 0);
                    else
                        m_children[i] = new Tuple<UdcProgress, UInt32>(item.Item1, (UInt32)((item.Item2 * (1 - item.Item1.PercentDone) * newDenom) + (item.Item2 * item.Item1.PercentDone)));
                }

                // A null scale makes the call recompute the parent's percentage from the new
                // weights.
                Child_ProgressChanged(toComplete, new Tuple<Double, String>(1, String.Empty), null);
            }

            /// <summary>
            /// A non-null newScale only replaces the child's weight and returns without reporting
            /// to the parent.
            /// </summary>
            internal void Child_ProgressChanged(UdcProgress child, Tuple<Double, String> e, UInt32? newScale)
            {
                if (newScale.HasValue)
                {
                    for (var i = 0; i < m_children.Count; ++i)
                    {
                        if (m_children[i].Item1.RefEquals(child))
                        {
                            m_children[i] = new Tuple<UdcProgress, uint>(child, newScale.Value);
                            break;
                        }
                    }

                    return;
                }

                // The sum is a ulong so that adding many UInt32 weights cannot overflow.
                var denom = 0ul;
                var percent = 0d;

                foreach (var item in m_children)
                {
                    denom += item.Item2;
                    percent += item.Item2 * item.Item1.PercentDone;
                }

                // When there are no children or every weight is zero, the parent is reported as
                // complete.
                if (denom != 0)
                    percent /= denom;
                else
                    percent = 1;
                percent = percent.BoundTo(0, 1);

                m_parent.ChildReport(percent, e.Item2);
            }
        }
    }
}
