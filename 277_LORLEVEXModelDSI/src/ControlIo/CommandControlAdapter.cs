/*
 * Lets a typed DsiCommonCommands value be written through the node's command-reference writer. The
 * base translator forwards to the proxied item's write source, and each command goes into the
 * current reference for the manager's port.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.ControlIo
{
	internal class CommandControlAdapter : ProxyWriteTranslator<DsiCommonCommands, NodeCommandReference>
	{
		private IWritableData<NodeCommandReference> m_proxied;
        private IDsiControlIoClass m_manager;

        public CommandControlAdapter(IDsiControlIoClass manager, IWritableData<NodeCommandReference> proxiedWritableData)
			: base( proxiedWritableData.WriteSource )
		{
            m_manager = manager;
			m_proxied = proxiedWritableData;
		}

		protected override Result TryCreateProxyValue(DsiCommonCommands value, out NodeCommandReference proxyValue)
		{
            // The other ports' commands come from whatever reference data the proxied item holds
            // when the write is translated. The result is always success.
            proxyValue = m_proxied.Data.Value.SetPortCommand(m_manager.PortNumber, value);
			return Result.GetSuccessResult();
		}
	}
}
