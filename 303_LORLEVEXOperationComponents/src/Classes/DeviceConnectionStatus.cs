/*
 * Reports connection changes for one node by listening to the static
 * TranslatorConnection.TranslatorStatusChanged event and forwarding a flag to weakly held
 * subscribers. The constructor stores the node and subscribes. The handler ignores events for any
 * other connection. For a matching event it raises IsDriveConnectedToHost with true when the
 * node's status is NotActive, stores the same value in IsConnectionLost, and then unsubscribes, so
 * each subscription reports only one matching change. IsDriveConnected reads the live connection
 * directly instead.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;

namespace LORLEVEX.OperationComponents.Classes
{
    public class DeviceConnectionStatus
    {
        private INode m_node;
        private WeakEvent<bool> m_isDriveConnectedToHost = new WeakEvent<bool>();
        public bool IsConnectionLost { get; set; } = false;

        public event EventHandler<bool> IsDriveConnectedToHost
        {
            add
            {
                m_isDriveConnectedToHost.Add(value);
            }
            remove
            {
                m_isDriveConnectedToHost.Remove(value);
            }
        }

        public DeviceConnectionStatus(INode node)
        {
            m_node = node;
            SetupConnectionStatus();
        }

        private void TranslatorConnection_TranslatorStatusChanged(object sender, TranslatorStatusEventArgs e)
        {
            if (e.Connection != m_node.Connection)
            {
                return;
            }

            StatusConnection status = m_node.Connection.Status;
            PropertyChanged(status == StatusConnection.NotActive);

            IsConnectionLost = (status == StatusConnection.NotActive);

            // Unsubscribing here makes the listener one-shot; call SetupConnectionStatus again to
            // hear a later change.
            TranslatorConnection.TranslatorStatusChanged -= TranslatorConnection_TranslatorStatusChanged;
        }

        public bool IsDriveConnected()
        {
            return !m_node.Connection.IsOffline();
        }

        public void SetupConnectionStatus()
        {
            TranslatorConnection.TranslatorStatusChanged += TranslatorConnection_TranslatorStatusChanged;
        }

        private void PropertyChanged(bool status)
        {
            m_isDriveConnectedToHost?.Invoke(this, status);
        }
    }
}
