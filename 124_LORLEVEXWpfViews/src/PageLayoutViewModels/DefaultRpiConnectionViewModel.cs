/*
 * Presents one connection's requested packet interval as an editable spinner. The constructor
 * wraps the interval in a DefaultRpiViewModel, loads it, reads the name and the spinner bounds,
 * and subscribes to the connection's ModelChanged event. On each change the RPI view model is
 * reloaded and RpiSpinner is raised again. Load, submit and dirty checks all go straight to that
 * RPI view model.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.ComponentViews;
using System;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DefaultRpiConnectionViewModel : NotifyPropertyChanged, IRpiConnectionViewModel
    {
        #region Fields
        Guid                m_frameworkModalEventScope;
        IConnection         m_connection;
        DefaultRpiViewModel m_defaultRpiViewModel;
        /// <summary>
        /// True when the owning list held just this one connection; set once at construction.
        /// </summary>
        bool                m_isSingleConnection;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Name property of the connection
        /// </summary>
        public string Name { get ; private set; }

        /// <summary>
        /// Retrieves the Rpi spinner View stored in the View Model, or null if <see cref="m_defaultRpiViewModel"/> is null
        /// </summary>
        public ComponentUserControl RpiSpinner
        {
            get
            {
                // Each read builds a new editable spinner view, so raising RpiSpinner again swaps
                // in a fresh control bound to the current RPI view model.
                return m_defaultRpiViewModel != null ? LoadDefaultRpiView(m_defaultRpiViewModel, false) : null;
            }
        }

        /// <summary>
        /// Minimum and maximum are copied from the interval data once in the constructor;
        /// ModelChangedHandler does not refresh them.
        /// </summary>
        public double RpiSpinnerMin { get; private set; }
        public double RpiSpinnerMax { get; private set; }

        public bool IsSingleConnection
        {
            get { return m_isSingleConnection; }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Leaves the RPI view model null, so RpiSpinner returns null.
        /// </summary>
        public DefaultRpiConnectionViewModel()
        {
        }

        public DefaultRpiConnectionViewModel(IConnection connection, Guid frameworkModalEventScope, bool isSingleConnection)
        {
            m_defaultRpiViewModel                = new DefaultRpiViewModel(connection.RequestedPacketInterval);
            // Loaded before anything else is set, so the spinner starts with the model's current
            // interval.
            m_defaultRpiViewModel.RetrieveFromModel();
            m_connection                         = connection;
            m_connection.ModelChanged           += ModelChangedHandler;
            // The connection must also implement IName; otherwise this cast throws
            // InvalidCastException.
            Name                                 = ((IName)m_connection).NameText;
            RpiSpinnerMin                        = m_connection.RequestedPacketInterval.IntervalData.MinInterval;
            RpiSpinnerMax                        = m_connection.RequestedPacketInterval.IntervalData.MaxInterval;
            m_frameworkModalEventScope           = frameworkModalEventScope;
            m_isSingleConnection                 = isSingleConnection;
        }
        #endregion Constructor

        #region Methods
        public void SubmitComponentViewModelData()
        {
            m_defaultRpiViewModel.UpdateToModel();
        }

        /// <summary>
        /// Load the model data pages data into this components view model
        /// </summary>
        public void LoadComponentViewModelData()
        {
            m_defaultRpiViewModel.RetrieveFromModel();
        }

        public bool IsDirty()
        {
            return m_defaultRpiViewModel.IsDirty();
        }
        #endregion Methods

        #region Private helper methods
        DefaultSpinnerView LoadDefaultRpiView(IRpiViewModel rpiViewModel, bool readOnly)
        {
            // The spinner is bound to the m_defaultRpiViewModel field and gets null as its second
            // constructor argument; readOnly only sets IsReadOnly.
            return new DefaultSpinnerView(m_defaultRpiViewModel, null, m_frameworkModalEventScope) { IsReadOnly = readOnly };
        }

        void ModelChangedHandler(object sender, EventArgs e)
        {
            // Reload before raising, so the new spinner built by the getter shows the changed
            // interval.
            m_defaultRpiViewModel.RetrieveFromModel();
            RaisePropertyChanged("RpiSpinner");
        }
        #endregion Private helper methods
    }
}
