/*
 * Reads one alarm queue entry from the device and stores it on its owner. BeginRead runs Read as a
 * long task and reports the outcome through the callback. Read sends a get for the entry's
 * instance, and InterpretRead parses the reply with the fault queue parser at alarm severity. When
 * the device reports Unicode text, InterpretRead sends a second get for the text and rebuilds the
 * entry with it. MessageRatio reflects that extra message by returning 2 instead of 1.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using MsgHelper = LORLEVEX.Model.StdDrive.DescriptionHelper;


namespace LORLEVEX.Model.DPI.StatusEvent
{
	public class AlarmQueueDataDpiAdapter : ILongReadable
	{
		private IDpiEventEntryValue m_owner;
		private IConnection m_connection;

		public AlarmQueueDataDpiAdapter(IDpiEventEntryValue owner, IConnection connection)
		{
			m_owner = owner;
			m_connection = connection;
		}


        /// <summary>
        /// Arguments are checked before any work starts. The task token is disposed in the finally
        /// block even when awaiting the task throws. The callback receives the updater back
        /// together with the UTC time of completion.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
		{
            Guard.ArgumentNotNull(updater, "updater");
            Guard.ArgumentNotNull(callback, "callback");

            var token = new TaskToken();
            try
            {
                var workResult = await LongTask.AsResult(LongTask.StartAction(Read, token, updater), false);
                callback(new Response<UpdatedDataSet>(userToken, workResult, updater, DateTime.UtcNow));
            }
            finally
            {
                token.Dispose();
            }
		}

		public void Read(TaskToken token, UpdatedDataSet updater)
		{
            object translatorToken = null;
			// Entry instances are one-based against the zero-based owner Index, so Index 0
			// requests instance 1.
			OnlineMessage msg = GetReadMessage(m_owner.Manager.PortNumber, m_owner.Manager.IsVirtualDevice, (ushort) (m_owner.Index + 1));
			OnlineResponseMessage response = m_connection.SendSyncIfValid(msg);

			EventInfo value;
			// The owner is updated only when the whole interpretation succeeds, including any text
			// read.
			if (InterpretRead(response, translatorToken, out value).IsSuccess() && m_owner.IsNotNull())
			{
				m_owner.SetData(value, DateTime.UtcNow, updater);
			}
		}

		protected Result InterpretRead(OnlineResponseMessage response, object translatorToken, out EventInfo value)
		{
			value = null;
            Result result;
			int startIndex = 0;

			IDpiDeviceInfoClass hardware = m_owner.Manager.DeviceInfo;
			result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, m_connection);

			if (result.IsSuccess())
			{
				IReadOnlyList<ushort> parameterList = m_owner.Owner.EventParameterList;
				// When the owner is not instance 1 and the device reports Fault_OnlyInstance1, the
				// entry is parsed against an empty parameter list, so no extra parameter values
				// are read from it.
				if (m_owner.Owner.Instance != 1 && hardware.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.Fault_OnlyInstance1))
				{
					parameterList = new List<ushort>();
				}

                result = FaultQueueDataDpiAdapter.TryParseData(response.Data, ref startIndex, parameterList, EventSeverity.Alarm, out value);
			}

			if (result.IsSuccess())
			{
				if (DpiInterpreter.IsUnicode(hardware.ExtendedSupportBits.Data.Value))
				{
					var textRes = m_connection.BasicSyncRead<string>(GetReadUnicodeTextMessage(m_owner.Manager.PortNumber, m_owner.Manager.IsVirtualDevice, (ushort)(m_owner.Index + 1)), DpiParsing.TryGetStringN);

					// A failed text read replaces the result, so Read skips SetData even though
					// the base entry parsed.
					result = textRes.Result;
					if (textRes.Result.IsSuccess())
					{
						//Create a new EventInof that has the text
						value = new EventInfo(value.Code, textRes.Data, value.Severity, value.TimeStamp, value.Data);
					}
				}
			}

			if (result.IsError())
			{			
				result.Header = MsgHelper.ErrorReadingHeader(m_owner);		
				// The logged message is the first response's original message, even when the
				// failure came from the text read.
				result.AppendOriginalMessageToLog(response.OriginalMessage);
			}
			return result;
		}

		public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, ushort instanceNumber)
		{
			return new DpiMessage()
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
				ClassNumber = 20,
				InstanceNumber = instanceNumber,
				AttributeNumber = 0x00,
				Priority = MessagePriority.Normal,
			};
		}

		public static DpiMessage GetReadUnicodeTextMessage(byte portNumber, bool isVirtual, ushort instanceNumber)
		{
			return new DpiMessage()
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
				ClassNumber = 20,
				InstanceNumber = instanceNumber,
				AttributeNumber = 0x02,
				Priority = MessagePriority.Normal,
			};
		}

		public uint MessageRatio
		{
			get
			{
				if (DpiInterpreter.IsUnicode(m_owner.Manager.DeviceInfo.ExtendedSupportBits.Data.Value))
				{
					return 2;
				}
				else
				{
					return 1;
				}
			}
		}
	}
}
