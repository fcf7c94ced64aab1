using LORLEVEX.PresentationModels;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PageLayoutViews;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// Builds one tab per data type and remembers the chosen tab by header name in the datalink
    /// model, so the selection survives rebuilding the tabs.
    /// </summary>
    public class DataTypeRegionViewModel : NotifyPropertyChanged, IDataTypeRegionViewModel
    {
        #region Fields
        /// <summary>
        /// Event scopes
        /// </summary>
        public IEventScopes                     EventScopes { get; private set; }
        ModelRepository                         m_repository;
        Guid                                    m_frameworkModalEventScope;
        ObservableCollection<TabControlItem>    m_tabControlItems;
        object                                  m_selectedItem;
        bool                                    m_isDirty;
        #endregion Fields
        
        #region Properties
        public IReadOnlyCollection<TabControlItem> TabControlItems
        {
            get { return m_tabControlItems; }
        }
        
        /// <summary>
        /// The selected item in the tab control.
        /// If set to null, sets it to the first available tab.
        /// </summary>
        public object SelectedItem
        {
            get { return m_selectedItem; }
            set
            {
                m_selectedItem = SetSelectedItem(value);
                RaisePropertyChanged("SelectedItem");
            }
        }

        public bool HasBeenLoaded { get; } = true;
        #endregion

        #region Constructor
        public DataTypeRegionViewModel(ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository               = repository;
            EventScopes                = m_repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;

            var datalinkEnables = m_repository.Get<IDatalinkEnables>();
            // Subscribed for the model's lifetime; the model keeps this view model alive.
            datalinkEnables.PropertyChanged += ModelPropertyChanged;

            RefreshTabControlItems();
            // Store the state
            m_isDirty = false;
        }
        #endregion Constructor

        public bool IsDirty()
        {
            return m_isDirty;
        }

        /// <summary>
        /// Set the last selected tab to the value that was passed in.
        /// If is null, tries to find a previously selected tab to select, or the first tab if nothing found in setup model.
        /// If something set, writes value to setup model.
        /// </summary>
        object SetSelectedItem(object value)
        {
            if (value != null)
            {
                // user choose something. 
                // Writing it to setup model.
                m_repository.Get<IDatalinkEnables>().SelectedTabName = ((TabControlItem)value).Header;
                return value;
            }
              
            if (m_repository.Get<IDatalinkEnables>().SelectedTabName != null)
            {
                // restore old from model, if possible
                foreach(var item in TabControlItems)
                {
                    if (item.Header == m_repository.Get<IDatalinkEnables>().SelectedTabName)
                    {
                        return item;
                    }
                }
                // A remembered name with no matching tab leaves nothing selected and keeps the
                // remembered name.
                return null;
            }
            // With no remembered name, the first tab is chosen and remembered; with no tabs both
            // stay null.
            m_repository.Get<IDatalinkEnables>().SelectedTabName = TabControlItems.FirstOrDefault()?.Header;
            return   TabControlItems.FirstOrDefault();
        }

        /// <summary>
        /// Handler for any change to datalink enables and the property DataTypeInfoList. Refreshes.
        /// </summary>
        void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DatatypeInfoList")
            {               
                RefreshTabControlItems();
            }
        }

        /// <summary>
        /// Refreshes the <see cref="m_tabControlItems"/> collection by following <see cref="IDatalinkEnables"/> model.
        /// </summary>
        void RefreshTabControlItems()
        {
            // A new collection replaces the old one, so the view only updates through the
            // TabControlItems notification below.
            m_tabControlItems = new ObservableCollection<TabControlItem>();
            foreach (var item in m_repository.Get<IDatalinkEnables>().DatatypeInfoList)
            {
                m_tabControlItems.Add(new TabControlItem(item.Type,  new InputOutputView(item, m_repository, m_frameworkModalEventScope)));
            }

            var name = m_repository.Get<IDatalinkEnables>().SelectedTabName;
            // Goes through the setter, so a null result falls back to the rules in
            // SetSelectedItem.
            SelectedItem = m_tabControlItems.FirstOrDefault(a => a.Header == name);
            RaisePropertyChanged("TabControlItems");
            m_isDirty = true;
        }

        public bool HasValidationErrors()
        {
            return false;
        }

        public void SetFocus()
        {
        }
    }
}
