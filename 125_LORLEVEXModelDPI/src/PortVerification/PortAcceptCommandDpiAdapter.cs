/*
 * Writes the port accept command as a DPI Set to class 48, instance 0, attribute 4, on the owner
 * class's port. It is write-only: the read and parse overrides throw NotSupportedException.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.PortVerification
{
	public class PortAcceptCommandDpiAdapter : DpiItemWriteTranslator<PortBitFlags>
	{
		public PortAcceptCommandDpiAdapter(IDpiPortAcceptCommand owner) :
			base(owner, owner.Manager.Connection)
		{
		}

		public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, PortBitFlags data)
		{
			return new DpiMessage()
			{
				ServiceType = DpiService.DpiSet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 48,
				InstanceNumber = 0,
				AttributeNumber = 4,
				ServiceData = BitConverter.GetBytes((ushort)data),
				Priority = MessagePriority.Low
			};
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out PortBitFlags value)
		{
			throw new NotSupportedException();
		}

		protected override OnlineMessage InitWrite(PortBitFlags value, out object translatorToken)
		{
			translatorToken = null;
			// The command's manager is the port verification module, which supplies the port
			// number and the virtual-device flag for the path.
			var owner = (IDpiModuleData)((IChangingData)Owner).Manager;
			return GetWriteMessage(owner.PortNumber, owner.IsVirtualDevice, value);
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			throw new NotSupportedException();
		}
	}
}
