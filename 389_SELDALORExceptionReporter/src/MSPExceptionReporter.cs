using System.Collections.Generic;
using System.Linq;
using SELDALOR.MSP.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.ExceptionReporter
{
    /// <summary>
    /// Reports module support package failures: each exception and its inner exceptions become
    /// messages of the exception's type in the MSP output pane (the pane title given, or the MSP
    /// pane when it is empty).
    /// </summary>
    public sealed class MSPExceptionReporter : IExceptionReporter
    {
        private static readonly MSPExceptionReporter instance = new MSPExceptionReporter();

        private MSPExceptionReporter() { }

        public static MSPExceptionReporter Instance
        {
            get { return instance; }
        }

        public void Report(string paneTitle, CCWException exception)
        {
            Report(paneTitle, new[] { exception });
        }

        public void Report(string paneTitle, IEnumerable<CCWException> exceptions)
        {
            var title = string.IsNullOrEmpty(paneTitle) ? ModuleMSPRes.MSPOutputPaneTitle : paneTitle;
            MessageReporter.Instance.Report(title, exceptions.SelectMany(ToMessages).ToList());
        }

        private static IEnumerable<OutputMessage> ToMessages(CCWException exception)
        {
            for (System.Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                yield return new OutputMessage(ex.Message.TrimEnd(), exception.Type);
            }
        }
    }
}
