/*
 * Combines a datalink enable component with one field view model per connection field from the
 * repository's IFieldSetModel. When the field set raises ConnectionFields, the field list is
 * rebuilt. Dirty state, validation and focus all check the datalink enable first and then the
 * fields.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class ModeSelectRegionViewModel : NotifyPropertyChanged, IModeSelectRegionViewModel
    {
        Guid                        m_frameworkModalEventScope;
        IFieldSetModel              m_fieldSet;

        public IComponentViewModel DatalinkEnableViewModel { get; }
        /// <summary>
        /// Starts as an empty collection, so the checks below work before any field set is loaded.
        /// </summary>
        public IReadOnlyList<IFieldViewModel> FieldViewModels { get;  private set; } = new ObservableCollection<IFieldViewModel>();

        public bool HasBeenLoaded { get; } = true;

        public ModeSelectRegionViewModel(ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_frameworkModalEventScope = frameworkModalEventScope;

            // Built from the repository; the casts below require it to implement
            // IDatalinkEnableViewModel, and SetFocus also requires ISetFocus.
            DatalinkEnableViewModel = DefaultDatalinkEnableViewModel.BuildDefaultDatalinkEnableViewModel(repository);

            m_fieldSet = repository.Get<IFieldSetModel>();
            // With no field set, FieldViewModels stays empty and only the datalink enable is
            // checked.
            if (m_fieldSet.IsNotNull())
            {
                m_fieldSet.PropertyChanged += FieldSet_PropertyChanged;
                UpdateFieldViewModels();
            }
        }

        private void FieldSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConnectionFields")
            {
                UpdateFieldViewModels();
            }
        }

        private void UpdateFieldViewModels()
        {
            // Replaces the collection with new view models instead of updating it, so any state
            // held by the old field view models, dirty flags included, is dropped.
            FieldViewModels = new ObservableCollection<IFieldViewModel>(m_fieldSet?.ConnectionFields.Select(a => new DefaultFieldViewModel(a, m_frameworkModalEventScope)));
            RaisePropertyChanged("FieldViewModels");
        }

        public bool IsDirty()
        {
            // A dirty datalink enable returns true at once; otherwise any dirty field makes the
            // page dirty, and each field view model must implement IDirtyState or the cast throws.
            if( !DatalinkEnableViewModel.IsDirty())
            {
                return FieldViewModels.Any(a => ((IDirtyState)a).IsDirty());
            }

            return true;
        }

        public bool HasValidationErrors()
        {
            // Same priority as IsDirty: an invalid datalink enable is reported before field errors
            // are checked.
            if (((IDatalinkEnableViewModel)DatalinkEnableViewModel).IsInvalid)
            {
                return true;
            }

            if (FieldViewModels.Any(a => a.HasErrors))
            {
                return true;
            }

            return false;
        }

        public void SetFocus()
        {
            if(((IDatalinkEnableViewModel)DatalinkEnableViewModel).IsInvalid)
            {
                ((ISetFocus)((IDatalinkEnableViewModel)DatalinkEnableViewModel)).SetFocus();
                return;
            }
            // Focus goes to the first field with errors in list order; if there is none, nothing
            // is focused.
            var firstErrorField = FieldViewModels.FirstOrDefault(a => a.HasErrors);
            if(firstErrorField.IsNotNull())
            {
                ((ISetFocus)firstErrorField).SetFocus();
                return;
            }

        }
    }
}
