/*
 * Shows and edits a product's device type variation through properties that wrap
 * IProductViewModel, with the control itself as data context. A write to
 * SelectedDeviceTypeVariation first passes the view model's ConfirmAndValidate. A rejected value
 * is undone by re-notifying the binding, while an accepted one is stored, refreshed into the
 * read-only text and marks the page dirty. Any PropertyChanged from the view model also refreshes
 * the read-only text and re-raises both bound properties.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// view for a product's device type variation
    /// </summary>
    public partial class DefaultProductView : ComponentUserControl
    {
        #region local variables
        IProductViewModel m_viewModel = null;
        bool m_isDeviceTypeEnabled;
        #endregion local variables

        #region Construtors and Initialization

        public DefaultProductView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope, bool isReadOnly)
        {
            this.InitializeComponent();
            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;
            this.m_viewModel = (IProductViewModel)viewModel;
            base.DataContext = this;
            this.IsReadOnly = isReadOnly;

            // Runs after InitializeComponent because it writes to DeviceTypeVariationReadOnly, and
            // before the view model subscription, so the initial text comes from this call alone.
            UpdateReadOnlyView();

            this.m_viewModel.PropertyChanged += ViewModelChanged;
        }

        /// <summary>
        /// Static method to build the DefaultProductView.
        /// </summary>
        /// <param name="componentViewModel">the productViewModel</param>
        /// <param name="eventScopes">the device component manager</param>
        /// <param name="frameworkModalEventScope">the current framework modal event scope</param>
        /// <returns></returns>
        public static UserControl BuildDefaultProductView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope, bool isReadOnly)
        {
            return componentViewModel.CreateNewComponentView(() =>
            {   // we want a new WPF object; supporting Warm Edit requirements...no edit/cancel or two-stage edit
                return new DefaultProductView(componentViewModel, eventScopes, frameworkModalEventScope, isReadOnly);
            });
        }
        #endregion

        #region properties
        public ushort SelectedDeviceTypeVariation
        {
            get { return m_viewModel.SelectedDeviceTypeVariation; }
            set
            {
                if (!m_viewModel.ConfirmAndValidate(value))
                {
                    // Deferring the notification through the dispatcher lets the binding finish
                    // its current update and then read back the unchanged view model value, so the
                    // combo box returns to the previous selection.
                    this.Dispatcher.BeginInvoke((Action)(() => this.RaisePropertyChanged("SelectedDeviceTypeVariation")));
                    return;
                }

                m_viewModel.SelectedDeviceTypeVariation = value;

                UpdateReadOnlyView();

                PropertyDirty();
            }
        }

        public ICollection<Datum<ushort>> DeviceTypeVariations { get { return m_viewModel.DeviceTypeVariations; } }
        public bool IsDeviceTypeEnabled { get { return m_viewModel.IsDeviceTypeEnabled; } }
        #endregion properties


        private void UpdateReadOnlyView()
        {
            string text = this.GetSelectedValueText();
            // The text is computed now but assigned through a queued dispatcher call.
            DeviceTypeVariationReadOnly.Dispatcher.BeginInvoke((Action<string>)(s => DeviceTypeVariationReadOnly.Text = s), new object[] { text });
            base.RaisePropertyChanged("SelectedDeviceTypeVariation");
            base.RaisePropertyChanged("IsDeviceTypeEnabled");
        }

        private string GetSelectedValueText()
        {
            // Matches the entry whose Value equals the selection and returns its String. No match
            // gives an empty string; for example, selection 7 with variations {1, 2} shows
            // nothing.
            return this.DeviceTypeVariations.FirstOrDefault(y => y.Value == this.SelectedDeviceTypeVariation)?.String ?? string.Empty;
        }

        /// <summary>
        /// Any view model property change, whatever its name, refreshes the selection, the enabled
        /// flag and the read-only text.
        /// </summary>
        private void ViewModelChanged(object sender, EventArgs e)
        {
            UpdateReadOnlyView();
            this.m_isDeviceTypeEnabled = this.m_viewModel.IsDeviceTypeEnabled;
            base.RaisePropertyChanged("SelectedDeviceTypeVariation");
            base.RaisePropertyChanged("IsDeviceTypeEnabled");
            this.DeviceTypeVariationReadOnly.Text = this.GetSelectedValueText();
        }
    }
}
