/*
 * Wraps an integer spinner around a decimal-spinner view model. The constructor copies the minimum
 * and maximum from the view model, then builds a validated "SpinnerValue" property seeded with the
 * view model's value, whose change callback writes back to the view model, and attaches an error
 * rule to it. The control is its own DataContext. When the view model signals a change while
 * reporting itself disabled, the value resets to 0. HasValidationErrors runs full validation and
 * also fails when the last accepted value was flagged null.
 */
using System;
using System.Linq;
using System.Windows;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.WPF;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.WpfUtilities;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultDecimalSpinnerView.xaml
    /// </summary>
    public partial class DefaultDecimalSpinnerView : ComponentUserControl
    {
        /// <summary>
        /// Validated backing store for SpinnerValue; it stays null until SetSpinnerProperties
        /// creates it in the constructor.
        /// </summary>
        IValidationProperty<int> m_spinnerValue;
        int m_maximum;
        double m_minimum;
        IDefaultDecimalSpinnerViewModel m_viewModel;
        bool m_isSpinnerEnabled;
        readonly ControlErrorMessage<int> m_errorMessage;
        /// <summary>
        /// Set by CheckForNullValue on each accepted SpinnerValue write; HasValidationErrors treats
        /// true as an error even when validation passes.
        /// </summary>
        bool m_isValueNull;

        public int SpinnerValue
        {
            get { return m_spinnerValue.Value; }
            set
            {
                // Equal values skip the view model write and PropertyDirty, so re-setting the
                // current number does not mark the view dirty.
                if (m_spinnerValue.Value != value)
                {
                    m_spinnerValue.Value = value;
                    CheckForNullValue(value);
                    // The view model is written here directly as well as through the callback
                    // given to CreateNewProperty.
                    m_viewModel.Value = value;

                    PropertyDirty();
                }
            }
        }

        public string SpinnerDisplayValue { get; set; }

        public string SpinnerErrorMessage
        {
            get { return m_errorMessage.ErrorMessage; }
            set { m_errorMessage.ErrorMessage = value; }
        }

        public bool IsSpinnerFocused
        {
            get { return m_spinnerValue.IsFocused; }
            set { m_spinnerValue.IsFocused = value; }
        }

        public double Maximum
        {
            get { return m_maximum; }
        }

        public double Minimum
        {
            get { return m_minimum; }
        }

        public bool IsSpinnerEnabled
        {
            // Reads the view model's IsEnabled on every get, so raising the notification is enough
            // for bindings to see a new state.
            get { return m_viewModel.IsEnabled; }
            private set
            {
                m_isSpinnerEnabled = value;
                RaisePropertyChanged("IsSpinnerEnabled");
            }
        }

        public DefaultDecimalSpinnerView(IDefaultDecimalSpinnerViewModel viewModel)
        {

            InitializeComponent();

            m_viewModel = viewModel;

            m_viewModel.ViewModelChanged += ViewModelChangedEvent;

            // The control is its own binding source, so the XAML binds to SpinnerValue, Maximum,
            // Minimum and the other properties here.
            DataContext = this;

            // Must run before the error rule below, because AddControlErrorRule is called on the
            // m_spinnerValue this method creates.
            SetSpinnerProperties();

            // The rule wraps each error message in a Result under the spinner invalid-value
            // header; the returned object backs SpinnerErrorMessage.
            m_errorMessage = m_spinnerValue.AddControlErrorRule(
                (string errorMessage) => new LORLEVEX.Utilities.Result("log text", LORLEVEX.WpfViews.Properties.Resources.Validation_Header_Spinner_InvalidValue, errorMessage));
        }

        private void CheckForNullValue(int? value)
        {
            if (value == null)
            {
                m_isValueNull = true;
                return;
            }
            m_isValueNull = false;
        }

        private void SetSpinnerProperties()
        {
            var rules = m_viewModel.Rules;

            // Minimum and maximum are read once here; ViewModelChangedEvent does not re-read them.
            m_minimum = m_viewModel.Minimum;
            m_maximum = m_viewModel.Maximum;

            // The name matches the public SpinnerValue property, and validation uses the view
            // model's Rules and starts from its current Value.
            m_spinnerValue = this.CreateNewProperty<int>("SpinnerValue", (value) =>
            {
                m_viewModel.Value = value;
                return;
            }, rules, m_viewModel.Value, false);
        }

        private void ViewModelChangedEvent(object sender, EventArgs e)
        {
            // A disabled view model forces the value to 0; if it is already 0, the setter's
            // equality check makes this a no-op.
            if (IsSpinnerEnabled == false)
            {
                SpinnerValue = 0;
            }

            RaisePropertyChanged("IsSpinnerEnabled");
        }

        public override bool HasValidationErrors()
        {
            // Validation is skipped only when the view is both read-only and disabled.
            if (IsReadOnly == false || IsEnabled == true)
            {
                m_spinnerValue.PerformValidation(ValidationOptionsExtended.Full);
                if (m_spinnerValue.HasErrors == false)
                {
                    // Example: validation passes but m_isValueNull is true, so the result is still
                    // true.
                    if (m_isValueNull == true)
                    {
                        return true;
                    }
                    return false;
                }
                return m_spinnerValue.HasErrors;
            }
            return false;
        }

        public override void SetFocus()
        {
            IsSpinnerFocused = true;

            // The notification lets the binding on IsSpinnerFocused push focus to the control.
            RaisePropertyChanged("IsSpinnerFocused");
        }
    }
}
