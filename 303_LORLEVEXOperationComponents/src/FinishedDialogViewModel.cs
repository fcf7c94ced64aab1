namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Abstract View Model For The Finish Dialog.
    /// </summary>
    /// <seealso cref="ProcessDialogBase" />
    public abstract class FinishedDialogViewModel : ProcessDialogBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinishedDialogViewModel" /> class.
        /// </summary>
        /// <param name="operation">The operation.</param>
        public FinishedDialogViewModel(OperationAttributes operation) : base(operation)
        {
        }

        /// <summary>
        /// Gets the image to show in the finished dialog.
        /// </summary>
        /// <value>
        /// The finished icon.
        /// </value>
        public abstract string FinishedIcon { get; }
    }
}
