/*
 * Downloads the workflow's configuration to the connected drive. Initialize must run first,
 * because it stores the base node, which is the source of the settings, and the configured node,
 * which is the target. DownloadNode picks either a CIP write or a plain synchronous write from the
 * device's support bits and catalog download options. Both paths first copy every port's
 * configuration from the base node into the configured node and only then write the configured
 * node to the device.
 */
using System.Collections.Generic;

using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DSI;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DpiDownload : IDownloadData, IDeviceConfiguration
    {
        #region Private variables
        private IDpiNode m_baseNode;
        private IDpiNode m_configuredNode;

        #endregion

        #region Properties
        /// <summary>
        /// Starts in the unstarted state and becomes success only after Initialize has stored both
        /// nodes.
        /// </summary>
        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();
        #endregion

        #region Public methods

        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_baseNode = (IDpiNode)workflowConfiguration.BaseNode;
            m_configuredNode = (IDpiNode)workflowConfiguration.ConfiguredNode;
            this.InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        /// <summary>
        /// Uses the CIP path only when all three hold: the device reports AdcConfigSignature
        /// support, and the catalog options set neither NoSignatureProxy nor
        /// NoRSLinxMessagingConnection. If any of them fails, the plain Download path runs.
        /// </summary>
        public void DownloadNode(TaskToken token)
        {
            IDpiDeviceInfoClass deviceInfo = m_configuredNode.ConnectedModule.DeviceInfo;
            
            if(deviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DpiProductExtendedSupportOptions.AdcConfigSignature)
                && !deviceInfo.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.NoSignatureProxy)
                && !deviceInfo.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.NoRSLinxMessagingConnection))
            {
                CipDownload(token);
            }
            else
            {
                Download(token);
            }
        }
        #endregion

        #region Private methods

        private void CipDownload(TaskToken token)
        {
            this.PushConfigurationToOnlineNode();
            m_configuredNode.DownloadNode.SynchronousCipWrite(token, DpiDownloadOptions.None);
        }
        private void Download(TaskToken token)
        {
            this.PushConfigurationToOnlineNode();
            m_configuredNode.DownloadNode.SynchronousWrite(token, DpiDownloadOptions.None);
        }

        /// <summary>
        /// All pushes share one UpdatedDataSet on the configured node, so every port's changes are
        /// gathered in a single set that ends when the using block closes.
        /// </summary>
        private void PushConfigurationToOnlineNode()
        {
            using(UpdatedDataSet addToUpdatedSet = new UpdatedDataSet(m_configuredNode))
            {
                //for each module that is intended to be overwritten, push the data to the module
                foreach (KeyValuePair<byte, IDpiPort> offlinePort in m_baseNode.Ports)
                {
                    //Verify port existence and module compatability
                    if (m_configuredNode.Ports.ContainsKey(offlinePort.Key) && m_configuredNode.AreModulesCompatible(offlinePort.Value.DefaultModule, m_configuredNode.Ports[offlinePort.Key].DefaultModule))
                    {
                        // offlinePort.Value is the same entry as
                        // m_baseNode.Ports[offlinePort.Key]. The real and virtual modules are
                        // pushed separately, and each only when present on the base side.
                        if (m_baseNode.Ports[offlinePort.Key].Real.IsNotNull())
                        {
                            m_baseNode.Ports[offlinePort.Key].Real.PushToModule(m_configuredNode.Ports[offlinePort.Key].Real, RecordTypes.AllConfig, addToUpdatedSet);
                        }
                        if (m_baseNode.Ports[offlinePort.Key].Virtual.IsNotNull())
                        {
                            m_baseNode.Ports[offlinePort.Key].Virtual.PushToModule(m_configuredNode.Ports[offlinePort.Key].Virtual, RecordTypes.AllConfig, addToUpdatedSet);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
