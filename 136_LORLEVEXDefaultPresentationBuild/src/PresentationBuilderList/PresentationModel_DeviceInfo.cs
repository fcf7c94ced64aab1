/*
 * Lists a standard drive node's ports as DeviceInfoPortModel entries for display. The list is
 * built in the constructor. It is rebuilt through a SingleUpdater on port management whenever an
 * arrangement update carries changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core;
using System.Threading;
using LORLEVEX.Utilities;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.Message;


namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class PresentationModel_DeviceInfo: IRepositoryItem, IDeviceInfoModel
	{
		public ObservableCollection<IPort> PortCollection { get { return m_ports; } }
		public bool IsOnline { get; private set; }

		private readonly ObservableCollection<IPort> m_ports = new ObservableCollection<IPort>();
		IStdDriveNode m_node;
		private SingleUpdater m_portUpdater;

		public PresentationModel_DeviceInfo(IStdDriveNode node)
		{
			m_node = node;
			m_portUpdater = SingleUpdater.Create(m_node.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);
			// Read once here; a later change of connection state does not update IsOnline.
			IsOnline = m_node.Connection.IsOffline() == false;
			LoadDeviceInfoPorts();
		}

		private void PortsChanged(Datum<FullPortArrangement> portArrangment, UpdateInfo updateInfo)
		{
			// An update with an empty change list keeps the current port models.
			if (portArrangment.Value.Changes.Count > 0)
			{
				LoadDeviceInfoPorts();
			}
		}

		private void LoadDeviceInfoPorts()
		{
			// Each rebuild replaces every entry; each port must be a Module or the cast throws
			// InvalidCastException.
			m_ports.Clear();
			if (m_node.Ports.IsNullOrEmpty() == false)
			{
				foreach (IStdDriveModule port in m_node.Ports.Select(x => x.Value))
				{
					Module module = (Module)port;
					m_ports.Add(new DeviceInfoPortModel(module));
				}
			}
		}
	}
}
