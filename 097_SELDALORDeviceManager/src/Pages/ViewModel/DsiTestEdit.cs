/*
 * Casts the given node to IDsiNode, which throws InvalidCastException for any other node kind, and
 * builds one DsiPortTestEdit per port. The resulting list is exposed through Ports for binding.
 */
namespace SELDALOR.DeviceManager.Pages.ViewModel
{
    using LORLEVEX.Model.Core;
    using System.Collections.Generic;
    using System.ComponentModel;

    public class DsiTestEdit : INotifyPropertyChanged
    {
        private LORLEVEX.Model.DSI.Node.IDsiNode m_node;
        private List<IStdDrvPortTestEdit> m_ports;

        public IList<IStdDrvPortTestEdit> Ports
        {
            get { return m_ports; }
        }

        public DsiTestEdit(INode node)
        {
            m_node = (LORLEVEX.Model.DSI.Node.IDsiNode) node;
            m_ports = new List<IStdDrvPortTestEdit>();
            // One row per port in the node's enumeration order; only each pair's Value is passed
            // on.
            foreach (var portPair in m_node.Ports)
            {
                m_ports.Add(new DsiPortTestEdit(portPair.Value));
            }
        }

        protected void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(property)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
