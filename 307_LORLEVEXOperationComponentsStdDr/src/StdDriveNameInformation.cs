using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Copies port names and descriptions from the base node onto the configured node. This is also
    /// the push to online.
    /// </summary>
    public class StdDriveNameInformation : INameInfo, IOfflineOnlyPushToOnline
    {
        private IStdDriveNode m_baseNode;
        private IStdDriveNode m_configuredNode;

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            // The base node may be absent. In that case no port is copied.
            m_baseNode = workflowConfiguration.BaseNode as IStdDriveNode;
            m_configuredNode = (IStdDriveNode)workflowConfiguration.ConfiguredNode;

            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        public void PushNameDescriptionInfo()
        {
            foreach (var port in m_configuredNode.Ports)
            {
                // Only ports present on both nodes are copied. Ports missing from the base keep
                // their own names.
                if (!(m_baseNode?.Ports.ContainsKey(port.Key) ?? false))
                {
                    continue;
                }

                // Each port gets its own change set, so each port's update is committed on its
                // own.
                using (var changeSet = new UpdatedDataSet(m_configuredNode))
                {
                    m_configuredNode.Ports[port.Key].Data.GetValue<Model.Core.AddIns.NameDescription.INameDescriptionClass>().SetLiveData(
                        m_baseNode.Ports[port.Key].Data.GetValue<Model.Core.AddIns.NameDescription.INameDescriptionClass>().GetLiveData(RecordTypes.AllConfig, GetLiveDataOptions.None),
                        SetLiveDataOptions.None,
                        DateTime.UtcNow,
                        changeSet);
                }
            }
        }

        public void PushToOnline()
        {
            PushNameDescriptionInfo();
        }
    }
}
