/*
 * Adapts the data item browser view model to choosing a peripheral to add. It owns one
 * PeripheralAddDibClientManager, forwards the list of available peripherals to it, and exposes the
 * chosen peripheral through SelectedPeripheral with change notification. Replacing the available
 * list always clears the selection. The search, breadcrumb, data source and item members return
 * fixed empty or null values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.DrivePresentationModels.Models;
using TorvaZa.UI.ViewModels;

namespace LORLEVEX.WpfViews.PeripheralViewModels
{
    /// <summary>
    /// The public constructor creates a new client manager and chains to the private constructor,
    /// which passes it to the base class with "Tag" and also keeps it in m_dibClientManager, so the
    /// base and this class share one instance.
    /// </summary>
    public class PeripheralAddViewModel : DataItemBrowserViewModel
    {
        // -----------------------------------------------------------------------------------
        public PeripheralAddViewModel()
            : this(new PeripheralAddDibClientManager())
        {
        }

        // -----------------------------------------------------------------------------------
        #region Member Variables
        private readonly PeripheralAddDibClientManager m_dibClientManager;
        #endregion

        // -----------------------------------------------------------------------------------
        #region IsAddPeripheralEnabled Property
        /// <summary>
        /// Gets or sets a value indicating whether the user can add a new peripheral
        /// </summary>
        public bool IsAddPeripheralEnabled
        {
            get
            {
                return m_isAddPeripheralEnabled;
            }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                m_isAddPeripheralEnabled = value;
                NotifyPropertyChanged("IsAddPeripheralEnabled");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region ClientManager Property
        /// <summary>
        /// Gets the value of DibClientManager
        /// </summary>
        public PeripheralAddDibClientManager DibClientManager
        {
            [DebuggerStepThrough]
            get
            {
                return m_dibClientManager;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region AvailablePeripherals Property
        /// <summary>
        /// Gets the value of AvailablePeripherals
        /// </summary>
        public IEnumerable<IPeripheralToAdd> AvailablePeripherals
        {
            [DebuggerStepThrough]
            get
            {
                // Reads through to the manager, so a list assigned directly on
                // DibClientManager.Peripherals shows up here too.
                return m_dibClientManager.Peripherals;
            }
            set
            {
                // The list is stored on the client manager rather than here, so the manager's next
                // DrillInFor works on the new list.
                m_dibClientManager.Peripherals = value;
                NotifyPropertyChanged("AvailablePeripherals");
                // Runs after the list notification; going through the property raises
                // SelectedPeripheral, so listeners see the selection cleared every time the list
                // is replaced.
                SelectedPeripheral = null;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region SelectedPeripheral Property
        /// <summary>
        /// Gets the value of SelectedPeripheral
        /// </summary>
        public IPeripheralToAdd SelectedPeripheral
        {
            [DebuggerStepThrough]
            get
            {
                return m_selectedPeripheral;
            }
            set
            {
                // There is no equality check, so assigning the current value again still notifies
                // listeners.
                m_selectedPeripheral = value;
                NotifyPropertyChanged("SelectedPeripheral");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region Member Variables
        private IPeripheralToAdd m_selectedPeripheral;
        /// <summary>
        /// Adding starts out enabled.
        /// </summary>
        private bool m_isAddPeripheralEnabled = true;
        #endregion

        // -----------------------------------------------------------------------------------
        #region Private Methods and Functions
        private PeripheralAddViewModel(PeripheralAddDibClientManager clientManager)
            : base(clientManager, "Tag")
        {
            // This is the same instance the base constructor received, so setting Peripherals here
            // changes what the base browser drills into.
            m_dibClientManager = clientManager;
        }
        #endregion

        #region Extras

        /// <summary>
        /// The search members report no error, no filter text and no recent entries.
        /// </summary>
        public string SearchErrorIndicatorMessage
        {
            get
            {
                return string.Empty;
            }
        }

        public string SearchFilterText
        {
            get
            {
                return null;
            }
        }

        public bool SearchMruListHasItems
        {
            get
            {
                return false;
            }
        }

        public IEnumerable SearchMruList
        {
            get
            {
                // yield break gives an empty sequence on each enumeration rather than null.
                yield break;
            }
        }

        public IEnumerable Crumbs
        {
            get
            {
                yield break;
            }
        }

        public IEnumerable DataSourcesItems
        {
            get
            {
                yield break;
            }
        }

        #endregion

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public object SelectedItem { get; set; }
        public IEnumerable ItemsSource
        {
            // ItemsSource and Items return null, not an empty sequence.
            get { return null; }
        }
        public IEnumerable Items
        {
            get { return null; }
        }
    }
}
