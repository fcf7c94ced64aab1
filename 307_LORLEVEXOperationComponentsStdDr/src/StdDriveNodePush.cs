/*
 * Merges the configured online node's settings into the base offline node through a throwaway
 * copy. Initialize must run first to capture both nodes. A push clones the offline node and copies
 * all online config onto it. It then builds a port map from the copy plus optional temporary
 * modules present only offline, writes that map, and restores those offline-only modules' config.
 * Finally it pushes the copy back onto the offline node.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.OperationComponents.StdDrive
{
  public class StdDriveNodePush : INodePush, IDeviceConfiguration
  {
    private IStdDriveNode m_onlineNode;
    private IStdDriveNode m_offlineNode;
    #region IDeviceConfiguration

    public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

    public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
    {
      m_offlineNode = (IStdDriveNode)workflowConfiguration.BaseNode;
      m_onlineNode = (IStdDriveNode)workflowConfiguration.ConfiguredNode;
      InitializeResult = new InitResult(Result.GetSuccessResult());
    }
    public void PushConfiguredNodeToBaseNode(TaskToken token)
    {
      // The using block disposes the copy even if a later step throws.
      using (IStdDriveNode cacheNode = SetupCache())
      {
        Dictionary<byte, DraroVioId> portInfos = AddOptionalPeripherals(cacheNode);
        SyncCacheToOffline(portInfos, cacheNode, token);
      }
    }
    #endregion

    private IStdDriveNode SetupCache()
    {
      //Create a copy of the offline node to serve as the cache
      IStdDriveNode cacheNode = (IStdDriveNode)m_offlineNode.CloneAndInitOffline();

      //Apply changed parameters from the online to the cache
      m_onlineNode.PushToNode(cacheNode, RecordTypes.AllConfig);
      return cacheNode;
    }
    /// <summary>
    /// Starts from the ports the copy holds after the online push. An optional offline module is
    /// added only where its port is still free, so an online entry wins on a shared port.
    /// </summary>
    private Dictionary<byte, DraroVioId> AddOptionalPeripherals(IStdDriveNode cacheNode)
    {
      Dictionary<byte, DraroVioId> desiredPortArrangement = new Dictionary<byte, DraroVioId>();
      //load ports and modules from the cached node
      foreach (KeyValuePair<byte, DraroVioId> portInfo in cacheNode.PortManagement.Data.Value.Ports)
      {
        desiredPortArrangement.Add(portInfo.Key, portInfo.Value);
      }
      //Add any peripherals that weren't online to the port map
      foreach (KeyValuePair<byte, IStdDriveModule> module in m_offlineNode.Ports)
      {
        if (IsOptional(module.Value) && !desiredPortArrangement.ContainsKey(module.Key))
        {
          desiredPortArrangement.Add(module.Key, module.Value.ModuleId);
        }
      }
      return desiredPortArrangement;
    }
    private void SyncCacheToOffline(Dictionary<byte, DraroVioId> portInfos, IStdDriveNode cacheNode, TaskToken token)
    {
      //Apply new port arrangement to the cache
      FullPortArrangement portManagement = new FullPortArrangement(portInfos, cacheNode.PrimaryModule.PortNumber, cacheNode.ConnectedModule.PortNumber);
      using (UpdatedDataSet updateMarker = new UpdatedDataSet(cacheNode))
      {
        cacheNode.PortManagement.SetData(portManagement, System.DateTime.UtcNow, updateMarker);
      }

      //Apply peripherals that are missing online to the cache
      foreach (KeyValuePair<byte, IStdDriveModule> module in cacheNode.Ports)
      {
        // Only optional modules absent online get their offline config restored, and only when the
        // offline and cached modules are compatible. Otherwise the cached module keeps what it
        // has.
        if (IsOptional(module.Value) && !m_onlineNode.Ports.ContainsKey(module.Key))
        {
          using (UpdatedDataSet updateMarker = new UpdatedDataSet(cacheNode))
          {
            if ((m_offlineNode).AreModulesCompatible(m_offlineNode.Ports[module.Key], module.Value))
            {
              m_offlineNode.Ports[module.Key].PushToModule(module.Value, RecordTypes.AllConfig, updateMarker);
            }
          }
        }
      }

      //Apply changes in the cache to the offline node
      cacheNode.PushToNode(m_offlineNode, RecordTypes.AllConfig);
    }
    private bool IsOptional(IStdDriveModule module)
    {
      // Optional here means both a temporary device and flagged optional in its name description
      // data; either alone is not enough.
      bool ret = module.DeviceInfo.IsTemporaryDevice;
      ret = ret & module.Data.GetValue<Model.Core.AddIns.NameDescription.INameDescriptionClass>().IsOptional.Data.Value;
      return ret;
    }
  }
}
