/*
 * Runs the base node-creation step, then looks for an online project device whose connection path
 * matches the configured node's path, and on a match passes a "Device Already Open" result to the
 * task token. When built with a CommConnection, it first stores that connection and its
 * construction-time path as browse node info. Progress is reported as 1.0 at the end.
 */
#region Using Directives

using System;
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DSI;

#endregion

namespace SELDALOR.DeviceManager.DeviceObjects
{
    #region Create Node

    //Host Only
    public class HostCreateNode : LORLEVEX.OperationComponents.CreateNode
    {
        private ProjectOwnedRADeviceNodes m_devices;
        private LORLEVEX.Comm.CommConnection m_commConnection;
        private string m_previousConnection;

        public HostCreateNode(ProjectOwnedRADeviceNodes devices)
        {
            m_devices = devices;
        }

        public HostCreateNode(ProjectOwnedRADeviceNodes devices, CommConnection commConnection)
        {
            m_devices = devices;
            m_commConnection = commConnection;
            // The path is read once here, so Run uses the path as it was at construction;
            // commConnection must not be null.
            m_previousConnection = commConnection.ConnectionPath;
        }

        public override void Run(TaskToken token)
        {
            if (m_commConnection.IsNotNull())
            {
                WorkflowConfiguration.WorkflowInfo.SetBrowseNodeInfo( new CreateNodeInfo(m_commConnection, m_previousConnection));
            }

            // The online-device check below reads ConfiguredNode only after base.Run returns.
            base.Run(token);

            foreach (RADeviceNodeInfo device in m_devices.RADeviceNodes)
            {
                // Offline, faulted or temporary devices with the same path are not treated as
                // already open.
                if (device.State == NodeState.Online)
                {
                    if  (device.ConnectionPath == WorkflowConfiguration.ConfiguredNode.Connection.ConnectionPath)
                    {
                        
                        string message = string.Format( System.Globalization.CultureInfo.CurrentCulture,Resources.DeviceAlreadyOpen, WorkflowConfiguration.ConfiguredNode.Connection.ConnectionPath );
                        token.ThrowIfEnding(new Result(null, "Device Already Open", message));
                        
                    }
                }
            }
            token.Progress.Report(1.0);

        }
    }
    #endregion
}
