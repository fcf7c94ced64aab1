/*
 * Reads the count of recorded alarms. InitRead sends a get for class 20, instance 0, attribute 5
 * on the owner's port, and TryParseData turns the reply bytes into a 16-bit value.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	public class NumberOfRecordedAlarmsDpiAdapter : DpiItemTranslator<ushort>
	{
		public NumberOfRecordedAlarmsDpiAdapter(IDpiEventRecordedCountValue owner, IConnection connection) 
			: base(owner, connection) { }

		

		#region IReadable Members

		public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
		{
			return new DpiMessage()
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 20,
				InstanceNumber = (ushort)0,
                AttributeNumber = (byte)5,
				Priority = MessagePriority.Normal,
			};
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
            IDpiEventRecordedCountValue owner = (IDpiEventRecordedCountValue)this.Owner;
			translatorToken = null;
			return GetReadMessage(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice);
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ushort value)
		{
			return TryParseData(data, ref startIndex,  out value);
		}

        /// <summary>
        /// Asks VerifyMinMaxSize for a size of two to two bytes from startIndex. On success it
        /// reads them in host byte order and advances startIndex by 2. Otherwise value stays 0 and
        /// startIndex is unchanged.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out ushort value)
		{
            value = 0;
			Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);

			if (result.IsSuccess())
			{
				value = BitConverter.ToUInt16(data, startIndex);
				startIndex += 2;
			}

			return result;
		}

		#endregion
	}
}
