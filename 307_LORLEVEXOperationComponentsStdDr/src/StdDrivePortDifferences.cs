using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.OperationComponents.StdDrive
{
  public abstract class StdDrivePortDifferences
  {
    private IStdDriveNode m_configuredNode;
    #region IDeviceConfiguration
    public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
    {
      m_configuredNode = (IStdDriveNode)workflowConfiguration.ConfiguredNode;
    }
    #endregion

    #region Port Arrangement

    /// <summary>
    /// A port listed by a supported dynamic peripheral class on the primary module is optional
    /// whatever its own flags say.
    /// </summary>
    private bool CheckIfPortIsOptional(IStdDriveModule port)
    {
      var dynamicPeripheral = m_configuredNode.PrimaryModule.Data.TryGetValue<Model.DPI.DynamicPeripheral.IDpiDynamicPeripheralClass>(out var peripheralClass);
      if (dynamicPeripheral && peripheralClass.IsSupported)
      {
        if (peripheralClass.Items.Select(x => x.PortNumber).Contains(port.PortNumber))
          return true;
      }

      return port.DeviceInfo.IsTemporaryDevice && port.Data.GetValue<Model.Core.AddIns.NameDescription.INameDescriptionClass>().IsOptional.Data.Value;
    }
    /// <summary>
    /// The primary port is always kept; the connected port is kept, preserved from the configured
    /// node, or searched for in the desired layout.
    /// </summary>
    public FullPortArrangement GetNewPortArrangement(IStdDriveNode clonedNode, Dictionary<byte, DraroVioId> desiredArrangement, DraroVioId connectedModuleId)
    {
      //Respect the primary port
      byte primaryPort = clonedNode.PrimaryModule.PortNumber;
      byte? connectedPort = clonedNode.ConnectedModule?.PortNumber;

      // Keeps the configured node's connected port when the desired layout still holds a
      // compatible module there.
      if (connectedModuleId.IsNotNull() &&
        m_configuredNode.ConnectedModule.IsNotNull() &&
          desiredArrangement.ContainsKey(m_configuredNode.ConnectedModule.PortNumber) &&
          clonedNode.Utility.AreIdsCompatible(desiredArrangement[m_configuredNode.ConnectedModule.PortNumber], connectedModuleId)
        )
      {
        //Incase this port is being reused for the connected module, preserve the connected module port number
        connectedPort = m_configuredNode.ConnectedModule.PortNumber;
      }
      else if (!ConnectedCommOnSamePort(clonedNode, m_configuredNode))
      {
        //if the connected port is changing port, we need to figure out what the connected port should be
        connectedPort = FindNewConnectedComm(clonedNode, desiredArrangement);
      }

      var arrangement = new FullPortArrangement(desiredArrangement, primaryPort, connectedPort);
      return arrangement;
    }

    /// <summary>
    /// This takes the collection of PortDifferences and pulls out the selected DifferenceSelection
    /// Creates a new Collection of the PortNumbers and their new Ids
    /// </summary>
    /// <param name="differences"></param>
    /// <param name="clonedNode"></param>
    /// <returns></returns>
    protected Dictionary<byte, DraroVioId> GetSelectedPorts(List<IPortDifference> differences, IStdDriveNode clonedNode)
    {
      // Per difference, only the first selected multi-port apply counts; differences with no
      // selection are dropped.
      IEnumerable<IDifferenceSelection> cloneSelections = differences.Select(x => x.DifferenceSelections.OfType<IMultiPortApply>().FirstOrDefault(y => y.DeviceSelected)).Where(x => x.IsNotNull());
      var desiredArrangement = new Dictionary<byte, DraroVioId>(clonedNode.PortManagement.Data.Value.Ports);

      //Should be impossible for this to be empty, but check anyway
      if (!cloneSelections.IsNullOrEmpty())
      {
        foreach (IMultiPortApply portApply in cloneSelections)
        {
          // Remove then add replaces any existing entry without a duplicate-key exception; a null
          // DesiredId leaves the port empty.
          desiredArrangement.Remove(portApply.PortNumber);
          //if deleting, the id is null
          if (portApply.DesiredId.IsNotNull())
          {
            desiredArrangement.Add(portApply.PortNumber, portApply.DesiredId);
          }
        }
      }
      return desiredArrangement;
    }

    /// <summary>
    /// Returns the first port whose id is compatible with the connected module, in dictionary
    /// order, or null when none is found or there is no connected module.
    /// </summary>
    public virtual byte? FindNewConnectedComm(IStdDriveNode baseNode, Dictionary<byte, DraroVioId> desiredArrangement)
    {
      if (baseNode.ConnectedModule.IsNotNull())
      {
        foreach (var port in desiredArrangement)
        {
          if (baseNode.Utility.AreIdsCompatible(baseNode.ConnectedModule.ModuleId, port.Value))
          {
            return port.Key;
          }
        }
      }
      return null;
    }
    /// <summary>
    /// A missing connected module on either node counts as "not the same port".
    /// </summary>
    private bool ConnectedCommOnSamePort(IStdDriveNode baseNode, IStdDriveNode workingNode)
    {
      if ((baseNode.ConnectedModule.IsNull()) ||
        (workingNode.ConnectedModule.IsNull()))
      {
        return false;
      }
      else
      {
        return baseNode.ConnectedModule.PortNumber == workingNode.ConnectedModule.PortNumber;
      }
    }

    /// <summary>
    /// Use the full port arrangement object to try to set the port config with validation
    /// </summary>
    /// <param name="portDisplaces"></param>
    /// <param name="clonedNode"></param>
    /// <returns>If SetData fails, the return result. Otherwise Success</returns>
    public Result TrySetPortConfiguration(FullPortArrangement portDisplaces, IStdDriveNode clonedNode)
    {
      //this makes sure the comm and primary module haven't changed ports
      var portArrangement = clonedNode.PortManagement.Validate(portDisplaces);

      // A failed validation is returned as is and the cloned node is not changed.
      if (!portArrangement.Result.IsSuccess())
      {
        return portArrangement.Result;
      }

      using (UpdatedDataSet updateMarker = new UpdatedDataSet(clonedNode))
      {
        clonedNode.PortManagement.SetData(portArrangement.Data, System.DateTime.UtcNow, updateMarker);
      }
      return Result.GetSuccessResult();
    }

    #endregion
  }
}
