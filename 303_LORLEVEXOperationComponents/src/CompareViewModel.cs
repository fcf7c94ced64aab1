/*
 * Filters a list of per-port differences for a compare dialog by a selected port and a selected
 * difference type. The constructor copies the incoming list, then builds the port choices and type
 * choices from it, and both selections start on their "all" entries. DifferencesList is rebuilt by
 * MakeDifferencesList on every read, so changing SelectedPort or SelectedCompareType only raises
 * notifications and the bound view pulls a freshly filtered list. The Close command finishes the
 * dialog through the inherited user-input signal.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.OperationComponents.Properties;
using System;
using System.Globalization;

namespace LORLEVEX.OperationComponents
{
    public class CompareViewModel : ProcessDialogUserInput
    {
        /// <summary>
        /// Each read wraps the filter result in a new collection, so edits made to the returned
        /// list are not kept.
        /// </summary>
        public IList<IPortDifference> DifferencesList
        {
            get
            {
                return new ObservableCollection<IPortDifference>(MakeDifferencesList());
            }
        }
        public bool HasAnySelectedDifferences
        {
            get
            {
                // Counting the filtered list runs the whole filter again on each read.
                return DifferencesList.Count > 0;
            }
        }

        public bool HasAnyDifferences
        {
            get
            {
                return m_fullDifferencesList.Count == 0;
            }
        }

        public ICommand CloseCommand { get; }

        public IList<KeyValuePair<byte, string>> Ports
        {
            get
            {
                return m_ports;
            }
        }

        public byte SelectedPort
        {
            get
            {
                return m_selectedPort;
            }
            set
            {
                // An equal value is ignored, so re-selecting the current port raises no
                // notifications.
                if (value != m_selectedPort)
                {
                    m_selectedPort = value;
                    RaisePropertyChanged("DifferencesList");
                    RaisePropertyChanged("HasAnySelectedDifferences");
                    RaisePropertyChanged("SelectedPort");
                }
            }
        }

        public IList<string> CompareTypes
        {
            get
            {
                return m_compareTypes;
            }
        }

        public string SelectedCompareType
        {
            get
            {
                return m_selectedCompareType;
            }
            set
            {
                if (value != m_selectedCompareType)
                {
                    m_selectedCompareType = value;
                    RaisePropertyChanged("DifferencesList");
                    RaisePropertyChanged("HasAnySelectedDifferences");
                    RaisePropertyChanged("SelectedCompareType");
                }
            }
        }

        /// <summary>
        /// The all-ports entry uses 255 as its key, and MakeDifferencesList treats that key as "no
        /// port filter".
        /// </summary>
        private static byte m_allPortsKey = byte.MaxValue;
        private readonly IList<KeyValuePair<byte, string>> m_ports = new ObservableCollection<KeyValuePair<byte, string>>();
        private readonly IList<string> m_compareTypes = new List<string>();
        private byte m_selectedPort = m_allPortsKey;
        /// <summary>
        /// Starts on the all-types entry, which InitializeTypesList puts first in the type list.
        /// </summary>
        private string m_selectedCompareType = Resources.AllTypes;
        private IList<IPortDifference> m_fullDifferencesList;

        public CompareViewModel(IList<IPortDifference> differencesList)
        {
            m_fullDifferencesList = new ObservableCollection<IPortDifference>(differencesList);

            RaisePropertyChanged(nameof(HasAnyDifferences));

            CloseCommand = new RelayCommand(CloseMethod);
            InitializePortsList();
            InitializeTypesList();
            RaisePropertyChanged("DifferencesList");
            RaisePropertyChanged("HasAnySelectedDifferences");
        }

        /// <summary>
        /// Takes one of four paths. All ports with all types returns the stored list itself. All
        /// ports with one type trims every port to that type. One port with all types keeps whole
        /// entries for that port. One port with one type trims the first entry for that port.
        /// Example: port 3 with all types keeps every entry whose Port is 3, unchanged.
        /// </summary>
        private IList<IPortDifference> MakeDifferencesList()
        {
            if (SelectedPort == m_allPortsKey)
            {
                if (SelectedCompareType == Resources.AllTypes)
                {
                    return m_fullDifferencesList;
                }

                return AddAllPortsAndSomeTypes();
            }
            else
            {
                if (SelectedCompareType == Resources.AllTypes)
                {
                    return m_fullDifferencesList.Where(x => x.Port == SelectedPort).ToList();
                }
                return AddSelectedPortAndSelectedType();
            }
        }

        /// <summary>
        /// Builds new PortDifference objects holding only the selections whose Title equals the
        /// chosen type; a port with no such selection is left out rather than shown empty.
        /// </summary>
        private IList<IPortDifference> AddAllPortsAndSomeTypes()
        {
            IList<IPortDifference> differenceSelectionsList = new List<IPortDifference>();
            foreach (var portDifference in m_fullDifferencesList)
            {
                var matchingDifferenceSelections = portDifference.DifferenceSelections.Where(x => x.Title.Equals(SelectedCompareType)).ToList();
                if (matchingDifferenceSelections.Count > 0)
                {
                    differenceSelectionsList.Add(new PortDifference(portDifference.Device, portDifference.Port, matchingDifferenceSelections));
                }
            }

            return differenceSelectionsList;
        }

        private IList<IPortDifference> AddSelectedPortAndSelectedType()
        {
            IList<IPortDifference> differenceSelectionsList = new List<IPortDifference>();
            // Only the first entry for the selected port is used; any further entries with the
            // same port are not searched.
            var matchingDifferences = m_fullDifferencesList.Select(x => x).Where(x => x.Port == SelectedPort).FirstOrDefault();
            // When no entry has that port, the result is an empty list, never null.
            if (matchingDifferences.IsNull())
            {
                return differenceSelectionsList;
            }

            var matchingDifferenceSelections = matchingDifferences.DifferenceSelections.Where(x => x.Title.Equals(SelectedCompareType)).ToList();
            if (matchingDifferenceSelections.Count > 0)
            {
                differenceSelectionsList.Add(new PortDifference(matchingDifferences.Device, matchingDifferences.Port, matchingDifferenceSelections));
            }

            return differenceSelectionsList;
        }

        private void CloseMethod(object obj)
        {
            ProcessUserInput(UserInput.Finish);
        }

        private void InitializePortsList()
        {
            // The all-ports entry goes first, so it is the default item. One entry per port
            // difference follows in list order, labelled with the localized port number and the
            // device.
            m_ports.Clear();
            m_ports.Add(new KeyValuePair<byte, string>(m_allPortsKey, Resources.AllPorts));
            foreach (var portDifference in m_fullDifferencesList)
            {
                m_ports.Add(new KeyValuePair<byte, string>(portDifference.Port, 
                    string.Format(CultureInfo.CurrentCulture, Resources.Compare_PortFilterItem, Math2.ToLocalString(portDifference.Port), portDifference.Device)));
            }
        }

        private void InitializeTypesList()
        {
            IEnumerable<IDifferenceSelection> uniqueDifferenceSelections = new List<IDifferenceSelection>();
            foreach (var portDifference in m_fullDifferencesList)
            {
                // Union drops repeated selections across all ports, compared by the selections'
                // own equality.
                uniqueDifferenceSelections = uniqueDifferenceSelections.Union(portDifference.DifferenceSelections);
            }
            m_compareTypes.Clear();
            // The titles are then made distinct, so two different selections with the same title
            // give one filter entry. The all-types entry is inserted at the front afterwards.
            m_compareTypes.AddRange(uniqueDifferenceSelections.Select(x => x.Title).Distinct().ToList());
            m_compareTypes.Insert(0, Resources.AllTypes);
        }
    }
}
