using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Exception report interface class.
    /// </summary>
    public interface IExceptionReporter
    {
        /// <summary>
        /// Report CCWexcception
        /// </summary>
        /// <param name="paneTitle">pane title</param>
        /// <param name="exception">connnected compones workbench exception</param>
        void Report(string paneTitle, CCWException exception);

        /// <summary>
        /// Report a list of CCWexception
        /// </summary>
        /// <param name="paneTitle">pane title</param>
        /// <param name="exceptions">a list of connnected compones 
        /// workbench exception</param>
        void Report(string paneTitle, IEnumerable<CCWException> exceptions);
    }
}
