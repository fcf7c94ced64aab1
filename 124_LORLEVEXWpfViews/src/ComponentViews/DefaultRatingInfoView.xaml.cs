/*
 * Binds two drop-downs, rating and special type, to dictionaries owned by the view model, while
 * each selected key lives in a validation property seeded from the view model. Selections are
 * written straight to the view model through the lambdas passed to CreateNewProperty, with no
 * commit gate. When the view model raises ViewModelChanged, both validation properties are rebuilt
 * from its current values, and every bound property is raised again. The constructor hooks each
 * combo box to the shared ReusableEventHandlers for arrow buttons, mouse wheel and drop-down open
 * and close. BuildDefaultRatingInfoView hands the constructor to CreateNewComponentView.
 */
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.WpfUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultRatingInfoView : ComponentUserControl
    {
        /// <summary>
        /// Cast from the constructor argument; a view model that does not implement
        /// IRatingInfoViewModel throws InvalidCastException.
        /// </summary>
        private IRatingInfoViewModel m_viewModel;

        /// <summary>
        /// Holds only the selected dictionary key, not the pair; the pair is looked up again on
        /// each get.
        /// </summary>
        private IValidationProperty<object> m_selectedRatingOption;
        private IValidationProperty<object> m_selectedSpecialTypeOption;

        #region Control Level View Properties

        #region Rating Options

        public KeyValuePair<object, string> SelectedRatingOption
        {
            // Keys are compared with ==, which for object operands is reference equality, so the
            // stored key must be the same instance as a dictionary key. With no match, it returns
            // the default pair (null key and value).
            get => m_viewModel.RatingOptions.FirstOrDefault(x => x.Key == m_selectedRatingOption.Value);
            set
            {
                // Only the key is stored; setting the default pair stores null.
                m_selectedRatingOption.Value = value.Key;
                PropertyDirty();
            }
        }

        /// <summary>
        /// The view model's dictionary itself is returned, so bindings see its current entries.
        /// </summary>
        public Dictionary<object, string> RatingOptions => m_viewModel.RatingOptions;

        #endregion Rating Options

        #region Special Type Options

        public KeyValuePair<object, string> SelectedSpecialTypeOption
        {
            get => m_viewModel.SpecialTypeOptions.FirstOrDefault(x => x.Key == m_selectedSpecialTypeOption.Value);
            set
            {
                m_selectedSpecialTypeOption.Value = value.Key;
                PropertyDirty();
            }
        }

        public Dictionary<object, string> SpecialTypeOptions => m_viewModel.SpecialTypeOptions;

        #endregion Special Type Options

        /// <summary>
        /// Pass-through values; ViewModelChanged raises them after each view model change.
        /// </summary>
        public string SelectedRatingText => m_viewModel.SelectedRatingText;

        public string SelectedCatalogText => m_viewModel.SelectedCatalogText;

        public bool IsSelectedRatingOptionEnabled => m_viewModel.IsSelectedRatingOptionEnabled;

        public bool IsSelectedSpecialTypeOptionEnabled => m_viewModel.IsSelectedSpecialTypeOptionEnabled;
        #endregion Control Level View Properties

        public DefaultRatingInfoView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            m_viewModel = (IRatingInfoViewModel)viewModel;
            DataContext = this;
            IsReadOnly = true;

            // The lambda writes each new key back to the view model's SelectedRatingOption.
            m_selectedRatingOption = CreateNewProperty<object>(nameof(SelectedRatingOption), value => m_viewModel.SelectedRatingOption = value, m_viewModel.Rules, m_viewModel.SelectedRatingOption, false);
            m_selectedSpecialTypeOption = CreateNewProperty<object>(nameof(SelectedSpecialTypeOption), value => m_viewModel.SelectedSpecialTypeOption = value, m_viewModel.Rules, m_viewModel.SelectedSpecialTypeOption, false);

            // The only refresh path from the view model into this view.
            m_viewModel.ViewModelChanged += ViewModelChanged;

            // The same four handlers are applied to both drop-downs.
            ReusableEventHandlers.DisableComboBoxArrowButtons(RatingOptionsDropDown);
            RatingOptionsDropDown.PreviewMouseWheel += ReusableEventHandlers.DisableMouseWheel;
            RatingOptionsDropDown.DropDownOpened += ReusableEventHandlers.ImmediateCommitDropDownOpened;
            RatingOptionsDropDown.DropDownClosed += ReusableEventHandlers.ImmediateCommitDropDownClosed;

            ReusableEventHandlers.DisableComboBoxArrowButtons(SpecialTypeOptionsDropDown);
            SpecialTypeOptionsDropDown.PreviewMouseWheel += ReusableEventHandlers.DisableMouseWheel;
            SpecialTypeOptionsDropDown.DropDownOpened += ReusableEventHandlers.ImmediateCommitDropDownOpened;
            SpecialTypeOptionsDropDown.DropDownClosed += ReusableEventHandlers.ImmediateCommitDropDownClosed;
        }

        /// <summary>
        /// The properties are rebuilt before the text and enabled flags are raised, so bindings
        /// read the new selections.
        /// </summary>
        private void ViewModelChanged(object sender, EventArgs e)
        {
            UpdateSelectedRatingOptions();
            UpdateSelectedSpecialTypeOptions();

            RaisePropertyChanged(nameof(SelectedRatingText));
            RaisePropertyChanged(nameof(SelectedCatalogText));
            RaisePropertyChanged(nameof(IsSelectedRatingOptionEnabled));
            RaisePropertyChanged(nameof(IsSelectedSpecialTypeOptionEnabled));
        }

        private void UpdateSelectedSpecialTypeOptions()
        {
            // Replaces the field with a fresh property seeded from the view model's current value;
            // the previous property is no longer referenced by this view.
            m_selectedSpecialTypeOption = CreateNewProperty<object>(nameof(SelectedSpecialTypeOption), value => m_viewModel.SelectedSpecialTypeOption = value, m_viewModel.Rules, m_viewModel.SelectedSpecialTypeOption, false);
            RaisePropertyChanged(nameof(SelectedSpecialTypeOption));
            RaisePropertyChanged(nameof(SpecialTypeOptions));
        }

        private void UpdateSelectedRatingOptions()
        {
            m_selectedRatingOption = CreateNewProperty<object>(nameof(SelectedRatingOption), value => m_viewModel.SelectedRatingOption = value, m_viewModel.Rules, m_viewModel.SelectedRatingOption, false);
            // Raising SelectedRatingOption makes its getter look up the new key in RatingOptions.
            RaisePropertyChanged(nameof(SelectedRatingOption));
            RaisePropertyChanged(nameof(RatingOptions));
        }

        /// <summary>
        /// Passes a factory lambda, so the view is built only if CreateNewComponentView calls it.
        /// </summary>
        public static System.Windows.Controls.UserControl BuildDefaultRatingInfoView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultRatingInfoView(componentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
