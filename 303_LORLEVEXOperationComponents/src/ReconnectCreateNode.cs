using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using System.Globalization;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Creates the node again, reporting the additional reset text.
    /// </summary>
    public class ReconnectCreateNode : CreateNode
    {
        public override void Run(TaskToken token)
        {
            // The two resource texts are joined with a next-line character.
            token.Progress.Report(string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}",
                Resources.Subroutine_Create_Node, '\u0085',
                Resources.AdditionalResetText));
            DoWork(token);
        }
    }
}
