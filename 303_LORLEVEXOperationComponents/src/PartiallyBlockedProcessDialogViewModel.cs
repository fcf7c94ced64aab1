/*
 * Shows workflow progress and any user input the running task asks for. Progress events update the
 * bar and the current step text. Input requests are stamped with the dialog's operation, pause the
 * task token and shown until their Finished signal completes, after which the token is resumed.
 * Both listeners are attached only when a token is given.
 */
namespace LORLEVEX.OperationComponents
{
    using System.Linq;
    using LORLEVEX.Utilities;

    public class PartiallyBlockedProcessDialogViewModel : ProcessDialogBase
    {
        IWorkflow m_workflow;

        ProcessProgressBarViewModel m_progressBar;

        TaskToken m_taskToken;

        public PartiallyBlockedProcessDialogViewModel(IWorkflow workflow, TaskToken token) 
            : base(workflow.OperationName)
        {
            this.m_workflow = workflow;
            this.m_progressBar = new ProcessProgressBarViewModel(ProgressBarColors.GetWorkflowBrush(), 0);
            this.m_taskToken = token;
            if (this.m_taskToken != null)
            {
                this.ProgressChangedListener();
                this.InputRequestedListener();
            }
        }

        public override string OperationStep
        {
            get
            {
                // Only the first piece of the progress description, split at newline characters,
                // is shown; a null description yields null.
                return this.m_taskToken.Progress.Description?.Split2(System.Environment.NewLine.ToCharArray(), System.StringSplitOptions.None).FirstOrDefault();
            }
        }

        public override ProcessProgressBarViewModel ProgressBar
        {
            get
            {
                return this.m_progressBar;
            }
        }

        private void InputRequestedListener()
        {
            this.m_taskToken.UserInput.InputRequested += (o, e) =>
            {
                this.HandleUserContent(e);
                this.RaisePropertyChanged(nameof(this.CurrentUserInputContent));
                
                // HandleUserContent returns at its first await, so this runs while the input is
                // still showing.
                e.WillHandleInput();
            };
        }

        private async void HandleUserContent(TaskUserInputEventArgs e)
        {
            this.SetUserInputContent(e.InputRequest as IProcessDialogUserInput);
            // The task stays paused from this point until the input signals Finished.
            this.m_taskToken.Pause = true;
            this.ShowContent(e.InputRequest);
            await e.InputRequest.Finished.WaitAsync();
            this.m_taskToken.Pause = false;
        }

        private void SetUserInputContent(IProcessDialogUserInput processDialogUserInput)
        {
            if (processDialogUserInput.IsNotNull() && processDialogUserInput is IWorkflowSpecificUserInput)
            {
                (processDialogUserInput as IWorkflowSpecificUserInput).OperationName = this.Operation;
            }
        }

        private void ProgressChangedListener()
        {
            this.m_taskToken.Progress.ProgressChanged += (e, o) =>
            {
                // The first item of the event tuple becomes the bar value, which is expected in
                // the 0 to 1 range.
                this.ProgressBar.ProgressValue = o.Item1;
                this.RaisePropertyChanged(nameof(this.OperationStep));
            };
        }
    }
}
