/*
 * Presents the drive ports of a DSI node as a dictionary of per-port status items keyed by port
 * number. The constructor builds one MultiDeviceStatus for each port whose module the node reports
 * as a drive and subscribes to its PropertyChanged. It also reads the node's connection state
 * once. Any change on a port item re-inserts that item under its port number and raises a
 * PortDictionary change on this model. EnableUpdates and DisableUpdates pass the call on to every
 * port item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.DeviceStatus
{
   public class DsiMultiPresentationModel_DeviceStatus : IMultiDeviceStatus, LORLEVEX.PresentationModels.Repository.IRepositoryItem
   {
      #region Variables

      public event PropertyChangedEventHandler PropertyChanged;
      private Dictionary<int, IFeedbackStatusPort> m_ports;
      private IDsiNode m_node;

      #endregion

      #region Construction

      public DsiMultiPresentationModel_DeviceStatus(IDsiNode node)
      {
         m_node = node;
         m_ports = new Dictionary<int, IFeedbackStatusPort>();
         AddPorts();
         // IsOnline is set only here; nothing in this class refreshes it later.
         IsOnline = !m_node.Connection.IsOffline();
      }

      #endregion

      #region Member Functions

      private void AddPorts()
      {
         foreach (var port in m_node.Ports)
         {
            if (m_node.IsDrive(port.Value.ModuleId))
            {
               var item = new MultiDeviceStatus(port.Value);
               item.PropertyChanged += Item_PropertyChanged;
               // Dictionary.Add throws if two drive ports report the same PortNum.
               m_ports.Add(item.PortNum, item);
            }
         }
      }

      private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         var senderObject = (MultiDeviceStatus)sender;
         m_ports.Remove(senderObject.PortNum);
         m_ports.Add(senderObject.PortNum, senderObject);
         // Listeners see one PortDictionary notification per property change on any port,
         // whichever property it was.
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PortDictionary"));
      }

      public void EnableUpdates()
      {
         foreach (var port in PortDictionary)
         {
            port.Value.EnableUpdates();
         }
      }

      public void DisableUpdates()
      {
         foreach (var port in PortDictionary)
         {
            port.Value.DisableUpdates();
         }
      }

      public IDictionary<int, IFeedbackStatusPort> PortDictionary
      {
         get { return m_ports; }
      }

      public bool IsOnline { get; private set; }
      #endregion
   }
}
