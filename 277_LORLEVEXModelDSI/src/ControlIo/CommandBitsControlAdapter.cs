/*
 * Turns a raw 32-bit command word into a full node command reference, so that it can be written
 * through the node's own writer. It reads the node's current command reference and calls
 * SetPortCommand for the manager's port.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DSI.ControlIo
{
	internal class CommandBitsControlAdapter : ProxyWriteTranslator<UInt32, NodeCommandReference>
	{
		private IWritableData<NodeCommandReference> m_proxied;
        private IDsiControlIoClass m_manager;

		public CommandBitsControlAdapter(IDsiControlIoClass manager, IWritableData<NodeCommandReference> proxiedWritableData)
			: base( proxiedWritableData.WriteSource )
		{
            m_manager = manager;
			m_proxied = proxiedWritableData;
		}

        protected override Result TryCreateProxyValue(uint value, out NodeCommandReference proxyValue)
		{
			// Every 32-bit value is accepted: the cast to DsiCommonCommands keeps any bit pattern,
			// and the result is always success.
			proxyValue = m_proxied.Data.Value.SetPortCommand( m_manager.PortNumber, (DsiCommonCommands)value );
			return Result.GetSuccessResult();
		}
	}
}
