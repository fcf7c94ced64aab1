using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Rating and special type selections are forwarded to the model; both ModelChanged and
    /// RatingInfoChanged raise ViewModelChanged.
    /// </summary>
    public class DefaultRatingInfoViewModel : NotifyPropertyChanged, IRatingInfoViewModel
    {
        private IRatingInfo m_model;
        private bool        m_isDirty;

        public bool IsSelectedRatingOptionEnabled
        {
            get { return m_model.IsSelectedRatingOptionEnabled; }
        }

        public bool IsSelectedSpecialTypeOptionEnabled
        {
            get { return m_model.IsSelectedSpecialTypeOptionEnabled; }
        }

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        public DefaultRatingInfoViewModel(IRatingInfo model)
        {
            m_model = model;
            m_model.ModelChanged += ModelChangedAction;
            m_model.RatingInfoChanged += RatingInfoChanged;
        }

        private void RatingInfoChanged(object sender, EventArgs e)
        {
            // Both model events collapse into one ViewModelChanged notification with this instance
            // as sender.
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        private void ModelChangedAction(object sender, EventArgs e)
        {
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets and sets the variant selected for the rating
        /// </summary>
        public object SelectedRatingOption
        {
            get { return m_model.SelectedRatingOption; }
            set
            {
                // The selections are typed as object, so != compares references: a boxed value
                // equal to the current one still counts as a change.
                if (m_model.SelectedRatingOption != value)
                {
                    m_model.SelectedRatingOption = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the options available for rating variants
        /// </summary>
        public Dictionary<object, string> RatingOptions
        {
            get { return m_model.RatingOptions; }
        }

        /// <summary>
        /// Gets and sets the special type variant selected for the rating
        /// </summary>
        public object SelectedSpecialTypeOption
        {
            get { return m_model.SelectedSpecialTypeOption; }
            set
            {
                if (m_model.SelectedSpecialTypeOption != value)
                {
                    m_model.SelectedSpecialTypeOption = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the options available for special type variants
        /// </summary>
        public Dictionary<object, string> SpecialTypeOptions
        {
            get { return m_model.SpecialTypeOptions; }
        }

        /// <summary>
        /// Gets the currently selected rating text value
        /// </summary>
        public string SelectedRatingText
        {
            get { return m_model.SelectedRatingText; }
        }

        /// <summary>
        /// Gets the currently selected catalog number value
        /// </summary>
        public string SelectedCatalogText
        {
            get { return m_model.SelectedCatalogText; }
        }

        public bool IsValidRating
        {
            get { return m_model.IsValidRating; }
        }

        /// <summary>
        /// Loads the initial state of the model to the viewmodel
        /// </summary>
        public void RetrieveFromModel()
        {
        }

        /// <summary>
        /// Forces sending any changes of the viewmodel to its underlying model
        /// </summary>
        public void UpdateToModel()
        {
            // Changes are written through to the model by the setters, so here only the dirty flag
            // is cleared.
            m_isDirty = false;
        }

        /// <summary>
        /// Test whether this viewmodel is in a dirty state
        /// </summary>
        /// <returns>True when not synced with its data model</returns>
        public bool IsDirty()
        {
            return m_isDirty;
        }

        /// <summary>
        /// Gets the validation rules applied for this viewmodel data
        /// </summary>
        public IEnumerable<IValidationRule> Rules { get { return m_model.Rules; } }

        /// <summary>
        /// Initializes a <see cref="IRatingInfoViewModel"/> within a reporitory
        /// </summary>
        public static IComponentViewModel BuildRatingInfoViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IRatingInfo>(model => new DefaultRatingInfoViewModel(model));
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            add
            {
                m_viewModelChangedEventArgs.Add(value);
            }
            remove
            {
                m_viewModelChangedEventArgs.Remove(value);
            }
        }
    }
}
