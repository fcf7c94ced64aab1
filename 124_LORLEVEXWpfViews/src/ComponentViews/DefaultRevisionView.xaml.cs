/*
 * Presents major and minor revision combo boxes, each selection held in a validation property
 * seeded from the view model. The SelectedMajor and SelectedMinor setters act only on a changed
 * value. They write the view model directly and mark the view dirty. RevisionChanged and
 * ViewModelChanged both run ModelRevisionChanged. It pushes the view model's values through those
 * setters, rebuilds both validation properties, copies the enabled flags and re-raises every bound
 * property. HasValidationErrors validates only when IsReadOnly is false. SetFocus moves focus to
 * the first field in error, major before minor.
 */
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.WpfUtilities;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultRevisionView.xaml
    /// </summary>
    public partial class DefaultRevisionView : ComponentUserControl
    {
        /// <summary>
        /// Cast from the constructor argument; a view model that does not implement
        /// IRevisionViewModel throws InvalidCastException.
        /// </summary>
        private IRevisionViewModel m_viewModel;

        private IValidationProperty<int> m_selectedMajor;
        private IValidationProperty<int> m_selectedMinor;

        /// <summary>
        /// Copies of the view model's flags, taken in the constructor and in ModelRevisionChanged;
        /// they do not track the view model between those points.
        /// </summary>
        bool m_isSelectedMajorEnabled;
        bool m_isSelectedMinorEnabled;

        #region Control Level View Properties

        public bool IsSelectedMajorFocused
        {
            // The setter raises its own notification; SetFocus raises it again after setting it.
            get => m_selectedMajor.IsFocused;
            set
            {
                m_selectedMajor.IsFocused = value;
                RaisePropertyChanged(nameof(IsSelectedMajorFocused));
            }
        }

        public bool IsSelectedMinorFocused
        {
            get => m_selectedMinor.IsFocused;
            set
            {
                m_selectedMinor.IsFocused = value;
                RaisePropertyChanged(nameof(IsSelectedMinorFocused));
            }
        }

        public string RevisionDisplay => m_viewModel.RevisionDisplay;

        public int SelectedMajor
        {
            get => m_selectedMajor.Value;
            set
            {
                // Equal values do nothing: with 3 already selected, setting 3 skips the write-back
                // and PropertyDirty.
                if (m_selectedMajor.Value != value)
                {
                    m_selectedMajor.Value = value;
                    // Writes the view model here as well as through the callback given to
                    // CreateNewProperty.
                    m_viewModel.SelectedMajor = value;
                    PropertyDirty();
                }
            }
        }

        public int SelectedMinor
        {
            get => m_selectedMinor.Value;
            set
            {
                if (m_selectedMinor.Value != value)
                {
                    m_selectedMinor.Value = value;
                    m_viewModel.SelectedMinor = value;
                    PropertyDirty();
                }
            }
        }

        /// <summary>
        /// Live from the view model; ModelRevisionChanged raises these so the combo lists refresh.
        /// </summary>
        public IReadOnlyCollection<int> MajorOptions => m_viewModel.MajorOptions;

        public IReadOnlyCollection<int> MinorOptions => m_viewModel.MinorOptions;

        public bool IsSelectedMajorEnabled
        {
            get => m_isSelectedMajorEnabled;
            set
            {
                m_isSelectedMajorEnabled = value;
                RaisePropertyChanged(nameof(IsSelectedMajorEnabled));
            }
        }

        public bool IsSelectedMinorEnabled
        {
            get => m_isSelectedMinorEnabled;
            set
            {
                m_isSelectedMinorEnabled = value;
                RaisePropertyChanged(nameof(IsSelectedMinorEnabled));
            }
        }

        #endregion Control Level View Properties

        public DefaultRevisionView(IComponentViewModel revisionViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            m_viewModel = (IRevisionViewModel)revisionViewModel;
            DataContext = this;

            IsReadOnly = true;

            // These MUST be completed before the connection to the model.
            m_selectedMajor = CreateNewProperty<int>(nameof(SelectedMajor), value => m_viewModel.SelectedMajor = value, m_viewModel.Rules, m_viewModel.SelectedMajor, false);
            m_selectedMinor = CreateNewProperty<int>(nameof(SelectedMinor), value => m_viewModel.SelectedMinor = value, m_viewModel.Rules, m_viewModel.SelectedMinor, false);

            // Assigned through the setters so bindings are notified.
            IsSelectedMajorEnabled = m_viewModel.IsSelectedMajorEnabled;
            IsSelectedMinorEnabled = m_viewModel.IsSelectedMinorEnabled;

            // Both events share one handler, so either one triggers a full refresh.
            m_viewModel.RevisionChanged += ModelRevisionChanged;
            m_viewModel.ViewModelChanged += ModelRevisionChanged;

            ReusableEventHandlers.DisableComboBoxArrowButtons(MajorRevisionComboBoxEdit);
            MajorRevisionComboBoxEdit.PreviewMouseWheel += ReusableEventHandlers.DisableMouseWheel;
            MajorRevisionComboBoxEdit.DropDownOpened += ReusableEventHandlers.ImmediateCommitDropDownOpened;
            MajorRevisionComboBoxEdit.DropDownClosed += ReusableEventHandlers.ImmediateCommitDropDownClosed;

            ReusableEventHandlers.DisableComboBoxArrowButtons(MinorRevisionComboBoxEdit);
            MinorRevisionComboBoxEdit.PreviewMouseWheel += ReusableEventHandlers.DisableMouseWheel;
            MinorRevisionComboBoxEdit.DropDownOpened += ReusableEventHandlers.ImmediateCommitDropDownOpened;
            MinorRevisionComboBoxEdit.DropDownClosed += ReusableEventHandlers.ImmediateCommitDropDownClosed;
        }

        public static System.Windows.Controls.UserControl BuildRevisionView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // The view is built only if CreateNewComponentView invokes the lambda.
            return componentViewModel.CreateNewComponentView(() =>
               new DefaultRevisionView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

        /// <summary>
        /// Runs the setters against the old properties first. If the view model moved major from 2
        /// to 3, the setter sees 2 != 3, sets 3, writes 3 back and marks the view dirty. The new
        /// properties are then seeded with 3.
        /// </summary>
        private void ModelRevisionChanged(object sender, EventArgs e)
        {
            SelectedMajor = m_viewModel.SelectedMajor;
            SelectedMinor = m_viewModel.SelectedMinor;

            // Replacing the properties drops any focus or error state held by the old ones.
            m_selectedMajor = CreateNewProperty<int>(nameof(SelectedMajor), value => m_viewModel.SelectedMajor = value, m_viewModel.Rules, m_viewModel.SelectedMajor, false);
            m_selectedMinor = CreateNewProperty<int>(nameof(SelectedMinor), value => m_viewModel.SelectedMinor = value, m_viewModel.Rules, m_viewModel.SelectedMinor, false);

            IsSelectedMajorEnabled = m_viewModel.IsSelectedMajorEnabled;
            IsSelectedMinorEnabled = m_viewModel.IsSelectedMinorEnabled;

            RaisePropertyChanged(nameof(RevisionDisplay));
            RaisePropertyChanged(nameof(MajorOptions));
            RaisePropertyChanged(nameof(MinorOptions));
            RaisePropertyChanged(nameof(SelectedMajor));
            RaisePropertyChanged(nameof(SelectedMinor));
            RaisePropertyChanged(nameof(IsSelectedMajorEnabled));
            RaisePropertyChanged(nameof(IsSelectedMinorEnabled));
        }

        public override bool HasValidationErrors()
        {
            // The constructor sets IsReadOnly true, so this returns false until IsReadOnly is
            // changed.
            if (IsReadOnly == false)
            {
                // Force a full validation after the user has hit Accept button.
                m_selectedMajor.PerformValidation(ValidationOptionsExtended.Full);
                m_selectedMinor.PerformValidation(ValidationOptionsExtended.Full);
                // Both are validated before the check, so each field's errors are computed even
                // when major already fails.
                return m_selectedMajor.HasErrors || m_selectedMinor.HasErrors;
            }
            else
            {
                return false;
            }
        }

        public override void SetFocus()
        {
            // If neither field has errors, focus is left unchanged.
            if (m_selectedMajor.HasErrors)
            {
                IsSelectedMajorFocused = true;
                RaisePropertyChanged(nameof(IsSelectedMajorFocused));
            }
            else if (m_selectedMinor.HasErrors)
            {
                IsSelectedMinorFocused = true;
                RaisePropertyChanged(nameof(IsSelectedMinorFocused));
            }
        }
    }
}
