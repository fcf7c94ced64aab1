/*
 * Wraps a drive rating model for the UI. Reads and writes of the selected option go straight to
 * the model, and the model's DriveRatingChanged and ModelChanged events are raised again as this
 * object's own weak events, with itself as sender. Dirtiness is tracked locally: it is set when a
 * different option is written and cleared by UpdateToModel after the model pushes to its source
 * object. Two factories build it, one from a repository and one from a model directly, and both
 * fall back to a blank view model when there is no model.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultDriveRatingViewModel : NotifyPropertyChanged, IDriveRatingViewModel
    {
        private IDriveRating m_model;
        private bool m_isDirty;

        private int m_initialDriveRating;

        public DefaultDriveRatingViewModel(IDriveRating model)
        {
            m_model = model;
            m_initialDriveRating = model.SelectedDriveRatingOption;
            m_model.DriveRatingChanged += new EventHandler<EventArgs>(ModelDriveRatingChanged);
            m_model.ModelChanged += new EventHandler<System.EventArgs>(ModelChangedAction);
        }

        private WeakEvent<EventArgs> m_driveRatingChangedEventArgs = new WeakEvent<EventArgs>();
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        private void ModelChangedAction(object sender, EventArgs e)
        {
            // Passing this instead of the original sender makes listeners see the view model, not
            // the model, as the source.
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        private void ModelDriveRatingChanged(object sender, EventArgs e)
        {
            m_driveRatingChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        public int SelectedDriveRatingOption
        {
            get 
            {
                return m_model.SelectedDriveRatingOption; 
            }
            set
            {
                // If the value doesn't change, no need to update drive rating
                if (m_model.SelectedDriveRatingOption != value)
                {
                    // Dirty is set before the model write, so anything the write triggers already
                    // sees IsDirty as true. Writing the same option, for example 2 over 2, skips
                    // this block and leaves the flag untouched.
                    m_isDirty = true;
                    m_model.SelectedDriveRatingOption = value;
                }
            }
        }

        /// <summary>
        /// returns a read-only list of string drive rating options
        /// </summary>
        public string[] DriveRatingOptions
        {
            get 
            {
                return m_model.DriveRatingOptions;
            }
        }

        /// <summary>
        /// determine Whether Drive Rating Should be enabled    
        /// </summary>
        public bool IsSelectedDriveRatingEnabled
        {
            get
            {
                return m_model.IsSelectedDriveRatingEnabled;
            }
        }

        public void RetrieveFromModel()
        {
            // This reloads the model from its source without resetting IsDirty, so an unsaved
            // change still reads as dirty afterward.
            m_model.RetrieveFromSourceObject();
        }

        public void UpdateToModel()
        {
            m_model.UpdateToSourceObject();
            // The flag is cleared only after the model update returns, so if that call throws, the
            // view model stays dirty.
            m_isDirty = false;
        }

        public bool IsDirty()
        {
            return m_isDirty;
        }

        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                return m_model.Rules;
            }
        }
        /// <summary>
        /// Creates the IDriveRatingViewModel
        /// </summary>
        public static IComponentViewModel BuildDriveRatingViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IDriveRating>((model) => { return new DefaultDriveRatingViewModel(model); });
        }

        public static IComponentViewModel BuildDriveRatingViewModel(IDriveRating model)
        {
            // This overload takes the model directly instead of looking it up in a repository, and
            // a null model yields a BlankViewModel instead of an exception.
            if (model != null)
            {
                return new DefaultDriveRatingViewModel(model);
            }
            else
            {
                return new BlankViewModel();
            }
        }

        #region IDriveRatingViewModel Members


        public event EventHandler<EventArgs> DriveRatingChanged
        {
            add { m_driveRatingChangedEventArgs.Add(value); }
            remove { m_driveRatingChangedEventArgs.Remove(value);}
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }

        #endregion
    }
}
