/*
 * Downloads a configured node. Initialize takes the base and configured nodes from the workflow
 * configuration and must run before DownloadNode. A download first copies all config from each
 * compatible base port module into the matching configured-node port, then writes the configured
 * node's download node synchronously.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DsiDownload : IDownloadData
    {
        private IDsiNode m_baseNode;
        private IDsiNode m_configuredNode;

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            // Both nodes must be IDsiNode, since the direct cast throws otherwise.
            m_baseNode = (IDsiNode)workflowConfiguration.BaseNode;
            m_configuredNode = (IDsiNode)workflowConfiguration.ConfiguredNode;
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        public void DownloadNode(TaskToken token)
        {
            Download(token);
        }

        private void CipDownload(TaskToken token)
        {
            PushConfigurationToOnlineNode();
            m_configuredNode.DownloadNode.SynchronousCipWrite(token);
        }

        private void Download(TaskToken token)
        {
            PushConfigurationToOnlineNode();
            m_configuredNode.DownloadNode.SynchronousWrite(token);
        }

        private void PushConfigurationToOnlineNode()
        {
            using (UpdatedDataSet updatedDataSet = new UpdatedDataSet(m_configuredNode))
            {
                foreach (var port in m_baseNode.Ports)
                {
                    // A port is copied only if the configured node has the same key, the modules
                    // are compatible and the base port is not null. All copies share one
                    // UpdatedDataSet that is disposed after the loop.
                    if (m_configuredNode.Ports.ContainsKey(port.Key) && m_configuredNode.AreModulesCompatible(port.Value, m_configuredNode.Ports[port.Key]) && m_baseNode.Ports[port.Key].IsNotNull())
                    {
                        m_baseNode.Ports[port.Key].PushToModule(m_configuredNode.Ports[port.Key], RecordTypes.AllConfig, updatedDataSet);
                    }
                }
            }
        }
    }
}
