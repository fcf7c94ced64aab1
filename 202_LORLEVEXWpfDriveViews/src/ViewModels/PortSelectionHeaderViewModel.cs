/*
 * Builds the port choices for a header selector and tracks the selected port number. The list
 * starts with an all-ports entry keyed -1, followed by one entry per port. Both constructors fill
 * the list once from the port collection and start with -1 selected. Any selection not found in
 * the list falls back to -1.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class PortSelectionHeaderViewModel : NotifyPropertyChanged, IPortSelectionHeaderViewModel
    {
        #region Private Fields

        private readonly ObservableCollection<KeyValuePair<int, string>> m_ports = new ObservableCollection<KeyValuePair<int, string>>();
        private int m_selectedPort;
        private IPortCollection m_portCollectionModel;

        #endregion Private Fields

        #region Public Properties

        public ObservableCollection<KeyValuePair<int, string>> Ports
        {
            get
            {
                return m_ports;
            }
        }

        public int SelectedPort
        {
            get
            {
                return m_selectedPort;
            }

            set
            {
                // The change is announced whenever the requested value differs, even when
                // SetSelectedPort stores -1 instead. Example: with 2 selected and no port 9,
                // setting 9 stores -1 and raises the change.
                if (value != m_selectedPort)
                {
                    SetSelectedPort(value);
                    RaisePropertyChanged("SelectedPort");
                }
            }
        }

        #endregion Public Properties

        #region Public Constructors

        public PortSelectionHeaderViewModel(ModelRepository repository)
        {
            m_portCollectionModel = repository.Get<IPortCollection>();
            ResetPortsList();
            SetSelectedPort(null);
        }

        public PortSelectionHeaderViewModel(IPortCollection ports)
        {
            m_portCollectionModel = ports;
            ResetPortsList();
            SetSelectedPort(null);
        }

        #endregion Public Constructors

        #region Private Methods

        private bool IsPortNumberInList(int? value)
        {
            // Null never matches: the value != null test fails even though GetValueOrDefault would
            // give 0.
            return Ports.Any(test => test.Key == value.GetValueOrDefault() && value != null);
        }

        private void ResetPortsList()
        {
            m_ports.Clear();

            // Key -1 always comes first. Example: port 3 described as Axis becomes (3, "3 -
            // Axis").
            m_ports.Add(new KeyValuePair<int, string>(-1, Resources.AllPorts));

            foreach (var port in m_portCollectionModel.PortCollection)
            {
                m_ports.Add(new KeyValuePair<int, string>(port.PortNum, port.PortNum.ToString(CultureInfo.CurrentCulture) + " - " + port.PortDescription));
            }
        }

        private void SetSelectedPort(int? value)
        {
            if (value.IsNull() || IsPortNumberInList(value) == false)
            {
                m_selectedPort = -1;
            }
            else
            {
                m_selectedPort = value.Value;
            }
        }

        #endregion Private Methods
    }
}
