using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Sets datalink selections for a drive
    /// </summary>
    public class DefaultDatalinkEnableViewModel : NotifyPropertyChanged, IDatalinkEnableViewModel
    {
        private bool m_isDirty;
        private IDatalinkEnables m_model;
        private bool m_isInvalid;
        private bool m_isFocused;

        /// <summary>
        /// Determines if Datalink A is selected
        /// </summary>
        public bool DatalinkAIsSelected
        {
            get
            {
                return m_model.DatalinkAIsSelected;
            }
            set
            {
                // Equal values return early so re-binding the same value neither marks the page
                // dirty nor touches the model.
                if (m_model.DatalinkAIsSelected == value)
                    return;

                // The dirty flag is raised before the model write, so listeners to IsPageDirty see
                // it set even if the model write then raises its own change.
                IsPageDirty = true;
                m_model.DatalinkAIsSelected = value;                
            }
        }

        /// <summary>
        /// Determines if Datalink B is selected
        /// </summary>
        public bool DatalinkBIsSelected
        {
            get
            {
                return m_model.DatalinkBIsSelected;
            }
            set
            {
                if (m_model.DatalinkBIsSelected == value)
                    return;

                IsPageDirty = true;
                m_model.DatalinkBIsSelected = value;                
            }
        }

        /// <summary>
        /// Determines if Datalink C is selected
        /// </summary>
        public bool DatalinkCIsSelected
        {
            get
            {
                return m_model.DatalinkCIsSelected;
            }
            set
            {
                if (m_model.DatalinkCIsSelected == value)
                    return;

                IsPageDirty = true;
                m_model.DatalinkCIsSelected = value;
            }
        }

        /// <summary>
        /// Determines if Datalink D is selected
        /// </summary>
        public bool DatalinkDIsSelected
        {
            get
            {
                return m_model.DatalinkDIsSelected;
            }
            set
            {
                if (m_model.DatalinkDIsSelected == value)
                    return;

                IsPageDirty = true;
                m_model.DatalinkDIsSelected = value;
            }
        }

        /// <summary>
        /// Determines if this page is dirty
        /// </summary>
        public bool IsPageDirty
        {
            get
            {
                return m_isDirty;
            }
            private set
            {
                // Raised on every set, even when the value is unchanged. The only writer shown
                // sets it to true, so nothing shown here clears the page's dirty state.
                m_isDirty = value;
                RaisePropertyChanged("IsPageDirty");
            }
        }

        /// <summary>
        /// Determines if this enable control shows in the UI
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_model.IsEnableSetVisible;
            }
        }
        
        /// <summary>
        /// Determines if the parameter is invalid
        /// </summary>
        public bool IsInvalid                                     
        {
            get
            {
                return m_isInvalid;
            }
            set
            {
                m_isInvalid = value;
                RaisePropertyChanged("IsInvalid");
            }
        }

        /// <summary>
        /// Determines if our this parameter has focus
        /// </summary>
        public bool IsFocused                                     
        {
            get
            {
                return m_isFocused;
            }
            set
            {
                m_isFocused = value;
                RaisePropertyChanged("IsFocused");
            }
        }

        /// <summary>
        /// Read straight from the model; changes reach the UI only if the model raises
        /// PropertyChanged with this same name.
        /// </summary>
        public bool IsParameterColumnVisible
        {
            get { return m_model.IsParameterColumnVisible; }
        }

        /// <summary>
        /// Determines if this datalink selection is enabled
        /// </summary>
        public bool IsEnabled
        {
            get { return m_model.IsEnabled; }
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultDatalinkEnableViewModel(IDatalinkEnables model)
        {
            m_model = model;
            // The handler keeps this view model reachable from the model for as long as the model
            // lives; nothing shown here unsubscribes.
            m_model.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ModelPropertyChanged);
            m_isInvalid = false;
        }
        
        /// <summary>
        /// Forward to update ui with changes to our model
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the model's property name unchanged, which only updates bindings because
            // these properties share their names with the model's.
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Determines if the ViewModel has been modified
        /// </summary>
        public bool IsDirty()                                     
        {
            return IsPageDirty;
        }

        /// <summary>
        /// Set Focus to this object
        /// </summary>
        public void SetFocus()
        {
            IsFocused = true;
        }

        /// <summary>
        /// Returns a list of validation rules for this ViewModel
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                return m_model.Rules;
            }
        }

        /// <summary>
        /// Factory for Building the viewmodel for default datalink enable boolean
        /// </summary>
        public static IComponentViewModel BuildDefaultDatalinkEnableViewModel(ModelRepository repository)
        {
            // When the repository has no IDatalinkEnables model, a BlankViewModel is returned
            // instead of this type.
            return repository.CreateNewComponentViewModel<IDatalinkEnables>((model) => { return new DefaultDatalinkEnableViewModel(model); });
        }
    }
}
