namespace LORLEVEX.OperationComponents
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Input;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;

    /// <summary>
    /// User input that shows a finishing message with a single button.
    /// </summary>
    public class FinishedMessageUserInput : ProcessDialogUserInput, IFinishedMessageUserInput
    {
        /// <summary>
        /// The message shown when finished.
        /// </summary>
        string m_finishMessage;

        /// <summary>
        /// The command executed by the button.
        /// </summary>
        ICommand m_finishCommand;

        /// <summary>
        /// The listed solutions, or null when there are none.
        /// </summary>
        string m_solutionText;

        /// <summary>
        /// Initializes a new instance of the <see cref="FinishedMessageUserInput" /> class from a result.
        /// </summary>
        /// <param name="result">The result whose message and solutions are shown.</param>
        /// <param name="desiredCommand">The user input raised by the button.</param>
        /// <param name="buttonText">The button text.</param>
        public FinishedMessageUserInput(Result result, UserInput desiredCommand, string buttonText)
            : this(result.Message, desiredCommand, buttonText)
        {
            // Each solution becomes a tab-indented bulleted line, for example "\t• Reconnect"
            // followed by a newline.
            var solutions = new StringBuilder();
            foreach (string solution in result.Solutions)
            {
                solutions.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}{2}", "\t• ", solution, Environment.NewLine);
            }

            // Null rather than an empty string when there are no solutions, so the view can hide
            // the solutions area.
            m_solutionText = solutions.Length == 0 ? null : solutions.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FinishedMessageUserInput" /> class.
        /// </summary>
        /// <param name="finishMessage">The message shown when finished.</param>
        /// <param name="desiredCommand">The user input raised by the button.</param>
        /// <param name="buttonText">The button text.</param>
        public FinishedMessageUserInput(string finishMessage, UserInput desiredCommand, string buttonText)
        {
            m_finishMessage = finishMessage;
            ButtonText = buttonText;
            // The button raises the chosen UserInput, so the same type can finish or cancel a
            // workflow.
            m_finishCommand = new RelayCommand(e => ProcessUserInput(desiredCommand));
        }

        /// <summary>
        /// Gets the message shown when finished.
        /// </summary>
        public string FinishMessage
        {
            get
            {
                return m_finishMessage;
            }
        }

        /// <summary>
        /// Gets the command executed by the button.
        /// </summary>
        public ICommand FinishCommard
        {
            get
            {
                return m_finishCommand;
            }
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        public string ButtonText { get; }

        /// <summary>
        /// Gets the listed solutions.
        /// </summary>
        public string SolutionText
        {
            get
            {
                return m_solutionText;
            }
        }
    }
}
