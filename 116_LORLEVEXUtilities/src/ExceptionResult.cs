using System;
using System.Globalization;
using System.Runtime.ExceptionServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Result type that also holds and rethrows an encountered exception
    /// </summary>
    public sealed class ExceptionResult : Result
    {
        /// <summary>
        /// Exception that the Result was gathered from
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Constructs an exception result from an exception
        /// </summary>
        internal ExceptionResult(Exception e, int sourceLineNumber = 0, string sourceFilePath = "", string memberName = "") : base("")
        {
            if (e.IsNull())
            {
                // A null exception is rejected here; GetAsResult handles null by returning success
                // before reaching this.
                throw new ArgumentNullException("e");
            }

            // The exception dump goes first; the creation location follows it, labelled when a
            // stack trace exists.
            AppendLogInfo(e);
            if (e.StackTrace.HasContent())
            {
                AppendLogInfo("Result made at: ");
            }
            base.AppendLogInfo(sourceLineNumber, sourceFilePath, memberName);

            Exception = e;

            // Exception results always suggest saving the log by default.
            this.ShowSaveLog(true);

            Header = Properties.Resources.ExceptionHeader;
            Message = Properties.Resources.ExceptionMsg;
            Solutions.Add(Properties.Resources.RestartApp);
            Solutions.Add(Properties.Resources.RestartComputer);
            // ContactTechSupport is a format string that takes UsTechSupport as its {0} argument.
            Solutions.Add(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ContactTechSupport, Properties.Resources.UsTechSupport));
        }

        /// <summary>
        /// Rethrows the exception that this result was created from.
        /// </summary>
        protected internal override void ThrowException()
        {
            // Rethrows the original exception keeping its original stack trace, instead of
            // wrapping it.
            ExceptionDispatchInfo.Capture(Exception).Throw();
        }
    }
}
