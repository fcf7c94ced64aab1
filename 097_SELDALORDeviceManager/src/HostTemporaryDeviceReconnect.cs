/*
 * Workflow step that points the browse configuration at a comm connection and reruns a
 * ReconnectCreateNode until a node is configured, then ends the task with a result if an online
 * project device already uses the configured connection path. SetConnectionPathInfo is the shared
 * step: when the connection is disconnected it replaces it with one created from the application's
 * selected browser, and whenever a connection is present it records that connection together with
 * the path captured at construction.
 */
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Comm;
using System.Globalization;
using LORLEVEX.Utilities.Message;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Establishes a temporary connection between CCW and the GOT then returns to the host
    /// </summary>
    public class HostTemporaryDeviceReconnect : Workflow
    {
        private ProjectOwnedRADeviceNodes m_devices;
        private CommConnection m_commConnection;
        /// <summary>
        /// Captured once in the constructor, so it keeps the original path even after
        /// SetConnectionPathInfo replaces m_commConnection.
        /// </summary>
        private string m_previousConnection;
        public override uint GetProgressRatio()
        {
            return 20;
        }

        public HostTemporaryDeviceReconnect(ProjectOwnedRADeviceNodes devices, CommConnection commConnection)
        {
            m_devices = devices;
            m_commConnection = commConnection;
            // The constructor tolerates a null commConnection, which Run tests for null later.
            m_previousConnection = commConnection?.ConnectionPath;
        }
        public override void Run(TaskToken token)
        {
            if (m_commConnection.IsNotNull())
            {
                SetConnectionPathInfo(token); 
            }

            var reconnectNode = new ReconnectCreateNode();
            reconnectNode.Initialize(WorkflowConfiguration, null);
            // Retries until the reconnect node produces a configured node. The browse info is set
            // again before each attempt, and exceptions other than cancellation are swallowed so
            // the attempt simply repeats.
            while (WorkflowConfiguration.ConfiguredNode.IsNull())
            {
                try
                {
                    SetConnectionPathInfo(token);
                    reconnectNode.Run(token);             
                }
                catch (Exception e)
                {
                    if (e is OperationCanceledException)
                    {
                        throw;
                    }
                }
            }

            foreach (RADeviceNodeInfo deviceNodeInfo in m_devices.RADeviceNodes)
            {
                // Paths are compared as strings; only devices in the Online state count.
                if (deviceNodeInfo.State == NodeState.Online && deviceNodeInfo.ConnectionPath == WorkflowConfiguration.ConfiguredNode.Connection.ConnectionPath)
                {
                    string message = String.Format(CultureInfo.CurrentCulture, Resources.DeviceAlreadyOpen, WorkflowConfiguration.ConfiguredNode.Connection.ConnectionPath);
                    token.ThrowIfEnding(new Result("Device Already Open", Resources.DeviceAlreadyOpenHeader, message));
                }
            }
        }

        private void SetConnectionPathInfo(TaskToken token)
        {
            if (m_commConnection.IsNotNull())
            {
                if (m_commConnection.Status == StatusConnection.Disconnected)
                {
                    // Only a disconnected connection is replaced; a connected one is reused as it
                    // is.
                    Response<CommBrowser> browseResponse = CommBrowser.RetrieveApplicationSelectedBrowser();
                    if (browseResponse.Result.IsSuccess())
                    {
                        m_commConnection = browseResponse.Data.CreateComm();
                    }
                    else
                    {
                        if (Logger.Instance.IsDebugEnabled)
                        {
                            Logger.Instance.Debug(browseResponse.Result);
                        }
                        // The failed browse result is logged only at debug level, while the token
                        // receives a separate result.
                        token.ThrowIfEnding(new Result("Could Not Retrieve Browser", Resources.CouldNotRetrieveBrowserHeader));
                    }
                }
                WorkflowConfiguration.WorkflowInfo.SetBrowseNodeInfo(new CreateNodeInfo(m_commConnection, m_previousConnection));
            }        
        }
    }
}
