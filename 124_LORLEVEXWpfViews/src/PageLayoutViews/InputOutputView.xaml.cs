/*
 * Shows a grid of datatype members as a flat list of rows. On load it creates the view model if
 * none was set, then builds ItemsSource once. Each top-level member becomes a parent row, followed
 * by one row per child member, and the child rows' visibility follows the parent's checkbox. Every
 * row's PropertyChanged goes to one handler, which shows or hides that row's children when
 * IsChecked changes. Validation and dirty state come from the view model.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class InputOutputView : IDirtyState, IValidationState, ISetFocus
    {
        #region Fields
        private Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;
        private IDatatypeInfo m_datatypeInfo;
        #endregion

        #region Public Properties

        public IEventScopes EventScopes { get; private set; }

        public IInputOutputViewModel ViewModel { get; set; }

        /// <summary>
        /// Rows are flat, with each parent followed by its children. For example, members A
        /// (children a1, a2) and B (no children) give A, a1, a2, B.
        /// </summary>
        public ObservableCollection<DataGridObject> ItemsSource { get; }
        #endregion
        static InputOutputView()
        {
            TorvaZa.UI.XceedDeploymentLicense.SetLicense();
        }
        public InputOutputView(IDatatypeInfo datatypeInfo, ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository = repository;
            EventScopes = m_repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_datatypeInfo = datatypeInfo;
            ItemsSource = new ObservableCollection<DataGridObject>();
            this.Loaded += InputDataTypeRegionView_Loaded;
            InitializeComponent();
        }

        private void InputDataTypeRegionView_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
            {
                ViewModel = new InputOutputViewModel(m_datatypeInfo, m_repository, m_frameworkModalEventScope);
            }

            InitializeItemsSource();
            // DataContext is the view itself, so the XAML binds ItemsSource and ViewModel through
            // it.
            this.DataContext = this;
        }

        private void InitializeItemsSource()
        {
            // Rows are built only while the list is empty, so repeated Loaded events add no
            // duplicates. Rows from the first load remain even if ViewModel is replaced later.
            if (ItemsSource.Count < 1)
            {
                foreach (var member in ViewModel.DataGridItemsSource)
                {
                    var row = new DataGridObject(member, m_frameworkModalEventScope);
                    row.IsParent = true;
                    row.PropertyChanged += RowItem_PropertyChanged;
                    ItemsSource.Add(row);

                    foreach (var childMember in member.ChildMembers)
                    {
                        var childRow = new DataGridObject(childMember, m_frameworkModalEventScope);
                        // New rows start unchecked, so children start hidden. Child rows keep
                        // IsParent false.
                        childRow.IsVisible = row.IsChecked;
                        // Grandchild members are not added as rows. A child row's IsChecked change
                        // therefore affects only rows whose Member appears in that child's
                        // ChildMembers.
                        childRow.PropertyChanged += RowItem_PropertyChanged;
                        ItemsSource.Add(childRow);
                    }
                }
            }
        }

        private void RowItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(DataGridObject.IsChecked))
            {
                ShowOrHideChildren(((DataGridObject)sender));
            }
        }

        private void ShowOrHideChildren(DataGridObject sender)
        {
            var isVisible = sender.IsChecked;
            // Matching uses member equality through a HashSet. A member listed under two parents
            // is shown or hidden by either parent.
            var childrenOfMember = new HashSet<IDatatypeMember>(sender.Member.ChildMembers);
            ItemsSource.Where(a => childrenOfMember.Contains(a.Member)).ForEach(a =>
            {
                a.IsVisible = isVisible;
            });
        }

        public bool HasValidationErrors()
        {
            // With no view model, no errors are reported.
            return ViewModel?.HasValidationErrors() ?? false;
        }

        // Dirty Check
        public bool IsDirty()
        {
            return ViewModel != null && ViewModel.IsDirty();
        }

        /// <summary>
        /// Starts false, unlike ConnectionFormatView, whose HasBeenLoaded starts true.
        /// </summary>
        public new bool HasBeenLoaded { get; private set; }

        public void SetFocus()
        {
        }
    }
}
