namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// This class creates a <b>ControlErrorMessage</b> object which can be used
    /// to add a error rule to an existing <b>IValidationProperty</b> 
    /// object in order to link the control to the main Validation Framework.
    /// </summary>
    /// <typeparam name="T">The object type of the Control's Property.</typeparam>
    public class ControlErrorMessage<T>
    {
        readonly IValidationProperty<T> m_property;

        /// <summary>
        /// The property is required, because every change to ErrorMessage triggers its validation.
        /// </summary>
        public ControlErrorMessage(IValidationProperty<T> property)
        {
            Guard.ArgumentNotNull(property, "property");

            m_property = property;
        }

        string m_errorMessage = string.Empty;
        public string ErrorMessage
        {
            get
            {
                return this.m_errorMessage;
            }
            set
            {
                // Setting the same text again returns early, so it does not trigger a new
                // validation pass.
                if (value == this.m_errorMessage) return;

                this.m_errorMessage = value;

                m_property.PerformValidation(ValidationOptionsExtended.Current);
            }
        }
    }
}
