using System;
using log4net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DocumentGenerator
{
    /// <summary>
    /// Reporting helpers for the document generator. Write is empty, so WriteLine and WriteHeader
    /// currently produce no output anywhere.
    /// </summary>
    internal class Reporting
    {
        static ILog _logger = LogManager.GetLogger(typeof(DocumentGeneratorPackage));
        static IVsOutputWindowPane _reportingPane = null;

        /// <summary>
        /// Cached after the first successful lookup. A null result is not cached, so each access
        /// retries until a pane is found.
        /// </summary>
        public static IVsOutputWindowPane ReportingPane
        {
            get
            {
                if (_reportingPane != null) return _reportingPane;
                return _reportingPane = GetReportingPane();
            }
        }

        /// <summary>
        /// Gets a reference to an output window pane that could be used for reporting debug messages to the user.
        /// This call should be done in the main thread of the package, because IVsOutputWindow works only
        /// in that thread.
        /// </summary>
        public static IVsOutputWindowPane GetReportingPane()
        {
            IVsOutputWindowPane pane = null;
            IVsOutputWindow output = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            if (output == null)
            {
                _logger.Error("The output window not found. Reporting will be done to the log only.");
                return null;
            }
            // Uses the IDE's General output pane. GetPane leaves pane null when that pane has not
            // been created.
            Guid paneGuid = VSConstants.GUID_OutWindowGeneralPane;
            output.GetPane(ref paneGuid, out pane);
            if (pane == null)
            {
                _logger.Error("The debug output pane not found. Reporting will be done to the log only.");
                return null;
            }
            pane.Activate();
            _logger.Error("The debug output pane is ready.");
            return pane;
        }


        private static void Write(string message)
        {
        }

        public static void WriteLine(string message)
        {
            Write(message + "\n");
        }

        public static void WriteToStatusBar(string message)
        {
        }

        public static void WriteHeader(string message)
        {
            Write("------ " + message + " ------\n");
            WriteToStatusBar(message);
        }
    }
}
