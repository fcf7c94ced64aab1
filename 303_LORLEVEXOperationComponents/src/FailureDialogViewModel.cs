/*
 * Specializes the finished dialog for failures. It uses a progress bar built with the failure
 * brush, a warning icon and the localized error text as its step name. The bar and the icon are
 * both set before ShowContent is called with the given input.
 */
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class FailureDialogViewModel : FinishedDialogViewModel
    {
        private ProcessProgressBarViewModel m_progressBar;

        public FailureDialogViewModel(FinishedMessageUserInput userInput, OperationAttributes operation, Result result) : base(operation)
        {
            m_progressBar = new ProcessProgressBarViewModel(ProgressBarColors.GetFailureBrush(), 1);

            FinishedIcon = "/LORLEVEX.OperationComponents;component/Presentation/Assets/MenuImages/WarningIcon.png";

            ShowContent(userInput);
        }

        public override string OperationStep
        {
            get
            {
                return Resources.Error;
            }
        }
        public override ProcessProgressBarViewModel ProgressBar
        {
            get
            {
                return m_progressBar;
            }
        }
        public override string FinishedIcon { get; }
    }
}
