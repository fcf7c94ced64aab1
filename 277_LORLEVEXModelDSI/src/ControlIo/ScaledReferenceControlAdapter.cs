/*
 * Lets a scaled engineering value be written as the port's reference. It converts the value to the
 * internal reference through the current reference/feedback scaling, then places the result in the
 * node's command reference for the manager's port.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DSI.ControlIo
{
	internal class ScaledReferenceControlAdapter : ProxyWriteTranslator<Double, NodeCommandReference>
	{
		private IWritableData<NodeCommandReference> m_proxied;
        private IDsiControlIoClass m_manager;

		public ScaledReferenceControlAdapter(IDsiControlIoClass manager, IWritableData<NodeCommandReference> proxiedWritableData)
			: base( proxiedWritableData.WriteSource )
		{
			m_manager = manager;
			m_proxied = proxiedWritableData;
		}

		protected override Result TryCreateProxyValue(Double value, out NodeCommandReference proxyValue)
		{
			Datum<Int32Float> internalValue;
            // The conversion uses the ReferenceFeedback definition held when the write is
            // translated. The datum is built only to carry the value into TryGetReferenceInternal.
            Result result = m_manager.ReferenceFeedback.Data.Value.TryGetReferenceInternal(new Datum<Double>(value, String.Empty, DateTime.MinValue), out internalValue);
			if ( result.IsSuccess() == false )
			{
				// If the conversion fails, no proxy value is produced and the conversion's error
				// is returned, so nothing is written.
				proxyValue = null;
				return result;
			}
			// The converted Int32 is cast to UInt16 to fit the port's 16-bit reference slot.
			proxyValue = m_proxied.Data.Value.SetPortReference(m_manager.PortNumber, (UInt16)internalValue.Value.Int32);
			return Result.GetSuccessResult();
		}
	}
}
