namespace LORLEVEX.OperationComponents
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;

    /// <summary>
    /// The View Model For the ProcessDialog.
    /// </summary>
    public abstract class ProcessDialogBase : NotifyPropertyChanged, IProcessDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessDialogBase" /> class.
        /// </summary>
        /// <param name="operation">The operation.</param>
        public ProcessDialogBase(OperationAttributes operation)
        {
            // The localised name is captured once, so later culture changes do not affect it.
            this.Operation = operation;
            this.OperationString = operation.ToLocalString();
        }
        
        /// <summary>
        /// Gets the current user input prompt content to show.
        /// If this returns null then no user input should be shown, otherwise we need to wait
        /// for the user input to be completed.
        /// </summary>
        public ITaskUserInput CurrentUserInputContent { get; private set; }

        /// <summary>
        /// Gets the Operation as a string.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        public string OperationString { get; }

        /// <summary>
        /// Gets the current operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        public OperationAttributes Operation { get; }
        public abstract ProcessProgressBarViewModel ProgressBar { get; }

        public abstract string OperationStep { get; }
        /// <summary>
        /// Shows the content.
        /// </summary>
        /// <param name="processUserInput">The process user input.</param>
        public async void ShowContent(ITaskUserInput processUserInput)
        {
            this.CurrentUserInputContent = processUserInput;
            this.RaisePropertyChanged(nameof(CurrentUserInputContent));
            await this.CurrentUserInputContent.Finished.WaitAsync();
            this.CurrentUserInputContent = null;
            this.RaisePropertyChanged(nameof(CurrentUserInputContent));
        }
    }

    /// <summary>
    /// The View Model To The Abstract Processing Dialog.
    /// </summary>
    /// <seealso cref="ProcessDialogBase" />
    public class ProcessDialogViewModel : ProcessDialogBase
    {
        /// <summary>
        /// The workflow that we are currently presenting.
        /// </summary>
        IWorkflow m_workflow;

        /// <summary>
        /// The task token used to change the state of the task.
        /// </summary>
        TaskToken m_taskToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessDialogViewModel" /> class.
        /// </summary>
        /// <param name="workflow">The workflow.</param>
        /// <param name="token">The token.</param>
        public ProcessDialogViewModel(IWorkflow workflow, TaskToken token) : base(workflow.OperationName)
        {
            m_workflow = workflow;
            m_taskToken = token;
            m_progressBar = new ProcessProgressBarViewModel(ProgressBarColors.GetWorkflowBrush(), 0);
            Cancel = new RelayCommand(CancelWorkflow);
            // Without a token, no listeners are attached. IsProgressSpinnerPaused and
            // OperationStep still dereference the token and would throw.
            if(this.m_taskToken != null)
            {
                this.ProgressChangedListener();
                this.InputRequestedListener();
            }
        }

        /// <summary>
        /// Gets the command that'll cancel the current operation.
        /// </summary>
        /// <value>
        /// The command that'll cancel the current operation.
        /// </value>
        public ICommand Cancel { get; private set; }
        /// <summary>
        /// Gets a value indicating whether the progress spinner is paused.
        /// </summary>
        public bool IsProgressSpinnerPaused
        {
            get
            {
                return this.m_taskToken.Pause;
            }
        }

        /// <summary>
        /// The progress bar view model.
        /// </summary>
        ProcessProgressBarViewModel m_progressBar;

        public override string OperationStep
        {
            get
            {
                // Only the first line of the progress description is shown as the current step.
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

        /// <summary>
        /// Creates a listener for the user input requests of the worker.
        /// </summary>
        private void InputRequestedListener()
        {
            this.m_taskToken.UserInput.InputRequested += (o, e) =>
            {
                this.HandleUserContent(e);
                this.RaisePropertyChanged(nameof(this.IsProgressSpinnerPaused));

                // Signals that this dialog takes over the request once it is shown.
                e.WillHandleInput();
            };
        }

        private void HandleUserContent(TaskUserInputEventArgs e)
        {
            // ShowContent does not block, so Pause is reset right away. The pause only spans the
            // synchronous part of showing the prompt.
            this.m_taskToken.Pause = true;
            this.SetUserInputContent(e.InputRequest as IProcessDialogUserInput);
            this.ShowContent(e.InputRequest);
            this.m_taskToken.Pause = false;
        }

        private void SetUserInputContent(IProcessDialogUserInput processDialogUserInput)
        {
            // Workflow-specific inputs receive the operation before being shown, because
            // MergeDifferencesViewModel builds its texts from it.
            if (processDialogUserInput.IsNotNull() && processDialogUserInput is IWorkflowSpecificUserInput)
            {
                (processDialogUserInput as IWorkflowSpecificUserInput).OperationName = this.Operation;
            }
        }

        private void ProgressChangedListener()
        {
            this.m_taskToken.Progress.ProgressChanged += (e, o) =>
                                            {
                                                // Item1 is the fraction in the range 0 to 1 that the
                                                // progress bar expects.
                                                this.ProgressBar.ProgressValue = o.Item1;
                                                this.RaisePropertyChanged(nameof(this.OperationStep));
                                            };
        }

        public void CancelWorkflow(object obj)
        {
            // Pausing while the confirmation is open keeps the worker from advancing. Answering No
            // resumes it.
            m_taskToken.Pause = true;
            this.RaisePropertyChanged(nameof(this.IsProgressSpinnerPaused));
            if(this.ShowCancelMessageBox() == MessageInputButtons.Yes)
            {
                this.m_taskToken.Cancel();
            }
            else
            {
                m_taskToken.Pause = false;
            }
        }

        private Image GetCancelImage()
        {
            // The information icon signals a harmless cancel, and the warning icon signals one
            // that may leave the device in an unsafe state.
            return this.m_workflow.WorkflowConfiguration.CancelInfo.CanCancelSafely ?
                SystemIcons.Information.ToBitmap() : SystemIcons.Warning.ToBitmap();
        }

        private MessageInputButtons ShowCancelMessageBox()
        {
            ImageStringMessage message = new ImageStringMessage(
                Properties.Resources.Cancel_Header,
                string.Empty,
                MessageInputButtonData.GetYesNo())
            {
                Message = string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.Cancel_Body,
                this.m_workflow.WorkflowConfiguration.CancelInfo.CancelMessage,
                this.Operation),
                MaxWidth = Properties.Resources.CancelMessageBox_Width,
                Image = this.GetCancelImage(),
            };

            // Response is read after this returns, which relies on the message box being modal.
            BasicMessageHelper.ShowMessageBox(
                message);

            return message.Response;
        }
    }
}
