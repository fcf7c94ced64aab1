/*
 * Holds the base view-model state for a list selector: the available ports and groups, the
 * selected port and group, and whether the selector is enabled. Each setter stores the value,
 * calls a protected virtual hook that derived classes can override, and then raises
 * PropertyChanged. The derived class has therefore reacted before listeners are notified.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Framework;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// Class that stores information about available portsInfo and selected port.
    /// It also stores information about available groups, selected group and whether group selector is enabled.
    /// 
    /// </summary>
    public class StdDriveParameterListSelector : NotifyPropertyChanged
    {
        /// <summary>
        /// The property is typed as read-only, yet the setter accepts only an
        /// ObservableCollection&lt;object&gt;, so bound views follow item changes. A null value
        /// throws ArgumentNullException, and any other collection type throws ArgumentException.
        /// </summary>
        public IReadOnlyCollection<object> AvailablePorts
        {
            get
            {
                return m_availablePorts;
            }
            set
            {
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                if (!(value is ObservableCollection<object>))
                {
                    throw new ArgumentException();
                }
                m_availablePorts = value;
                OnAvailablePortsChanged();
                RaisePropertyChanged("AvailablePorts");
            }
        }

        /// <summary>
        /// Starts as an empty collection so the getter never returns null.
        /// </summary>
        private IReadOnlyCollection<object> m_availablePorts = new ObservableCollection<object>();

        protected virtual void OnAvailablePortsChanged()
        {
        }

        /// <summary>
        /// Any object, including null, is accepted, and the hook and notification run even when the
        /// value is unchanged.
        /// </summary>
        public object SelectedPort
        {
            get
            {
                return m_selectedPort;
            }
            set
            {
                m_selectedPort = value;
                OnSelectedPortChanged();
                RaisePropertyChanged("SelectedPort");
            }
        }

        private object m_selectedPort = null;

        protected virtual void OnSelectedPortChanged()
        {
        }

        /// <summary>
        /// Uses the same checks as AvailablePorts: null throws ArgumentNullException, and anything
        /// other than ObservableCollection&lt;object&gt; throws ArgumentException.
        /// </summary>
        public IReadOnlyCollection<object> AvailableGroups
        {
            get
            {
                return m_availableGroups;
            }
            set
            {
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                if (!(value is ObservableCollection<object>))
                {
                    throw new ArgumentException();
                }
                m_availableGroups = value;
                OnAvailableGroupsChanged();
                RaisePropertyChanged("AvailableGroups");
            }
        }

        private IReadOnlyCollection<object> m_availableGroups = new ObservableCollection<object>();

        protected virtual void OnAvailableGroupsChanged()
        {

        }

        public object SelectedGroup
        {
            get
            {
                return m_selectedGroup;
            }
            set
            {
                m_selectedGroup = value;
                OnSelectedGroupChanged();
                RaisePropertyChanged("SelectedGroup");
            }
        }

        private object m_selectedGroup = null;

        protected virtual void OnSelectedGroupChanged()
        {
        }

        /// <summary>
        /// Has no hook; setting it only raises the change notification.
        /// </summary>
        public bool IsListSelectorEnabled
        {
            get
            {
                return m_isListSelectorEnabled;
            }
            set
            {
                m_isListSelectorEnabled = value;
                RaisePropertyChanged("IsListSelectorEnabled");
            }
        }

        private bool m_isListSelectorEnabled;
    }
}
