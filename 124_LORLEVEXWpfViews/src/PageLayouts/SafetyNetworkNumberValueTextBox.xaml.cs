/*
 * Text-box control that edits a safety network number through a validating property over an
 * EditSNNViewModel. Values typed in pass through that property, which writes them to the view
 * model. View-model change events copy the number back into the property. The host can request
 * full validation and focus through the base-class overrides.
 */
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayouts
{
    /// <summary>
    /// Interaction logic for SafetyNetworkNumberValueTextBox.xaml
    /// </summary>
    public partial class SafetyNetworkNumberValueTextBox : ComponentUserControl
    {
        private EditSNNViewModel m_viewModel;
        private IValidationProperty<string> m_safetyNetworkNumber;
        private bool m_isSafetyNetworkNumberFocused;
        
        public SafetyNetworkNumberValueTextBox(EditSNNViewModel viewModel)
        {
            InitializeComponent();
            m_viewModel = viewModel;

            // property returns the dotted quad string for the SafetyNetworkNumber
            m_safetyNetworkNumber = CreateNewProperty(
                    "SafetyNetworkNumber",
                    (value) => { m_viewModel.SafetyNetworkNumber = value; },
                    m_viewModel.Rules,
                    m_viewModel.SafetyNetworkNumber, 
                    false);

            // This keeps the validating property in step when the number changes elsewhere, such
            // as after generate or paste.
            m_viewModel.PropertyChanged += ViewModel_PropertyChanged;
            // The DataContext is the control itself, so the XAML binds to SafetyNetworkNumber and
            // IsSafetyNetworkNumberFocused here, not to the view model.
            DataContext = this;
        }

        public static UserControl BuildSafetyNetworkNumberView(EditSNNViewModel viewModel)
        {
            return new SafetyNetworkNumberValueTextBox(viewModel);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SafetyNetworkNumber":
                    // Only this property is synced; other names from the view model are ignored.
                    SafetyNetworkNumber = m_viewModel.SafetyNetworkNumber;
                    break;

            }
        }

        /// <summary>
        /// the input string, intended to display a dotted quad value 
        /// </summary>
        public string SafetyNetworkNumber
        {
            // The getter reads the view model, while the setter writes through the validating
            // property, whose setter lambda passes the value on to the view model.
            get { return m_viewModel.SafetyNetworkNumber; }
            set 
            {
                m_safetyNetworkNumber.Value = value;
                RaisePropertyChanged("SafetyNetworkNumber");
            }
        }

        /// <summary>
        /// used to control whether we are focued on the text box or not
        /// </summary>
        public bool IsSafetyNetworkNumberFocused
        {
            get { return m_isSafetyNetworkNumberFocused; }
            set
            {
                m_isSafetyNetworkNumberFocused = value;
                RaisePropertyChanged("IsSafetyNetworkNumberFocused");
            }
        }

        public override bool HasValidationErrors()
        {
            // Full validation runs first so that HasErrors reflects the current value, not the
            // last partial check.
            m_safetyNetworkNumber.PerformValidation(ValidationOptionsExtended.Full);
            return HasErrors;
        }

        public override void SetFocus()
        {
            // Focus is requested only by raising the change on this bound flag. It is never reset
            // to false here.
            IsSafetyNetworkNumberFocused = true;
        }
        
    }
}
