/*
 * Presents a workflow without any blocking UI. The blocking properties are only stored, and each
 * input request raised on the task token is answered with a message box.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents
{
    public class BackgroundPresenter : IFrameworkPresenter
    {
        public IProcessDialog BlockingContent { get; set; }
        public BlockingType BlockingOperation { get; set; }

        /// <summary>
        /// Does nothing, because this presenter never blocks anything.
        /// </summary>
        public void ReleaseAllContent()
        {
        }

        public void SetWorkflow(IWorkflow workflow, TaskToken token)
        {
            // With a null token, input requests are not handled here.
            if (token.IsNotNull())
            {
                token.UserInput.InputRequested += UserInput_InputRequested;
            }
        }

        private void UserInput_InputRequested(object sender, TaskUserInputEventArgs e)
        {
            BasicMessageHelper.ShowMessageBox(e.InputRequest);
        }
    }
}
