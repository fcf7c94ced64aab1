namespace LORLEVEX.OperationComponents
{
    using LORLEVEX.Utilities;

    /// <summary>
    /// The View Model For The Success Dialog.
    /// </summary>
    /// <seealso cref="FinishedDialogViewModel" />
    public class SuccessDialogViewModel : FinishedDialogViewModel
    {
        /// <summary>
        /// Success state: a full bar in the success brush and a single Finish prompt shown at once.
        /// </summary>
        ProcessProgressBarViewModel m_progressBar;
        /// <summary>
        /// Initializes a new instance of the <see cref="SuccessDialogViewModel" /> class.
        /// </summary>
        /// <param name="userInput">The user input.</param>
        /// <param name="workflow">The workflow.</param>
        /// <param name="additionalMessage">The message appended to the success message.</param>
        public SuccessDialogViewModel(ITaskUserInput userInput, OperationAttributes workflow, string additionalMessage)
            : base(workflow)
        {
            m_progressBar = new ProcessProgressBarViewModel(ProgressBarColors.GetSuccessBrush(), 1);
            FinishedIcon = "/LORLEVEX.OperationComponents;component/Presentation/View/StatusOK_32x.png";
            var message = string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.Operation_Success, 
                workflow.ToLocalString());
            // An empty extra message adds nothing. A null one is not equal to string.Empty, so it
            // appends two newlines followed by nothing.
            if (additionalMessage != string.Empty)
            {
                message += System.Environment.NewLine + System.Environment.NewLine + additionalMessage;
            }

            this.ShowContent(
                    new FinishedMessageUserInput(message, UserInput.Finish, Properties.Resources.Button_Finish));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuccessDialogViewModel" /> class.
        /// </summary>
        /// <param name="userInput">The user input.</param>
        /// <param name="workflow">The workflow.</param>
        public SuccessDialogViewModel(ITaskUserInput userInput, OperationAttributes workflow)
            : this(userInput, workflow, string.Empty)
        {
        }

        /// <summary>
        /// Gets the operation step.
        /// </summary>
        public override string OperationStep
        {
            get
            {
                return Properties.Resources.Completed;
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
        /// Gets the image to show in the finished dialog.
        /// </summary>
        /// <value>
        /// The finished icon.
        /// </value>
        public override string FinishedIcon
        {
            get;
        }
    }
}
