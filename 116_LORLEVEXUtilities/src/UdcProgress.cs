using System;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A System.IProgress implementation that allows for children progress objects to represent their progress.
    /// </summary>
    public class UdcProgress : IProgress<Tuple<double, string>>
    {
        /// <summary>
        /// The main thread invoker
        /// </summary>
        private IThreadInvoker m_mainInvoker;

        /// <summary>
        /// The top-level description.  Top-level denotes a description that doesn't have
        /// any children progress reporting anything.
        /// </summary>
        private string m_lineDescription;

        /// <summary>
        /// For IProgress's interface compatibility.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        void IProgress<Tuple<double, string>>.Report(Tuple<double, string> value)
        {
            this.Report(value.Item1, value.Item2);
        }

        /// <summary>
        /// The event based interface.
        /// </summary>
        public event EventHandler<Tuple<double, string>> ProgressChanged;

        /// <summary>
        /// An event that dispatches the progress.  The callback is in the same thread 
        /// that called Report.  Allows the progress reciver to change the scale of this object or provide a way to force a 100% complete report.
        /// </summary>
        internal event Action<UdcProgress, Tuple<double, string>, uint?> SyncProgressChanged;

        /// <summary>
        /// The percentage of the job completed thus far.
        /// </summary>
        public double PercentDone { get; private set; }

        /// <summary>
        /// Description of the job.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The main thread invoker
        /// </summary>
        public IThreadInvoker MainInvoker
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_mainInvoker;
            }
            set
            {
                if (value.IsNull())
                {
                    value = AsyncInvoker.Instance;
                }

                m_mainInvoker = value;
            }
        }

        /// <summary>
        /// Create a new progress object.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public UdcProgress()
        {
            // Takes ThreadInvoker.Current at construction. ProgressChanged is posted through that
            // invoker.
            m_mainInvoker = ThreadInvoker.Current;
        }

        /// <summary>
        /// Create a progress that reports through the main invoker.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public UdcProgress(IThreadInvoker mainInvoker)
        {
            // Set through the property so that a null invoker becomes AsyncInvoker.
            this.MainInvoker = mainInvoker;
        }

        /// <summary>
        /// Report progress to all listeners
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void Report(string description)
        {
            // Keeps the last percentage and changes only the description.
            Report(PercentDone, description);
        }

        /// <summary>
        /// Report progress to all listeners
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void Report(double percentDone)
        {
            // A null description leaves Description as it is, but listeners receive null in the
            // tuple.
            Report(percentDone, null);
        }

        /// <summary>
        /// Report progress to all listeners
        /// </summary>
        public void Report(double percentDone, string description)
        {
            // Bounded to the 0.0 to 1.0 range before it is stored or sent.
            percentDone = Math2.BoundTo(percentDone, 0.0, 1.0);

            PercentDone = percentDone;

            if(description.IsNotNull())
            {
                Description = description;
                // m_lineDescription keeps only this object's own line, so later child text is
                // appended to it and never to earlier child text.
                m_lineDescription = description;
            }

            var tuple = new Tuple<double, string>(percentDone, description);

            // Asynchronously tell container progress
            m_mainInvoker.BeginThreadInvoke(ProgressChanged, this, tuple);

            // Inform parent progress synchronously
            var sync = SyncProgressChanged;

            if (sync.IsNotNull())
            {
                // A null scale tells the parent that this is a plain progress update, not a scale
                // change.
                sync(this, tuple, null);
            }
        }

        /// <summary>
        /// Report progress to the parent progress
        /// </summary>
        public void ChildReport(double percentDone, string childDescriptions)
        {
            // Defaults to the last combined text, so a null childDescriptions sends the current
            // description again unchanged.
            string description = Description;

            // Always report percent done.
            PercentDone = percentDone;

            if (childDescriptions.IsNotNull())
            {
                // Child text that is only whitespace clears the child lines and leaves this
                // object's own line.
                if (String.IsNullOrWhiteSpace(childDescriptions))
                {
                    description = m_lineDescription;
                }
                else if (m_lineDescription.HasContent())
                {
                    // For example, "Installing" plus the child text "Copying a.dll" gives
                    // "Installing" and "Copying a.dll" on two lines. TaskUpdateData splits the
                    // first line back out.
                    description = m_lineDescription + Environment.NewLine + childDescriptions;
                }
                else
                {
                    description = childDescriptions;
                }

                Description = description;
            }

            var tuple = new Tuple<double, string>(percentDone, description);

            // Asynchronously tell container progress
            m_mainInvoker.BeginThreadInvoke(ProgressChanged, this, tuple);

            // Inform parent progress synchronously
            var sync = SyncProgressChanged;

            if(sync.IsNotNull())
            {
                sync(this, tuple, null);
            }
        }

        /// <summary>
        /// Change the scale of this object.
        /// </summary>
        public void ChangeScale(uint newScale)
        {
            var tuple = new Tuple<double, string>(PercentDone, Description);

            // Inform parent progress synchronously
            var sync = SyncProgressChanged;

            if(sync.IsNotNull())
            {
                // Only the synchronous parent listeners hear about a scale change. ProgressChanged
                // is not raised.
                sync(this, tuple, newScale);
            }
        }

        /// <summary>
        /// Call in the context of the SplitProgressReporter to indicate that this progress
        /// is completed without progress.  It will clear the progress if this is child
        /// progress.
        /// </summary>
        public void CompleteWithoutProgress()
        {
            // Inform parent progress synchronously
            var sync = SyncProgressChanged;

            // With no parent listener, completion is a plain report at 100%.
            if(sync.IsNull())
            {
                Report(1.0);
                return;
            }

            // Find the split progress if it exists.
            var reporter = sync.GetInvocationList().FirstOrDefault()?.Target as ProgressExtensions.SplitProgressListener;

            if(reporter.IsNull())
            {
                Report(1.0);
                return;
            }

            reporter.CompleteWithoutProgress(this);
        }
    }
}
