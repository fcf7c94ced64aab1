using System.ComponentModel;

namespace RADrvWizardControls
{
    public partial class ParameterComboBox : IAuxiliaryError
    {
        private string auxiliaryError;

        /// <summary>An error the page sets beside the box's own check; shown while the choice is
        /// legal.</summary>
        [DefaultValue(null)]
        public string AuxiliaryError
        {
            get { return auxiliaryError; }
            set
            {
                auxiliaryError = value;
                if (IsHandleCreated) IsValid();
            }
        }
    }
}
