using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using System.Globalization;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Tries again to create the node from the previous connection, reporting the additional reset text.
    /// </summary>
    public class ReconnectTryCreateFromPreviousConnection : TryCreateFromPreviousConnection
    {
        public override void Run(TaskToken token)
        {
            // Joins the step text and the reset text with a next-line character, as
            // ReconnectCreateNode does.
            token.Progress.Report(string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}",
                Resources.Subroutine_TryCreateFromPreviousConnection, '\u0085',
                Resources.AdditionalResetText));
            DoWork(token);
        }
    }
}
