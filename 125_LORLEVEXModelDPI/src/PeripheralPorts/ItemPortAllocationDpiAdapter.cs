/*
 * Reads one peripheral port's allocation over DPI. InitRead builds a low-priority Get request for
 * class 2, attribute 0, addressed to the instance number of the port that owns the value.
 * TryParseData then turns the reply's two bytes into a PortAllocationRead.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	public class ItemPortAllocationDpiAdapter : DpiItemTranslator<PortAllocationRead>
	{
		public ItemPortAllocationDpiAdapter(IDpiPortAllocationValue owner, IConnection connection)
			: base(owner, connection)
		{
		}

		public static DpiMessage GetReadMessage(ushort instanceNumber)
		{
			return new DpiMessage()
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(0, false),
				ClassNumber = 2,
				InstanceNumber = instanceNumber,
				AttributeNumber = 0,
				Priority = MessagePriority.Low
			};
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out PortAllocationRead value)
		{
			value = null;
			// Both bytes start at zero so the out values are set before the results are combined.
			byte allocationType = 0;
			byte deviceCode = 0;
			// The allocation type comes first and the device code second, because each read moves
			// startIndex on; value is built only when the combined result succeeds and otherwise
			// stays null.
			var result = DpiParsing.TryGetByte(data, ref startIndex, out allocationType) |
						 DpiParsing.TryGetByte(data, ref startIndex, out deviceCode);
			if (result.IsSuccess())
			{
				value = new PortAllocationRead()
				{
					AllocationType = (AllocationTypeFlags)allocationType,
					DeviceCode = (DeviceCode)deviceCode
				};
			}
			return result;
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			translatorToken = null;
			// The owner's own owner is the port, and its PortInstance picks which instance the Get
			// request addresses.
			return GetReadMessage(((IDpiPortAllocationValue)Owner).Owner.PortInstance);
		}
	}
}
