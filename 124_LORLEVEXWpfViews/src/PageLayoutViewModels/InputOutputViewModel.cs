/*
 * Shows one data type from the datalink model: its name, its size and its member list for a grid.
 * The constructor copies these from the IDatatypeInfo at once through LoadComponentViewModelData,
 * whose setters raise change notifications. Parameter column visibility is read live from the
 * repository's IDatalinkEnables. Validation errors come from the members' datalink contexts.
 */
using LORLEVEX.PresentationModels;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// ViewModel for an Input Output page
    /// </summary>
    public class InputOutputViewModel : NotifyPropertyChanged, IInputOutputViewModel
    {
        #region Fields
        ModelRepository                             m_repository;
        Guid                                        m_frameworkModalEventScope;
        /// <summary>
        /// Source for every reload; LoadComponentViewModelData reads it again each time.
        /// </summary>
        IDatatypeInfo                               m_datatypeInfo;       
        IReadOnlyList<IDatatypeMember>              m_dataGridItemsSource;
        string                                      m_dataTypeName;
        string                                      m_dataTypeSize;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Event scopes
        /// </summary>
        public IEventScopes EventScopes { get; private set; }

        /// <summary>
        /// Name of this data type.
        /// </summary>
        public string DataTypeName
        {
            get { return m_dataTypeName; }
            private set
            {
                m_dataTypeName = value;
                RaisePropertyChanged("DataTypeName");
            }
        }

        /// <summary>
        /// Size of this data type.
        /// </summary>
        public string DataTypeSize
        {
            get { return m_dataTypeSize; }
            private set
            {
                m_dataTypeSize = value;
                RaisePropertyChanged("DataTypeSize");
            }
        }        

        /// <summary>
        /// Items to display in the grid.
        /// </summary>
        public IReadOnlyList<IDatatypeMember> DataGridItemsSource
        {
            get { return m_dataGridItemsSource; }
            private set
            {
                m_dataGridItemsSource = value;
                RaisePropertyChanged("DataGridItemsSource");
            }
        }

        public bool IsParameterColumnVisible
        {
            get
            {
                // Parameterless construction leaves the repository null, which hides the column.
                if (m_repository == null)
                    return false;

                // Read on every access; this class raises no change notification for it, so
                // bindings update only when they read it again.
                var datalinkEnables = m_repository.Get<IDatalinkEnables>();
                return datalinkEnables.IsParameterColumnVisible;
            }
           
        }

        /// <summary>
        /// Sets visibility to visible if IsParameterColumnVisible to true, or Collapsed if IsParameterColumnVisible to false.
        /// </summary>
        public Visibility ParameterColumnVisibility
        {
            get
            {
                // Maps true to Visible and false to Collapsed, so a hidden column takes no layout
                // space.
                return IsParameterColumnVisible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool HasValidationErrors()
        {
            var dt = DataGridItemsSource;
            if (dt == null)
                return false;
            // A member without a datalink context counts as error-free; for three members whose
            // contexts are null, error-free and in error, the result is true.
            return dt.Any(a => a.DatalinkContext?.HasErrors ?? false);            
        }
        #endregion Properties

        #region Constructor
        public InputOutputViewModel()
        {
        }

        public InputOutputViewModel(IDatatypeInfo datatypeInfo, ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository               = repository;
            EventScopes                = m_repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_datatypeInfo             = datatypeInfo;
            // Loading in the constructor fills the properties before any binding reads them.
            LoadComponentViewModelData();
        }
        #endregion Constructor

        #region Methods
        public void SubmitComponentViewModelData()
        {
        }

        /// <summary>
        /// Load the model data pages data into this components view model
        /// </summary>
        public void LoadComponentViewModelData()
        {
            // Each setter raises its own notification, so a reload refreshes the name, the size
            // and the grid together.
            DataTypeName          = m_datatypeInfo.Name;
            DataTypeSize          = m_datatypeInfo.Size;
            DataGridItemsSource   = m_datatypeInfo.DatatypeMemberList;
        }

        public bool IsDirty()
        {
            // Always reports no unsaved changes.
            return false;
        }
        #endregion Methods
    }
}
