/*
 * Presents one safety connection for display and editing by wrapping an ISafetyConnection together
 * with a DefaultRpiViewModel built from the connection's requested packet interval. Reaction limit
 * and maximum network delay are formatted as millisecond strings. The RPI spinner is built on
 * demand and is read-only when the connection reports a fixed-RPI reason. Model changes and
 * interval edits are passed on as property-change notifications so that bindings refresh, and
 * submit, load and dirty queries all go through the RPI view model.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System;

namespace LORLEVEX.WpfViews
{
    public class SafetyConnectionViewModel : NotifyPropertyChanged, IRpiConnectionViewModel, IDataPageLayoutViewModel, IPageLayoutViewModel, IDirtyState, ISafetyConnectionViewModel
    {
        private Guid m_frameworkModalEventScope;

        private ISafetyConnection m_connection;
        private DefaultRpiViewModel m_defaultRpiViewModel;

        public ISafetyConnection Connection
        {
            get { return m_connection; }
        }

        /// <summary>
        /// True only when FixedRPIReason is exactly the empty string.
        /// </summary>
        public bool IsRpiSpinnerAvailable
        {
            get
            {
                return FixedRPIReason.Equals(string.Empty);
            }
        }

        public string ReactionLimit
        {
            get
            {
                double val = ConvertToMillisecondsForDisplay(m_connection.ReactionLimit.Value);

                // N1 with the invariant culture gives one decimal place and comma group
                // separators. For example, a raw value of 12345678 converts to 12345.6 and is
                // shown as "12,345.6".
                return val.ToString("N1", CultureInfo.InvariantCulture);
            }
        }

        public string MaxNetworkDelay
        {
            get
            {
                if (m_connection.MaxObservedNetworkDelay.IsNull())
                {
                    // Placeholder text used when the connection holds no observed delay value.
                    return "??";
                }

                double val = ConvertToMillisecondsForDisplay(m_connection.MaxObservedNetworkDelay.Value);

                return val.ToString("N1", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default RPI view model.
        /// </summary>
        /// <value>
        /// The default RPI view model.
        /// </value>
        public DefaultRpiViewModel DefaultRpiViewModel
        {
            get
            {
                return m_defaultRpiViewModel;
            }
        }
        public ComponentUserControl RpiSpinner
        {
            get
            {
                if (m_defaultRpiViewModel.IsNull())
                {
                    return null;
                }
                // Each read builds a new DefaultSpinnerView over the shared RPI view model, and
                // that view is read-only whenever a fixed-RPI reason is present.
                if (IsRpiSpinnerAvailable)
                {
                    return LoadSafetyRpiView(m_defaultRpiViewModel, false);
                }
                return LoadSafetyRpiView(m_defaultRpiViewModel, true);
            }
        }

        public string FixedRPIReason
        {
            get { return m_connection.FixedRPIReason; }
        }

        public string Name { get; private set; }

        public double RpiSpinnerMin { get; private set; }

        public double RpiSpinnerMax { get; private set; }

        public ICommand ResetCommand { get; private set; }

        public ICommand EditCommand { get; private set; }

        public SafetyConnectionViewModel(ISafetyConnection connection, Guid frameworkModalEventScope, ICommand editCommand)
        {
            // The RPI view model is created and loaded from the model before the connection is
            // stored and its ModelChanged handler attached.
            m_defaultRpiViewModel = new DefaultRpiViewModel(connection.RequestedPacketInterval);
            m_defaultRpiViewModel.RetrieveFromModel();

            m_connection = connection;
            m_connection.ModelChanged += ModelChangedHandler;

            Name = m_connection.NameText;
            // The spinner bounds are read once, here, from the interval data and are not refreshed
            // when the model changes.
            RpiSpinnerMin = m_connection.RequestedPacketInterval.IntervalData.MinInterval;
            RpiSpinnerMax = m_connection.RequestedPacketInterval.IntervalData.MaxInterval;

            m_frameworkModalEventScope = frameworkModalEventScope;

            ResetCommand = new RelayCommand(ResetMaxNetworkDelay, CanReset);
            EditCommand = editCommand;

            m_defaultRpiViewModel.IntervalDataViewModel.PropertyChanged += IntervalDataViewModel_PropertyChanged;
        }
        
        private bool CanReset(object obj)
        {
            return m_connection.IsResetEnabled;
        }

        /// <summary>
        /// Re-raises each interval-data property change under the same name on this object. An
        /// Interval change also re-raises ReactionLimit, so its text is read again.
        /// </summary>
        private void IntervalDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            if (e.PropertyName == "Interval")
            {
                RaisePropertyChanged("ReactionLimit");
            }
        }
        
        private void ResetMaxNetworkDelay(object obj)
        {
            if (m_connection.IsNotNull())
            {
                m_connection.ResetMaxNetworkDelay();
                // After the reset on the connection, MaxNetworkDelay is re-raised so the display
                // reads the delay again.
                RaisePropertyChanged("MaxNetworkDelay");
            }
        }

        private DefaultSpinnerView LoadSafetyRpiView(IRpiViewModel rpiViewModel, bool readOnly)
        {
            // Builds the spinner over the field's RPI view model in this connection's modal scope,
            // with IsReadOnly taken from the flag.
            return new DefaultSpinnerView(m_defaultRpiViewModel, null, m_frameworkModalEventScope) { IsReadOnly = readOnly };
        }


        #region Event Handlers
        private void ModelChangedHandler(object sender, EventArgs e)
        {
            UpdateView();
        }
        #endregion

        #region Methods

        public void SubmitComponentViewModelData()
        {
            m_defaultRpiViewModel.UpdateToModel();
        }

        public void LoadComponentViewModelData()
        {
            m_defaultRpiViewModel.RetrieveFromModel();
        }

        public void UpdateView()
        {
            // Reading RpiSpinner builds a new spinner view and marks it dirty before the
            // notifications below. The reset command's enabled state is re-queried last.
            RpiSpinner.PropertyDirty();

            RaisePropertyChanged("RpiSpinner");
            RaisePropertyChanged("ReactionLimit");
            RaisePropertyChanged("MaxNetworkDelay");
            ((RelayCommand)ResetCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The integer division by 100 truncates before the division by 10.0, so the result has one
        /// decimal place. For example, 12345 becomes 123 and then 12.3, and 99 becomes 0.
        /// </summary>
        private double ConvertToMillisecondsForDisplay(int aopValue)
        {
            // See FS#33121 for formula. The real formula calls for(dec) multiplication, but the const ints we are using can be off because they are built when the electronic file is compiled. 
            return aopValue / 100 / 10.0;
        }

        #endregion

        #region IDirtyState Members

        /// <summary>
        /// Only the RPI view model's dirty state counts; other connection values are not tracked
        /// here.
        /// </summary>
        public bool IsDirty()
        {
            return m_defaultRpiViewModel.IsDirty();
        }

        #endregion
    }
}
