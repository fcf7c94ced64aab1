namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// Not scoped, so every subscriber receives it whichever window sent it.
    /// </summary>
    public class SubmitButtonEventArgs
    {
        /// <summary>
        /// Is button enabled? From Device Wizard to enable the submit button on ping page
        /// </summary>
        public bool IsButtonEnabled { get; set; }
    }
}
