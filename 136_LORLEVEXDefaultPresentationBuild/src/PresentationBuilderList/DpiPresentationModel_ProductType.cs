/*
 * Lets a user pick which port type arrangement a DPI node uses. The constructor reads the
 * arrangement list for port 0 and turns it into variations whose values are list indexes. Choosing
 * a different index writes that arrangement to the node's port management. ConfirmAndValidate
 * checks a candidate index with the node and the user first. A SingleUpdater on port management
 * reloads the selection when the arrangement data updates.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.DefaultPresentationBuilders.DpiNode;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DpiPresentationModel_ProductType : NotifyPropertyChanged, IProductType, LORLEVEX.PresentationModels.Repository.IRepositoryItem
	{
		public DpiPresentationModel_ProductType(NodeWithHostConnection nodeWithConnection)
		{
			m_node = (IDpiNode)nodeWithConnection.Node;
			m_connection = nodeWithConnection.Connection;
			// The updater calls UpdaterUpdate on port management updates, and CanWriteRefreshed
			// re-announces IsDeviceTypeEnabled.
			m_updater = SingleUpdater.Create(m_node.PortManagement, ThreadInvoker.InfiniteTimeout, UpdaterUpdate);
			m_node.CanWriteRefreshed += Node_CanWriteRefreshed;

			DeviceType = m_node.PrimaryModule.DeviceInfo.GetTypeString();
			m_selectedDeviceTypeVariation = 0;
			GetDeviceTypeVariations();
		}

		void Node_CanWriteRefreshed(object sender, EventArgs e)
		{
			RaisePropertyChanged(nameof(IsDeviceTypeEnabled));
		}

		public string DeviceType { get; private set; }

		public ICollection<Datum<ushort>> DeviceTypeVariations { get; private set; }

		public ushort SelectedDeviceTypeVariation
		{
			get
			{
				return m_selectedDeviceTypeVariation;
			}

			set
			{
				// Setting the same index does nothing; a new index is stored, its arrangement is
				// written to the node, then listeners are told.
				if (value != m_selectedDeviceTypeVariation)
				{
                    m_selectedDeviceTypeVariation = value;
                    SetNewPortArrangement(value);
					RaisePropertyChanged(nameof(SelectedDeviceTypeVariation));
				}
			}
		}

		/// <summary>
		/// Returns false for an index outside the list, or when the node rejects the arrangement
		/// after the error is shown with an OK button. With side effects the user is asked OK or
		/// Cancel; only a request that returns true with an answer other than OK rejects, otherwise
		/// true is returned.
		/// </summary>
		public bool ConfirmAndValidate(ushort value)
		{
			TypePortData typePortData;
			if (!m_typePortDataList.TryGetAt(value, out typePortData))
				return false;

			var response = m_node.PortManagement.Validate(typePortData.Arrangement);
			if (!response.Result.IsSuccess())
			{
				var message = new ErrorMessage(response.Result, MessageInputButtonData.GetOk());
				m_node.UserConfirmation.RequestInput(message);
				return false;
			}

			if (response.SideEffects.Count > 0)
			{
				var userMessageCallback = new ImageStringMessage(response.MainChangeDescription, response.GetConfirmationMessage(), MessageInputButtonData.GetOkCancel());
				if (m_node.UserConfirmation.RequestInput(userMessageCallback) && (userMessageCallback.Response != MessageInputButtons.OK))
					return false;
			}
			return true;
		}

		public bool IsDeviceTypeEnabled
		{
			// Editable only while the node allows writes and the connection is offline.
			get { return m_node.PortManagement.CanWrite.IsSuccess() && m_connection.IsOffline(); }
		}

		public void RetrieveFromSourceObject()
		{
			// With at most one variation, or no port 0, the list and selection stay as they are
			// and only the notification below is sent.
			if (DeviceTypeVariations.Count > 1 && m_node.Ports.ContainsKey(0))
			{
				using (var token = new TaskToken())
				{
					m_typePortDataList = m_node.PortManagement.GetPortTypes(token, 0);
				}

				// Writing the field skips the setter, so reselecting does not write the
				// arrangement back. If several entries match the current port 0 type the last
				// wins: matches at 1 and 2 leave the selection at 2.
				for (ushort i = 0; i < m_typePortDataList.Count; ++i)
				{
					if (m_typePortDataList[i].Arrangement.Ports[0] == m_node.PortManagement.Data.Value.Ports[0])
					{
						m_selectedDeviceTypeVariation = i; //just incase something was omitted or duplicated.
					}
				}
			}
            
			RaisePropertyChanged(nameof(SelectedDeviceTypeVariation));
		}

		public void UpdateToSourceObject()
		{
		}

		private void GetDeviceTypeVariations()
		{
			var typeCollection = new List<Datum<ushort>>();
			List<TypePortData> portDataList;
			using (var token = new TaskToken())
			{
				portDataList = m_node.PortManagement.GetPortTypes(token, 0);
			}

			m_typePortDataList = portDataList;
			// A null list leaves the variations empty and the selection at the 0 the constructor
			// set.
			if (portDataList.IsNotNull())
			{
				for (ushort i = 0; i < portDataList.Count; ++i)
				{
					if (portDataList[i].Arrangement.Ports[0] == m_node.PortManagement.Data.Value.Ports[0])
					{
						m_selectedDeviceTypeVariation = i; //just incase something was omitted or duplicated.
					}

					// Each variation's value is its index into m_typePortDataList, which is how
					// the selection and ConfirmAndValidate map back to an arrangement.
					typeCollection.Add(new Datum<ushort>(i, portDataList[i].TypeText, DateTime.MinValue));
				}
			}
			DeviceTypeVariations = typeCollection;
		}

		private void SetNewPortArrangement(int index)
		{
			using (var updatedDataSet = new UpdatedDataSet((INode)m_node))
			{
				m_node.PortManagement.SetData(m_typePortDataList[index].Arrangement, DateTime.UtcNow, updatedDataSet);
			}
		}

		private void UpdaterUpdate(Datum<FullPortArrangement> arg1)
		{
			// Skips the reload once the node is disposed, since it reads the node's ports and port
			// management.
			if (!m_node.IsDisposed)
				RetrieveFromSourceObject();
		}

		public IEnumerable<IValidationRule> Rules { get { return new List<IValidationRule>(); } }

		private List<TypePortData> m_typePortDataList;
		private ushort m_selectedDeviceTypeVariation;
		private SingleUpdater m_updater;
		private LORLEVEX.Utilities.Message.IConnection m_connection;
		private IDpiNode m_node;
	}
}
