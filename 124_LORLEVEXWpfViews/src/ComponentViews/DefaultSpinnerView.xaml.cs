/*
 * Shows a numeric interval spinner with validation, which is the view's own binding source. The
 * constructor first resolves the interval view model, which is either an IRpiViewModel's
 * IntervalDataViewModel or the component view model itself. It then builds a validation property
 * from that model's rules and bounds. Edits pass through Interval into both the validation
 * property and the view model. Whenever the view model raises ViewModelChanged, the bounds and the
 * validation property are rebuilt and the bindings refreshed. On Loaded, the display text is set
 * from the current value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultSpinnerView
    {
        /// <summary>
        /// Validation wrapper around the interval. It is replaced whenever ViewModelChanged fires,
        /// so never cache it.
        /// </summary>
        private IValidationProperty<double?> m_interval;
        private double m_maxInterval;
        private double m_minInterval;
        /// <summary>
        /// This is null unless the component view model implements IRpiViewModel. IsFeatureEnabled
        /// and IncrementValue depend on that.
        /// </summary>
        private IRpiViewModel m_rpiViewModel;
        private bool m_isFeatureEnabled;
        private IIntervalDataViewModel m_viewModel;

        private ControlErrorMessage<double?> m_intervalErrorMessage;

        public double IncrementValue { get; private set; }

        public double? Interval
        {
            get
            {
                return m_interval.Value;
            }
            set
            {
                // Setting the same value does nothing, so no dirty mark and no notification. For
                // example, going from 10 to 20 marks the view dirty only if the view model is not
                // already dirty, then validates, copies the error state and writes 20 to the view
                // model.
                if (m_interval.Value != value)
                {
                    if (!m_viewModel.IsDirty())
                    {
                        PropertyDirty();
                    }

                    m_interval.Value = value;
                    m_viewModel.HasValidationErrors = m_interval.HasErrors;
                    m_viewModel.Interval = value;

                    RaisePropertyChanged("Interval");
                }
            }
        }

        public string IntervalDisplayValue { get; set; }

        public string IntervalErrorMessage
        {
            get
            {
                return m_intervalErrorMessage.ErrorMessage;
            }

            set
            {
                m_intervalErrorMessage.ErrorMessage = value;
            }
        }

        public bool IsIntervalFocused
        {
            get
            {
                return m_interval.IsFocused;
            }

            set
            {
                m_interval.IsFocused = value;
            }
        }

        public ushort MaximumPrecision
        {
            get
            {
                return m_viewModel.MaximumPrecision;
            }
        }

        public double MaxInterval
        {
            get
            {
                return m_maxInterval;
            }
        }

        public ushort MinimumPrecision
        {
            get
            {
                return m_viewModel.MinimumPrecision;
            }
        }

        public double MinInterval
        {
            get
            {
                return m_minInterval;
            }
        }

        public bool IsFeatureEnabled
        {
            get
            {
                // With an RPI view model the flag is read live from it. Otherwise the stored field
                // is used, which setup fixes at true.
                return m_rpiViewModel != null ? m_rpiViewModel.IsFeatureEnabled : m_isFeatureEnabled;
            }

            private set
            {
                m_isFeatureEnabled = value;
                RaisePropertyChanged("IsFeatureEnabled");
            }
        }

        public bool IsRpiReadOnly
        {
            get
            {
                return !IsFeatureEnabled;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSpinnerView"/> class.
        /// </summary>
        /// <param name="componentViewModel">The visual model for this component.</param>
        /// <param name="eventScopes">Contains information regarding the scopes associated with this presentation layer.</param>
        /// <param name="frameworkModalEventScope">Dialog Event Scope.</param>
        public DefaultSpinnerView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // This runs before InitializeComponent, so IncrementValue and the feature flag are set
            // before the XAML loads.
            var viewModel = RpiViewModelSetUp(componentViewModel);

            InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            Loaded += DefaultSpinnerView_Loaded;

            m_viewModel = viewModel;
            DataContext = this;

            // The view starts read-only, so HasValidationErrors reports false until something
            // clears IsReadOnly.
            IsReadOnly = true;

            var rules = viewModel.Rules;
            m_minInterval = m_viewModel.MinInterval;
            m_maxInterval = m_viewModel.MaxInterval;

            // The last argument, false, is passed to CreateNewProperty unchanged here and again
            // when the property is rebuilt in ViewModelChanged.
            m_interval = CreateNewProperty<double?>("Interval", value =>
            {
                m_viewModel.Interval = value;
            }, rules, m_viewModel.Interval, false);

            m_intervalErrorMessage = m_interval.AddControlErrorRule(errorMessage => new Result(
                "log text",
                Properties.Resources.Validation_Header_RPI,
                errorMessage));

            m_viewModel.ViewModelChanged += ViewModelChanged;
        }

        /// <summary>
        /// Repeats the constructor's rule and bounds setup, so a view model whose limits change
        /// gets a fresh validation property. The old error message object is dropped along with it.
        /// </summary>
        private void ViewModelChanged(object sender, EventArgs e)
        {
            var rules = m_viewModel.Rules;
            m_minInterval = m_viewModel.MinInterval;
            m_maxInterval = m_viewModel.MaxInterval;

            m_interval = CreateNewProperty<double?>("Interval", value =>
            {
                m_viewModel.Interval = value;
            }, rules, m_viewModel.Interval, false);

            m_intervalErrorMessage = m_interval.AddControlErrorRule(errorMessage => new Result(
                "log text",
                Properties.Resources.Validation_Header_RPI,
                errorMessage));

            RaisePropertyChanged("Interval");
            RaisePropertyChanged("IsFeatureEnabled");
            RaisePropertyChanged("IsRpiReadOnly");

        }

        /// <summary>
        /// Builds the default spinner view.
        /// </summary>
        /// <param name="componentViewModel">The visual model for this component.</param>
        /// <param name="eventScopes">Contains information regarding the scopes associated with this presentation layer.</param>
        /// <param name="frameworkModalEventScope">Dialog Event Scope.</param>
        /// <returns>The default spinner view.</returns>
        public static UserControl BuildDefaultSpinnerView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultSpinnerView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

        private void DefaultSpinnerView_Loaded(object sender, RoutedEventArgs e)
        {
            // When errors are pending, the view model's value is pushed back through the Interval
            // setter and shown with a plain ToString. Otherwise the current value is formatted
            // with the current culture. A null value shows an empty box.
            if (!string.IsNullOrEmpty(IntervalErrorMessage) || m_viewModel.HasValidationErrors)
            {
                Interval = m_viewModel.Interval;
                IntervalDisplayValue = m_viewModel.Interval != null ? m_viewModel.Interval.ToString() : string.Empty;
                RaisePropertyChanged("Interval");
                RaisePropertyChanged("IntervalDisplayValue");

            }
            else
            {
                IntervalDisplayValue = Interval != null ? Interval.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
                RaisePropertyChanged("IntervalDisplayValue");
            }
        }

        private IIntervalDataViewModel RpiViewModelSetUp(IComponentViewModel componentViewModel)
        {
            if (componentViewModel is IRpiViewModel)
            {
                m_rpiViewModel = (IRpiViewModel) componentViewModel;
                IncrementValue = m_rpiViewModel.RpiIncrementValue;
                IsFeatureEnabled = m_rpiViewModel.IsFeatureEnabled;

                return (m_rpiViewModel.IntervalDataViewModel);
            }
            IncrementValue = 1;
            IsFeatureEnabled = true;
            return (IIntervalDataViewModel) componentViewModel;
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <returns>The string.</returns>
        private string GetErrorMessage()
        {
            // An existing validation message wins. Otherwise the bound that was crossed is named.
            // For example, with a maximum of 1000 and an interval of 1500, the message is the
            // NoGreaterThan text followed by 1000. A null interval fails the greater-than test, so
            // it gets the NoLessThan text.
            if (m_intervalErrorMessage.ErrorMessage != String.Empty)
            {
                return (m_intervalErrorMessage.ErrorMessage);
            }

            if (Interval > m_maxInterval)
            {
                return Properties.Resources.Validation_Message_RPI_NoGreaterThan + m_maxInterval;
            }
            else
            {
                return Properties.Resources.Validation_Message_RPI_NoLessThan + m_minInterval;
            }
        }

        /// <summary>
        /// Determines whether the action holds any validation errors.
        /// </summary>
        /// <returns>True if ReadOnly has errors.</returns>
        public bool ReadOnlyHasErrors()
        {
            // Checks only the view model's flag and ignores the control's error message.
            if(m_viewModel.HasValidationErrors)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether there are any valiation errors in the current UI.
        /// </summary>
        /// <returns>True if the editable view has errors.</returns>
        public override bool HasValidationErrors()
        {
            // A read-only view always reports no errors. An editable one reports errors if the
            // control shows a message or the view model flags any.
            if (IsReadOnly == false)
            {
                if (string.IsNullOrEmpty(IntervalErrorMessage) == true
                    && m_viewModel.HasValidationErrors == false)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the focus to the interval spinner.
        /// </summary>
        public override void SetFocus()
        {
            IsIntervalFocused = true;
            RaisePropertyChanged("IsIntervalFocused");
        }
    }
}
