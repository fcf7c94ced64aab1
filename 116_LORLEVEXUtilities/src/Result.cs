using log4net;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Text;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A data structure that consists of a header, a message, and helpful logging data. Typically used 
    /// to return useful structured data in response to calls that may not go completly as planned.
    /// Used to give richer detail about failed activities, such as a write to file that failed.
    /// </summary>
    [DebuggerDisplay("{AsString}")]
    public class Result
    {
        /// <summary>
        /// Stays null unless a caller or the full constructor sets it; consumers must handle a
        /// missing link.
        /// </summary>
        private ResultLink m_helpResultLink = null;

        /// <summary>
        /// Backs DebuggerDisplay, so the debugger shows the same "Error: header" text as ToString.
        /// </summary>
        private string AsString { get { return ToString(); } }

        /// <summary>
        /// Header text, ideally to be passed to a GUI dialog box
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Result",
            Justification = "This class is about \"Results\", so this is legit")]
        public string Header
        {
            [DebuggerStepThrough]
            get
            {
                return m_header;
            }
            [DebuggerStepThrough]
            set
            {
                // Null is stored as empty, so Header is never null and callers can read it without
                // a null check.
                if (value.IsNull())
                {
                    value = String.Empty;
                }
                m_header = value;
            }
        }

        /// <summary>
        /// A link, wrapped in a helpful description of the link.
        /// </summary>
        public ResultLink HelpResultLink
        {
            get { return m_helpResultLink; }
            set { m_helpResultLink = value; }
        }

        /// <summary>
        /// Longer description, ideally to be passed in a GUI dialog box along with the header
        /// </summary>
        public string Message
        {
            [DebuggerStepThrough]
            get
            {
                return m_message;
            }
            [DebuggerStepThrough]
            set
            {
                // Same rule as Header: null becomes empty, so Message is never null.
                if (value.IsNull())
                {
                    value = String.Empty;
                }
                m_message = value;
            }
        }

        /// <summary>
        /// Accumulates source locations, free text and exception dumps, one entry per line; written
        /// out last by WriteLoggingMessage.
        /// </summary>
        private StringBuilder m_logInfo = new StringBuilder();
        private List<string> m_causes = new List<string>();
        private List<string> m_solutions = new List<string>();

        /// <summary>
        /// Explanation of why this error was encountered, ex: A program of this nature is too dangerous to 
        /// run on a Windows Vista machine.
        /// </summary>
        public List<string> Causes
        {
            [DebuggerStepThrough]
            get
            {
                // Returns the live list, not a copy; callers may add causes directly and
                // PrependInfo inserts into it.
                return m_causes;
            }
        }

        /// <summary>
        /// Explanation of possible solutions, ex: Perform a system restore to set the machine to a stable state,
        /// then manually reapply changes.
        /// </summary>
        public List<string> Solutions
        {
            [DebuggerStepThrough]
            get
            {
                // Returns the live list, not a copy; ExceptionResult adds its suggestions through
                // this getter.
                return m_solutions;
            }
        }

        private string m_message = String.Empty;
        private string m_header = String.Empty;

        static Result()
        {
            // Registers ResultRenderer once per AppDomain, before any Result exists, so log4net
            // formats Result objects through WriteLoggingMessage instead of plain ToString.
            LogManager.GetRepository(Log.RepositoryName).RendererMap.Put(typeof(Result), new ResultRenderer());

			// Makes threads created later default to this thread's culture and UI culture, so text
			// built on worker threads matches the thread that first touched Result.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// Constructor that also allow a derived class call this class with a partial message
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        protected Result(string logInfo)
        {
            // Adds only the given text, with no caller location; for derived classes that add
            // their own location.
            AppendLogInfo(logInfo);
        }

        /// <summary>
        /// Constructor that also allow a derived class call this class with a partial message, placing 
        /// SourceLineNumber, SourceFilePath, and MemberName in logInfo using the static Create function.
        /// </summary>
        /// <param name="logInfo">Nullable description of immediate reason for Result</param>
        /// <param name="sourceLineNumber">Line number Create was called from</param>
        /// <param name="sourceFilePath">File path to code Create was called from</param>
        /// <param name="memberName">Member name of class Create was called from</param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        public Result(string logInfo, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
        {
            // The compiler fills in the caller's line, file and member, so the log starts with
            // where the Result was created, followed by logInfo.
            this.AppendLog(logInfo, sourceLineNumber, sourceFilePath, memberName);
        }

        /// <summary>
        /// Constructor introducing the fields of the error info, placing 
        /// SourceLineNumber, SourceFilePath, and MemberName in logInfo using the static Create function.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        public Result(string logInfo, string headerText, string messageText, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
            : this(logInfo, sourceLineNumber, sourceFilePath, memberName)
        {
            Header = headerText;
            Message = messageText;
        }

        /// <summary>
        /// Constructor introducing the fields of the error info with header only, placing 
        /// SourceLineNumber, SourceFilePath, and MemberName in logInfo using the static Create function.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        public Result(string logInfo, string headerText, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
            : this(logInfo, sourceLineNumber, sourceFilePath, memberName)
        {
            Header = headerText;
        }

        public Result(string logInfo, string headerText, string messageText, IEnumerable<string> causes,
            [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
            : this(logInfo, headerText, messageText, causes, null, sourceLineNumber, sourceFilePath, memberName)
        {
        }

        /// <summary>
        /// Constructor introducing all fields of error info, note this only takes string literal args, 
        /// placing SourceLineNumber, SourceFilePath, and MemberName in logInfo using the static Create function.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        public Result(string logInfo, string headerText, string messageText, IEnumerable<string> causes, IEnumerable<string> solutions,
            [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
            : this(logInfo, sourceLineNumber, sourceFilePath, memberName)
        {
            Header = headerText;
            Message = messageText;
            if (causes != null)
            {
                // A null causes sequence is skipped rather than throwing; the list simply stays
                // empty.
                m_causes.AddRange(causes);
            }
            if (solutions != null)
            {
                m_solutions.AddRange(solutions);
            }
        }

        /// <summary>
        /// Constructor introducing all fields of error info, note this only takes string literal args, 
        /// placing SourceLineNumber, SourceFilePath, and MemberName in logInfo using the static Create function.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        public Result(string logInfo, string headerText, string messageText, IEnumerable<string> causes, IEnumerable<string> solutions, ResultLink helpLink,
            [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
            : this(logInfo, sourceLineNumber, sourceFilePath, memberName)
        {
            Header = headerText;
            Message = messageText;
            // May be null; the link stays unset in that case.
            HelpResultLink = helpLink;
            if (causes != null)
            {
                m_causes.AddRange(causes);
            }
            if (solutions != null)
            {
                m_solutions.AddRange(solutions);
            }
        }

        /// <summary>
        /// Gets a no error info, sentinel value
        /// </summary>
        [ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        [DebuggerStepThrough]
        public static Result GetSuccessResult()
        {
            // Success is represented by null, not an object. Every check must use IsSuccess or a
            // null test, and calling members on a success result throws NullReferenceException.
            return null;
        }

        /// <summary>
        /// Gets a cancel error info, sentinel value
        /// </summary>
        [DebuggerStepThrough]
        public static Result GetCancelResult()
        {
            // A new instance on every call, so cancel is detected by type (IsCancel), never by
            // reference.
            return new CancelResult();
        }

        /// <summary>
        /// Operator "or" with logic of if info1 is  null, return info2, else return info1
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates",
            Justification = "Named alternates are garbage")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed",
            Justification = "Caller _should_ be identified without resorting to declaring default params, because this is optional; however ambiguity _can_ cause issues here, so specifialized members explicitly defining ids are used")]
        public static Result operator |(Result result1, Result result2)
        {
            // this follows `boolean or' semantics, because I'm assuming the common use case is for, essentially, validaiton, ie. Result = a | b | c | d

            // t      t      t
            // err1   t      err1
            // t      err2   err2
            // err1   err2   err1
            // cancel cancel cancel

            if(result1.IsSuccess())
            {
                // Success on the left yields the right side unchanged, so success | success stays
                // null.
                return result2;
            }
            if(result2.IsSuccess())
            {
                return result1;
            }
            // Between two failures a cancel on the right wins, so a later cancel overrides an
            // earlier error. Otherwise the first error is kept, e.g. err1 | err2 gives err1.
            if(result2.IsCancel())
            {
                return result2;
            }
            return result1;
        }

        /// <summary>
        /// Directory of log error messages viable from LORLEVEX.Utilities
        /// </summary>
        public static string LogDirectory
        {
            get
            {
                // Only works if the repository is a log4net Hierarchy with a root appender named
                // "RollingFile"; any other setup yields an empty string.
                Hierarchy hierarchy = LogManager.GetRepository(LORLEVEX.Utilities.Logging.Log.RepositoryName) as Hierarchy;
                log4net.Appender.RollingFileAppender rollingFileAppender = null;

                if (hierarchy != null)
                {
                    rollingFileAppender = hierarchy.Root.GetAppender("RollingFile") as log4net.Appender.RollingFileAppender;
                }

                if (rollingFileAppender != null)
                {
                    // Relative appender paths resolve against the current directory, so the result
                    // is always an absolute directory path.
                    FileInfo fileInfo = new FileInfo(rollingFileAppender.File);
                    if (fileInfo != null)
                    {
                        return fileInfo.Directory.FullName;
                    }
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Preppends the Code File Name, Line Number and Function Name to the log description
        /// </summary>
        /// <param name="logInfo"></param>
        /// <param name="sourceLineNumber"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="memberName"></param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "logInfo",
            Justification = "This param is just a bit of additional text for the log.")]
        public void AppendLog(string logInfo, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
        {
            // The location line comes first so every log entry reads "where" before "what".
            AppendLogInfo(sourceLineNumber, sourceFilePath, memberName);
            AppendLogInfo(logInfo);
        }
        /// <summary>
        /// Preppends the Code File Name, Line Number and Function Name to the log description
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sourceLineNumber"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="memberName"></param>
        public void AppendLog(Exception e, [CallerLineNumber]int sourceLineNumber = 0, [CallerFilePath]string sourceFilePath = "", [CallerMemberName]string memberName = "")
        {
            // Same order as the string overload: location first, then the exception dump.
            AppendLogInfo(sourceLineNumber, sourceFilePath, memberName);
            AppendLogInfo(e);
        }

        /// <summary>
		/// Preppends the Code File Name, Line Number and Function Name to the log description
		/// </summary>
        /// <param name="sourceLineNumber"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="memberName"></param>
        protected void AppendLogInfo(int sourceLineNumber, string sourceFilePath, string memberName)
        {
            // CallerFilePath and CallerMemberName are non-null when compiler-filled; the guard
            // covers explicit null arguments.
            if (sourceFilePath.IsNull())
            {
                sourceFilePath = string.Empty;
            }
            if (memberName.IsNull())
            {
                memberName = string.Empty;
            }

            // Invariant culture keeps the line number free of culture-specific digit grouping,
            // e.g. "line #1234".
            string message = string.Format(CultureInfo.InvariantCulture, "Error from \"{0}\" in \"{1}\", line #{2}", memberName, sourceFilePath, sourceLineNumber);

            // A newline is added only between entries, so the log never starts with a blank line.
            if (m_logInfo.Length > 0)
            {
                m_logInfo.AppendLine();
            }
            m_logInfo.Append(message);
        }

        protected void AppendLogInfo(string logInfo)
        {
            // Null and empty text are dropped, so the empty string ExceptionResult passes to the
            // base constructor adds nothing.
            if (!string.IsNullOrEmpty(logInfo))
            {
                if (m_logInfo.Length > 0)
                {
                    m_logInfo.AppendLine();
                }
                m_logInfo.Append(logInfo);
            }
        }

        protected void AppendLogInfo(Exception e)
        {
            // The StringWriter writes straight into m_logInfo, so the exception text is appended
            // in place. No separator is added first, which is why the location line follows the
            // dump in ExceptionResult.
            AppendExceptionInfo(new StringWriter(m_logInfo, CultureInfo.InvariantCulture), e);
        }

        protected static void AppendExceptionInfo(TextWriter writer, Exception e)
        {
            if (e.IsNull())
            {
                return;
            }

            // The dump format is: type, message, optional HRESULT, tab-indented stack trace, then
            // inner exceptions recursively down the whole chain.
            writer.WriteLine("Exception: " + e.GetType().Name + " - " + e.Message);
            // HResult of zero is left out to avoid a meaningless line.
            if (e.HResult != 0)
            {
                writer.WriteLine("\tHResult = " + e.HResult.ToHexString());
            }
            if (e.StackTrace.IsNotNull())
            {
                writer.WriteLine("\tStack Trace: ");
                // Indents each stack frame after the first so the trace reads as one block under
                // its heading.
                writer.WriteLine(e.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t"));
            }
            if (e.InnerException.IsNotNull())
            {
                writer.WriteLine("Inner Exception:");
                AppendExceptionInfo(writer, e.InnerException);
            }
        }

        /// <summary>
        /// Override log message provider, creates a standard formatted message string for logging. You may
        /// override this function to provide a custom text formatting.
        /// </summary>
        /// <param name="writer">Stream to output error message information</param>
        public virtual void WriteLoggingMessage(TextWriter writer)
        {
            // Empty header or message lines are skipped. A blank line always separates them from
            // the log detail.
            if (Header.HasContent())
            {
                writer.WriteLine(Header);
            }
            if (Message.HasContent())
            {
                // Embedded newlines are rewritten to the writer's own newline so the output has
                // consistent line endings.
                writer.WriteLine(Message.Replace(Environment.NewLine, writer.NewLine));
            }
            writer.WriteLine();
            writer.Write(m_logInfo.ToString().Replace(Environment.NewLine, writer.NewLine));
        }

        /// <summary>
        /// Override function that throws exception based on error type. Defaults to throwing 
        /// an UdcException wrapping the ResultInfo.
        /// </summary>
        protected internal virtual void ThrowException()
        {
            // Base failures surface as UdcException carrying this Result; GetAsResult unwraps it
            // back to the same object.
            throw new UdcException(this);
        }

        public override string ToString()
        {
            // Called for success too only via a non-null reference; success itself is null, so the
            // renderer handles it separately.
            return "Error: " + Header;
        }

        /// <summary>
        /// Inserts log info, header, message, and possible causes and solutions in the front of
        /// the lists on this object
        /// </summary>
        public void PrependInfo(Result info)
        {
            // Throws NullReferenceException if info is success (null); callers must pass a
            // failure.
            if (info.m_logInfo.Length > 0)
            {
                // m_logInfo is the only thing that uses a string builder, so we use a quick insert
                m_logInfo.Insert(0, info.m_logInfo.ToString());
            }

            // The existing header wins; info's header is used only when this one is empty.
            if (Header.IsNullOrEmpty())
            {
                Header = info.Header;
            }

            if (info.Message.IsNullOrEmpty() == false)
            {
                if (Message.IsNullOrEmpty())
                {
                    Message = info.Message;
                }
                else
                {
                    // Both messages are kept, info's first, e.g. "outer" and "inner" give
                    // "outer\r\ninner" on Windows.
                    Message = info.Message + Environment.NewLine + Message;
                }
            }

            if (info.Causes.Count > 0)
            {
                // Info's causes go first, keeping their order, ahead of this object's own.
                Causes.InsertRange(0, info.Causes);
            }

            if (info.Solutions.Count > 0)
            {
                Solutions.InsertRange(0, info.Solutions);
            }
        }
    }
}
