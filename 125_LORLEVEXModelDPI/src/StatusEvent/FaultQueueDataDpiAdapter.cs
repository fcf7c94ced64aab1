/*
 * Reads one fault-queue entry over DPI as a long-running operation and stores it on the owning
 * entry as an EventInfo. BeginRead runs Read through LongTask and reports the outcome through the
 * callback. Read sends a class 19 attribute 0 request for instance Index + 1. InterpretRead then
 * checks the DPI header and decodes the entry with TryParseData. When the device reports Unicode
 * support, InterpretRead sends a second request for attribute 2 and replaces the entry's text with
 * the answer, which is why MessageRatio gives 2 messages per read instead of 1.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class FaultQueueDataDpiAdapter : ILongReadable
    {
        /// <summary>
        /// The entry being read supplies the port, virtual flag, index, parameter keys and device
        /// support bits, and it receives the decoded value.
        /// </summary>
        private IDpiEventEntryValue m_owner;
        private IConnection m_connection;

        public FaultQueueDataDpiAdapter(IDpiEventEntryValue owner, IConnection connection)
        {
            m_owner = owner;
            m_connection = connection;
        }

        public static Result TryParseData(
            byte[] data,
            ref int startIndex,
            IReadOnlyList<ushort> parameterList,
            EventSeverity severity,
            out EventInfo value)
        {
            value = null;
            // The fixed part needs 32 bytes. The code sits at bytes 0-1 and a 16-byte text at
            // bytes 4-19, decoded with the West European encoding; the timestamp and 2 skipped
            // bytes follow.
            var result = DpiParsing.VerifyMinSize(data, startIndex, 32);
            if (!result.IsSuccess())
                return result;
            ushort code = BitConverter.ToUInt16(data, startIndex);
            string str = OtherEncoding.WestEurope.GetString(data, startIndex + 4, 16);
            startIndex += 20;
            TimerData timeStamp = default(TimerData);
            result = TimerFullDataDpiAdapter.TryParseData(data, ref startIndex, out timeStamp);
            startIndex += 2;
            List<Tuple<ushort, uint>> paramData = new List<Tuple<ushort, uint>>();
            // With a null or empty key list, no parameter bytes are checked or read and the entry
            // gets an empty parameter list. For example, 2 keys require exactly 8 bytes and give
            // two (key, value) pairs.
            if (!((IEnumerable<ushort>)parameterList).IsNullOrEmpty())
            {
                result =
                    DpiParsing.VerifyMinMaxSize(data, startIndex, parameterList.Count * 4,
                        parameterList.Count * 4);
                if (!result.IsSuccess())
                {
                    Logger.Instance.Error("The number of parameter list values do not match the number of keys");
                    return result;
                }
                var values = new uint[parameterList.Count];
                Buffer.BlockCopy(data, startIndex, values, 0, parameterList.Count * 4);
                for (int i = 0, count = parameterList.Count; i < count; i++)
                    paramData.Add(new Tuple<ushort, uint>(parameterList[i], values[i]));
            }

            value = new EventInfo(code, str, severity, timeStamp, paramData);
            return result;
        }

        /// <summary>
        /// Because the method is async void, the caller cannot await it and sees completion only
        /// through the callback. The callback runs inside the using block, before the TaskToken is
        /// disposed.
        /// </summary>
        public async void BeginRead(
            UpdatedDataSet updater,
            object userToken,
            Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(updater, nameof(updater));
            Guard.ArgumentNotNull(callback, nameof(callback));
            using (TaskToken tokenSource = new TaskToken())
            {
                var result = await LongTask.StartAction<UpdatedDataSet>(Read, tokenSource, updater).AsResult(false);
                callback.Invoke(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }

        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            object translatorToken = null;
            // Prepare message
            OnlineMessage message = GetReadMessage(
                m_owner.Manager.PortNumber,
                m_owner.Manager.IsVirtualDevice,
                (ushort)(m_owner.Index + 1));
            // Execute message
            OnlineResponseMessage responseMessage = m_connection.SendSyncIfValid(message);


            // Interpret response
            if (InterpretRead(responseMessage, translatorToken, out EventInfo value).IsSuccess())
            {
                // If the owner is not null, set the data
                if (m_owner.IsNotNull())
                    m_owner.SetData<EventInfo>(value, DateTime.UtcNow, updater);
            }
        }

        protected Result InterpretRead(
            OnlineResponseMessage response,
            object translatorToken,
            out EventInfo value)
        {
            value = null;

            int startIndex = 0;
            Result result;
            var support = ((IDpiModuleData)m_owner.Manager).DeviceInfo;
            // InterpretBaseDpi checks the reply and moves startIndex to the start of the entry
            // data.
            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, m_connection);

            // Parse the rest of the data
            if (result.IsSuccess())
            {
                // On non-instance 1 of faults, set the input param list empty (reduce message size, but
                // still process what is returned).
                IReadOnlyList<ushort> parameterList = m_owner.Owner.EventParameterList;
                if (m_owner.Owner.Instance != 1 && support.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.Fault_OnlyInstance1))
                    parameterList = new List<ushort>(); ;
                // Entries read through port 0 are marked Trip and all others Informative, because
                // the reply carries no severity here.
                var severity = m_owner.Manager.PortNumber == 0 ? EventSeverity.Trip : EventSeverity.Informative;
                result = TryParseData(response.Data, ref startIndex, parameterList, severity, out value);
            }
            if (result.IsSuccess() &&
                DpiInterpreter.IsUnicode(support.ExtendedSupportBits.Data.Value))
            {
                Response<string> textResponse =
                    DpiExtensions.BasicSyncRead<string>(
                        m_connection,
                        GetReadUnicodeTextMessage(
                            m_owner.Manager.PortNumber,
                            m_owner.Manager.IsVirtualDevice,
                            (ushort)(m_owner.Index + 1)),
                        DpiParsing.TryGetStringN
                    );
                // The result of the text read replaces the result of the first read. A failed text
                // read therefore fails the whole read, even though the entry itself parsed.
                result = textResponse.Result;
                if (result.IsSuccess())
                {
                    // The code, severity, timestamp and parameters are kept from the first reply;
                    // only the text is taken from the second.
                    value = new EventInfo(value.Code, textResponse.Data, value.Severity, value.TimeStamp, value.Data);
                }
            }
            if (result.IsError())
            {
                // An error from either request gets the owner-specific header, and the response's
                // original message is appended to the log.
                result.Header = DescriptionHelper.ErrorReadingHeader(m_owner);
                MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);
            }
            return result;
        }

        public static DpiMessage GetReadMessage(
            byte portNumber,
            bool isVirtual,
            ushort instanceNumber)
        {
            var message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 19,
                InstanceNumber = instanceNumber,
                AttributeNumber = 0
                , Priority = LORLEVEX.Utilities.Message.MessagePriority.Normal
            };
            return message;
        }

        public static DpiMessage GetReadUnicodeTextMessage(
            byte portNumber,
            bool isVirtual,
            ushort instanceNumber)
        {
            var message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 19,
                InstanceNumber = instanceNumber,
                AttributeNumber = 2
                , Priority = LORLEVEX.Utilities.Message.MessagePriority.Normal
            };
            return message;
        }

        public uint MessageRatio
        {
            get
            {
                if (DpiInterpreter.IsUnicode(m_owner.Manager.DeviceInfo.ExtendedSupportBits.Data.Value))
                    return 2;
                else
                    return 1;
            }
        }
    }
}
