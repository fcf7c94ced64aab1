/*
 * Wraps log4net behind level methods that prefix each message with the caller's member, file and
 * line, filled in by compiler caller attributes. A static constructor runs once before any use: it
 * creates a private repository, publishes the log file path as a global context property, and
 * configures the repository from an XML file under the machine-wide application data folder.
 * GetLogger builds a Log around a named logger from that repository; each level method builds its
 * text through RenderMessageAndCallerInfo and hands it to that logger. The *Format overloads run
 * string.Format first, defaulting to the invariant culture.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using log4net;
using log4net.Config;
using log4net.ObjectRenderer;
using log4net.Repository;
using log4net.Util;

namespace LORLEVEX.Utilities.Logging
{
    public class Log
    {
        /// <summary>
        /// Private so instances come only from the GetLogger factories; the logger is always taken
        /// from the private repository, never log4net's default one.
        /// </summary>
        private Log(string name)
        {
            m_logger = LogManager.GetLogger(s_repositoryName, name);
        }

        /// <summary>
        /// Each call returns a new wrapper, but log4net returns the same underlying logger for the
        /// same name within a repository, so wrappers sharing a name share levels and appenders.
        /// </summary>
        public static Log GetLogger(string name)
        {
            return new Log(name);
        }

        /// <summary>
        /// Uses the assembly of the code that called this method, so Logger.Instance, created in
        /// this assembly, logs under this assembly's simple name.
        /// </summary>
        public static Log GetLogger()
        {
            string assemblyName = Assembly.GetCallingAssembly().GetName().Name;

            return new Log(assemblyName);
        }

        /// <summary>
        /// System.Text.StringBuilder gives "System.Text.StringBuilder"; a type with no namespace
        /// gives ".Name", since concatenating null adds nothing, and a generic type keeps its arity
        /// suffix, as in "List`1".
        /// </summary>
        public static Log GetLogger(Type type)
        {
            string loggerName = type.Namespace + "." + type.Name;

            return new Log(loggerName);
        }

        /// <summary>
        /// Set once in the constructor; every level method and Is*Enabled property forwards to it.
        /// </summary>
        private ILog m_logger;

        /// <summary>
        /// Passing the exception separately, rather than inside message, lets log4net record it
        /// with the logging event alongside the rendered text.
        /// </summary>
        public void Debug(
            object message,
            Exception exception,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
           )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Debug(renderedMessage, exception);
        }

        /// <summary>
        /// The compiler fills the caller values at the call site; a caller that passes them
        /// explicitly changes the reported location to whatever it passes.
        /// </summary>
        public void Debug(
            object message,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Debug(renderedMessage);
        }

        /// <summary>
        /// The message and caller line are built before log4net checks the level, so for costly
        /// arguments callers can test IsDebugEnabled first. A null args array or a placeholder
        /// beyond args throws from string.Format to the caller instead of logging.
        /// </summary>
        public void DebugFormat(
            IFormatProvider provider,
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
           )
        {
            string formattedMessage = string.Format(provider, format, args);
            string renderedMessage = RenderMessageAndCallerInfo(formattedMessage, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Debug(renderedMessage);
        }

        /// <summary>
        /// Forwards the caller values explicitly; letting the inner overload fill them would report
        /// this method and this file instead of the real call site.
        /// </summary>
        public void DebugFormat(
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
            )
        {
            this.DebugFormat(CultureInfo.InvariantCulture, format, args, sourceLineNumber, sourceFilePath, memberName);
        }

        public void Error(object message, Exception exception,
                          [CallerLineNumber] int sourceLineNumber = 0,
                          [CallerFilePath] string sourceFilePath = "",
                          [CallerMemberName] string memberName = "")
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Error(renderedMessage, exception);
        }

        public void Error(object message,
                          [CallerLineNumber] int sourceLineNumber = 0,
                          [CallerFilePath] string sourceFilePath = "",
                          [CallerMemberName] string memberName = "")
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Error(renderedMessage);
        }

        /// <summary>
        /// Formatting happens before the level check here as well; a null provider makes
        /// string.Format use the current culture.
        /// </summary>
        public void ErrorFormat(
            IFormatProvider provider,
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
            )
        {
            string formattedMessage = string.Format(provider, format, args);
            string renderedMessage = RenderMessageAndCallerInfo(formattedMessage, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Error(renderedMessage);
        }

        /// <summary>
        /// The invariant culture keeps numbers in the text the same whatever the machine's culture,
        /// for example 1.5 rather than 1,5.
        /// </summary>
        public void ErrorFormat(string format,
                                object[] args,
                                [CallerLineNumber] int sourceLineNumber = 0,
                                [CallerFilePath] string sourceFilePath = "",
                                [CallerMemberName] string memberName = ""
            )
        {
            this.ErrorFormat(CultureInfo.InvariantCulture, format, args, sourceLineNumber, sourceFilePath, memberName);
        }

        public void Fatal(object message, Exception exception,
                          [CallerLineNumber] int sourceLineNumber = 0,
                          [CallerFilePath] string sourceFilePath = "",
                          [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Fatal(renderedMessage, exception);
        }

        public void Fatal(object message,
                          [CallerLineNumber] int sourceLineNumber = 0,
                          [CallerFilePath] string sourceFilePath = "",
                          [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Fatal(renderedMessage);
        }

        public void FatalFormat(
            IFormatProvider provider,
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
            )
        {
            string formattedMessage = string.Format(provider, format, args);
            string renderedMessage = RenderMessageAndCallerInfo(formattedMessage, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Fatal(renderedMessage);
        }

        public void FatalFormat(string format,
                                object[] args,
                                [CallerLineNumber] int sourceLineNumber = 0,
                                [CallerFilePath] string sourceFilePath = "",
                                [CallerMemberName] string memberName = ""
            )
        {
            this.FatalFormat(CultureInfo.InvariantCulture, format, args, sourceLineNumber, sourceFilePath, memberName);
        }

        /// <summary>
        /// Info, Warn, Error and Fatal differ only in which log4net level method receives the
        /// rendered text.
        /// </summary>
        public void Info(object message, Exception exception,
                         [CallerLineNumber] int sourceLineNumber = 0,
                         [CallerFilePath] string sourceFilePath = "",
                         [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Info(renderedMessage, exception);
        }

        public void Info(object message,
                         [CallerLineNumber] int sourceLineNumber = 0,
                         [CallerFilePath] string sourceFilePath = "",
                         [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Info(renderedMessage);
        }

        public void InfoFormat(
            IFormatProvider provider,
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
           )
        {
            string formattedMessage = string.Format(provider, format, args);
            string renderedMessage = RenderMessageAndCallerInfo(formattedMessage, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Info(renderedMessage);
        }

        public void InfoFormat(string format,
                               object[] args,
                               [CallerLineNumber] int sourceLineNumber = 0,
                               [CallerFilePath] string sourceFilePath = "",
                               [CallerMemberName] string memberName = ""
            )
        {
            this.InfoFormat(CultureInfo.InvariantCulture, format, args, sourceLineNumber, sourceFilePath, memberName);
        }

        /// <summary>
        /// Lets other code reach the same repository through LogManager.GetRepository;
        /// DebuggerStepThrough keeps the debugger from stepping into this getter.
        /// </summary>
        public static string RepositoryName { [DebuggerStepThrough] get { return s_repositoryName; } }

        /// <summary>
        /// These reflect the levels loaded from the XML file and let callers skip costly message
        /// building, since the level methods do all their string work before log4net filters.
        /// </summary>
        public bool IsDebugEnabled { get { return m_logger.IsDebugEnabled; } }

        public bool IsErrorEnabled { get { return m_logger.IsErrorEnabled; } }

        public bool IsFatalEnabled { get { return m_logger.IsFatalEnabled; } }

        public bool IsInfoEnabled { get { return m_logger.IsInfoEnabled; } }

        public bool IsWarnEnabled { get { return m_logger.IsWarnEnabled; } }

        public void Warn(object message, Exception exception,
                         [CallerLineNumber] int sourceLineNumber = 0,
                         [CallerFilePath] string sourceFilePath = "",
                         [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Warn(renderedMessage, exception);
        }

        public void Warn(object message,
                         [CallerLineNumber] int sourceLineNumber = 0,
                         [CallerFilePath] string sourceFilePath = "",
                         [CallerMemberName] string memberName = ""
            )
        {
            string renderedMessage = RenderMessageAndCallerInfo(message, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Warn(renderedMessage);
        }

        public void WarnFormat(
            IFormatProvider provider,
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
           )
        {
            string formattedMessage = string.Format(provider, format, args);
            string renderedMessage = RenderMessageAndCallerInfo(formattedMessage, sourceLineNumber, sourceFilePath, memberName);
            m_logger.Warn(renderedMessage);
        }

        public void WarnFormat(
            string format,
            object[] args,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
            )
        {
            this.WarnFormat(CultureInfo.InvariantCulture, format, args, sourceLineNumber, sourceFilePath, memberName);
        }

        /// <summary>
        /// All loggers and the renderer map come from this one named repository, so configuration
        /// applied to log4net's default repository does not reach them.
        /// </summary>
        private const string s_repositoryName = "___UDC___";

        private static readonly ILoggerRepository s_repository;

        /// <summary>
        /// Runs once, before the first use of Log; if any step throws, the type stays unusable and
        /// every later access raises TypeInitializationException.
        /// </summary>
        static Log()
        {
            // log4net throws if a repository with this name already exists, so creating it must
            // happen only here.
            s_repository = LogManager.CreateRepository(s_repositoryName);
            
            // the RendererMap is attached to the repository
            s_Renderer = LogManager.GetRepository(s_repositoryName).RendererMap;
            // Programmatically set the log path, which will then be used in the configuration file.
            string commonApplicationData = System.Environment.GetFolderPath(
                                               System.Environment.SpecialFolder.CommonApplicationData);
            // The path is only computed and published; no directory or file is created at this
            // point.
            string logFilePath = Path.Combine(commonApplicationData, @"Fenlevio\IDF\Log\LORLEVEX.Logging.log");
            // Must be set before Configure below so the property already exists when the XML
            // configuration sets up its appenders.
            GlobalContext.Properties["UDC_LogPath"] = logFilePath;

            FileInfo configFileInfo = new FileInfo(
                Path.Combine(commonApplicationData, @"Fenlevio\IDF\LORLEVEX.Logging.Config.xml"));
            // Applies the XML only to the private repository, so the loggers later handed out by
            // GetLogger use these settings.
            XmlConfigurator.Configure(s_repository, configFileInfo);
        }


        /// <summary>
        /// Renders the message and information about the call site code that creates this message.
        /// </summary>
        private static string RenderMessageAndCallerInfo(object message,
                                                         [CallerLineNumber] int sourceLineNumber = 0,
                                                         [CallerFilePath] string sourceFilePath = "",
                                                         [CallerMemberName] string memberName = ""
                                                         )
        {
            StringBuilder sb = new StringBuilder();
            // Looks the repository up by name on every call; it is the same repository whose map
            // s_Renderer holds, so renderers registered there apply to logged messages as well.
            RendererMap renderer = LogManager.GetRepository(s_repositoryName).RendererMap;

            // Call site information.
            sb.AppendLine(RenderCallerInfo(sourceLineNumber, sourceFilePath, memberName));
            // Then the caller's logging message data
            sb.Append(renderer.FindAndRender(message));

            return sb.ToString();
        }

        /// <summary>
        /// Renders information about the originating point for this log entry.
        /// </summary>
        /// <param name="sourceLineNumber">The source line number.</param>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="memberName">Name of the member within the source file.</param>
        private static string RenderCallerInfo(int sourceLineNumber, string sourceFilePath, string memberName)
        {
            // Null strings become empty, so the quotes in the output then enclose nothing.
            if (sourceFilePath.IsNull()) sourceFilePath = string.Empty;
            if (memberName.IsNull()) memberName = string.Empty;
            string renderedString = string.Format(CultureInfo.InvariantCulture, "From \"{0}\" in \"{1}\", line #{2}",
                                                  memberName, sourceFilePath, sourceLineNumber);
            return renderedString;
        }

        /// <summary>
        /// Taken from the repository in the static constructor and shared by both Render overloads
        /// across all instances.
        /// </summary>
        private static readonly RendererMap s_Renderer;
        /// <summary>
        /// Renders obj with the repository's renderer map, giving the same text the logger would
        /// write for it without logging anything.
        /// </summary>
        public string Render(Object obj)
        {
            return s_Renderer.FindAndRender(obj);
        }

        /// <summary>
        /// Writes the rendering to the given writer instead of returning it, avoiding an extra
        /// string when building larger text.
        /// </summary>
        public void Render(Object obj, TextWriter writer)
        {
            s_Renderer.FindAndRender(obj, writer);
        }
    }
}
