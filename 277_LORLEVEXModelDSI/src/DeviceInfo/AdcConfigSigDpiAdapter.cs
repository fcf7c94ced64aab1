/*
 * Adapts the ADC configuration signature value of a standard-drive module to DPI messages. The
 * static members resolve the port number from the owner's manager and hand the work to the
 * DPI-layer adapter of the same name. The overrides plug those helpers into the read/write
 * translator base. A write reuses the read message for the same port and turns it into a set
 * request that carries the GUID bytes.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
	using System;

	using LORLEVEX.Model.DPI;
	using LORLEVEX.Model.StdDrive;
	using LORLEVEX.Model.StdDrive.DeviceInfo;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.Message;

	public class AdcConfigSigDpiAdapter : DpiItemWriteTranslator<AdcConfigSigValue>
	{
		#region Constructor

		public AdcConfigSigDpiAdapter(IStdDriveAdcConfigSignatureValue owner, IConnection connection)
			: base(owner, connection)
		{
		}
		#endregion

		#region Static Methods

		public static DpiMessage GetReadMessage(IStdDriveAdcConfigSignatureValue src)
		{
			// The owner's manager is cast to IStdDriveModuleData only to get its port number; a
			// manager of any other type makes the cast throw InvalidCastException.
			return GetReadMessage(((IStdDriveModuleData)src.Manager).PortNumber);
		}

		public static DpiMessage GetReadMessage(byte portNumber)
		{
			return LORLEVEX.Model.DPI.DeviceInfo.AdcConfigSigDpiAdapter.GetReadMessage(portNumber, false);
		}

		public static Result TryParseData(byte[] data, ref int startIndex, out AdcConfigSigValue value)
		{
			return LORLEVEX.Model.DPI.DeviceInfo.AdcConfigSigDpiAdapter.TryParseData(data, ref startIndex, out value);
		}

		public static byte[] GetBytes(Guid value)
		{
			return LORLEVEX.Model.DPI.DeviceInfo.AdcConfigSigDpiAdapter.GetBytes(value);
		}

		#endregion

		#region DpiItemWriteTranslator<AdcConfigSigValue> Overrides

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			translatorToken = null;

			var result = GetReadMessage((IStdDriveAdcConfigSignatureValue)Owner);
			return result;
		}

		protected override OnlineMessage InitWrite(AdcConfigSigValue value, out object translatorToken)
		{
			var result = GetReadMessage((IStdDriveAdcConfigSignatureValue)Owner);
			// Starting from the read message keeps the same addressing for reads and writes; only
			// the service type, priority and payload differ.
			result.ServiceType = DpiService.DpiSet;
			result.Priority = MessagePriority.Normal;
			result.ServiceData = AdcConfigSigDpiAdapter.GetBytes(value.Value);

			translatorToken = null;

			return result;
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out AdcConfigSigValue value)
		{
			return AdcConfigSigDpiAdapter.TryParseData(data, ref startIndex, out value);
		}

		#endregion
	}
}
