/*
 * Lets a raw Int32Float reference be written through the node's command-reference writer. Each
 * value goes into the current reference for the manager's port through SetPortReference.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Utilities;
using System;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.ControlIo
{
	internal class InternalReferenceControlAdapter : ProxyWriteTranslator<Int32Float, NodeCommandReference>
	{
		private IWritableData<NodeCommandReference> m_proxied;
        private IDsiControlIoClass m_manager;

		public InternalReferenceControlAdapter(IDsiControlIoClass manager, IWritableData<NodeCommandReference> proxiedWritableData)
			: base( proxiedWritableData.WriteSource )
		{
			m_manager = manager;
			m_proxied = proxiedWritableData;
		}

		protected override Result TryCreateProxyValue(Int32Float value, out NodeCommandReference proxyValue)
		{
			// Only the Int32 part of the value is used, and it is cast to UInt16. The port
			// reference therefore carries a 16-bit internal value.
			proxyValue = m_proxied.Data.Value.SetPortReference( m_manager.PortNumber, (UInt16)value.Int32 );
			return Result.GetSuccessResult();
		}
	}
}
