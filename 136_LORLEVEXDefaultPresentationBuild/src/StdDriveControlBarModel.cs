/*
 * Supplies a control bar view with the online state, the open/close button text and the control
 * bar value of port 0 of a standard drive node. It raises PropertyChanged for ControlBarButtonText
 * whenever the node's controlling state changes.
 */
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders
{
    public class StdDriveControlBarModel : NotifyPropertyChanged, IControlBarModel, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        private IStdDriveNode m_node;

        public StdDriveControlBarModel(IStdDriveNode node)
        {
            m_node = node;

            node.Control.IsControllingChanged += Control_IsControllingChanged;
        }

        private void Control_IsControllingChanged(object sender, EventArgs<bool> e)
        {
            RaisePropertyChanged("ControlBarButtonText");
        }

        public bool IsOnline
        {
            get { return !m_node.Connection.IsOffline(); }
        }

        public string ControlBarButtonText
        {
            // Returns the close text while the node is controlling and the open text otherwise.
            get
            { return m_node.Control.IsControlling ? Properties.Resources.ControlBarButton_CloseControlBar : Properties.Resources.ControlBarButton_OpenControlBar; }
        }

        public IStdDriveControlBarValue ControlBar
        {
            // Null when port 0 is absent from Ports; otherwise the ControlBar of that port's
            // ControlIo.
            get { return m_node.Ports.TryGetValueOrDefaultReadOnly((byte)0)?.ControlIo.ControlBar; }
        }
    }
}
