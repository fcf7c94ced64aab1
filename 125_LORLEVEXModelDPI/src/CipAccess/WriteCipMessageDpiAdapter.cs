#region Using directives

using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Properties;

#endregion

namespace LORLEVEX.Model.DPI.CipAccess
{
    internal class WriteCipMessageDpiAdapter : IWriteCipMessageAdapter
    {
        /// <summary>
        /// This buffers a response from a CIP message getting it to the application.
        /// </summary>
        private class CipAccessMessageData
        {
            /// <summary>
            /// ID of the current fragment returned
            /// </summary>
            public ushort FragmentId { get; private set; }

            /// <summary>
            /// Message data from the fragment
            /// </summary>
            public byte[] MessageData { get; private set; }

            public CipAccessMessageData(ushort fragmentId, byte[] messageData)
            {
                FragmentId = fragmentId;
                MessageData = messageData;
            }
        }

        #region Fields

        private IDpiModuleData m_owner;
        private IConnection m_connection;
        /// <summary>
        /// Lazy so the fragment size is read from the device once, on first send, and that same
        /// response, failure included, is reused afterwards.
        /// </summary>
        private Lazy<Response<ushort>> m_fragmentSizeLazy;
        /// <summary>
        /// Serialises the fragment writes and response reads of one full CIP message exchange.
        /// </summary>
        private readonly object m_sendLock = new object();

        #endregion Fields

        /// <summary>
        /// Create the adapter.
        /// </summary>
        /// <param name="owner">Module that the access class belongs to.</param>
        /// <param name="initToken">Token tied to creation of the module</param>
        public WriteCipMessageDpiAdapter(IDpiModuleData owner, TaskToken initToken)
        {
            m_owner = owner;
            m_connection = owner.Connection;
            m_fragmentSizeLazy = new Lazy<Response<ushort>>(ReadMessageFragmentSize);
        }

        /// <summary>
        /// Break a CIP message into pieces that comply with the DPI message size, each with the required
        /// pre-fix fragmentation data and create a DPI message for each. Each DPI message has a care
        /// in message data to hold the fragmentation information.
        /// </summary>
        /// <param name="portNumber">Port the message is being sent to.</param>
        /// <param name="connectedPort">Port that module is connected over.</param>
        /// <param name="data">Complete CIP access message.</param>
        /// <param name="maxDataSize">The maximum size of data for each DPI message send, provided by the target device.</param>
        /// <returns>List of the DPI messages that together comprise a single message which can be sent to a DPI device.</returns>
        public static List<DpiMessage> GetDpiWrappedCipMessages(byte portNumber, bool virtualPort, ushort connectedPort, CipMessage data, ushort maxDataSize)
        {
            // Each fragment starts with a 2-byte little-endian fragment ID; bit 15 marks the last
            // one. With maxDataSize 10 and a 20-byte message, fragments carry 8, 8 and 4 bytes,
            // with IDs 0, 1 and 0x8002.
            var messages = new List<DpiMessage>();
            var messageData = data.ToArray();
            int i = 0;
            ushort fragmentId = 0;
            // An empty message gives no fragments at all.
            while (i < messageData.Length)
            {
                // Does the data left after the 2 byte fragmentation id fit into a DPI message
                ushort fragmentIdSend = fragmentId;
                byte[] partialData;
                if (messageData.Length - i + 2 <= maxDataSize)
                {
                    fragmentIdSend |= 0x8000;
                    partialData = new byte[messageData.Length - i + 2];
                }
                else
                {
                    // A maxDataSize of 2 or less gives no forward progress or a copy failure, so
                    // the device limit must exceed the 2-byte header.
                    partialData = new byte[maxDataSize];
                }
                // Copy the original message into the current DPI send and wrap with the fragmentation data.
                Array.Copy(BitConverter.GetBytes(fragmentIdSend), partialData, 2);
                Array.Copy(messageData, i, partialData, 2, partialData.Length - 2);
                messages.Add(MessageWriteMessageData(portNumber, virtualPort, connectedPort, partialData, data.Priority));
                i += partialData.Length - 2;
                fragmentId++;
            }
            return messages;
        }

        /// <summary>
        /// Create a DPI message that will write a single message/fragment to a device.
        /// </summary>
        /// <param name="portNumber">Port number device in on.</param>
        /// <param name="connectedPort">Connected port on drive.</param>
        /// <param name="data">Source data to send.</param>
        /// <returns>DPI message to write.</returns>
        public static DpiMessage MessageWriteMessageData(
            byte portNumber, bool virtualPort, ushort connectedPort, byte[] data, MessagePriority priority)
        {
            // Class 46, attribute 2 writes a fragment; attribute 1 reads the size limit and
            // attribute 3 reads a response fragment.
            return new DpiMessage
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 46,
                InstanceNumber = GetInstanceForConnectedPort(connectedPort),
                AttributeNumber = 2,
                ServiceData = data,
                Priority = priority
            };
        }

        #region Read max message fragment config

        /// <summary>
        /// Read the maximum amount of data the target device will accept for a CIP message fragment
        /// </summary>
        /// <returns>Maximum message fragment size.</returns>
        public Response<ushort> ReadMessageFragmentSize()
        {
            bool connectedThroughVirtual;
            // The out flag is ignored; the virtual flag sent comes from the owner module instead.
            var connectedPort = m_owner.Node.GetPort(m_owner.Node.ConnectedModule, out connectedThroughVirtual);
            var request = MessageReadMessageFragmentSize(m_owner.PortNumber, m_owner.IsVirtualDevice, connectedPort.Number);
            return DpiCommTranslator.InterpretUInt16Read(m_connection.SendSyncIfValid(request), m_connection);
        }

        /// <summary>
        /// Create a message to read the maximum message size allowed by the current module.
        /// </summary>
        /// <param name="portNumber">Port the device is on</param>
        /// <param name="connectedPort">Connected port on actual drive.</param>
        /// <returns>Message to read the maximum fragment size.</returns>
        public static DpiMessage MessageReadMessageFragmentSize(byte portNumber, bool virtualPort, ushort connectedPort)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 46,
                InstanceNumber = GetInstanceForConnectedPort(connectedPort),
                AttributeNumber = 1
            };
        }

        #endregion Read max message fragment config

        #region Single Fragment API Implementation

        /// <summary>
        /// Write a CIP message that is broken up into pieces that comply with the DPI message size.
        /// </summary>
        /// <param name="data">Complete unmodified CIP message.</param>
        /// <returns>The message response or null (if op not supported).</returns>
        public Response<byte[]> WriteFullCipMessage(CipMessage data)
        {
            Guard.ArgumentNotNull(data, "data");
            byte portNumber = m_owner.PortNumber;
            bool virtualDevice = m_owner.IsVirtualDevice;
            // Needs C# 7 for the inline out variable.
            IDpiPort connectedPort = m_owner.Node.GetPort(m_owner.Node.ConnectedModule, out bool virtualPort);

            var allFragments = new List<byte>();
            var fragmentSizeRead = m_fragmentSizeLazy.Value;
            if (!fragmentSizeRead.Result.IsSuccess())
                return new Response<byte[]>(fragmentSizeRead);

            var messages = GetDpiWrappedCipMessages(portNumber, virtualDevice, connectedPort.Number, data, fragmentSizeRead.Data);
            lock (m_sendLock)
            {
            // Every fragment but the last is sent only to check for errors; their replies carry no
            // response data.
            for (ushort i = 0; i < messages.Count - 1; i++)
            {
                var resp = m_connection.SendSyncIfValid(messages[i]);
                // Confirm there wasn't a search error, etc.
                int dataStart = 0;
                var baseError = DpiCommTranslator.InterpretBaseDpi(resp, ref dataStart, m_connection);
                if (!baseError.IsSuccess())
                    return new Response<byte[]>(baseError);
            }

            // The last fragment returns the first fragment of the response.
            DpiMessage message = messages[messages.Count - 1];
            var response = m_connection.SendSyncIfValid(message);
            // Loops until a reply fragment has bit 15 set; reply fragment n+1 is requested by
            // number after fragment n arrives.
            for (ushort fragment = 0;; fragment++)
            {
                var responseData = InterpretReadResponseMessageData(response, null);
                if (!responseData.Result.IsSuccess())
                {
                    responseData.Result.AppendOriginalMessageToLog(message);
                    return new Response<byte[]>(responseData.Result);
                }

                allFragments.AddRange(responseData.Data.MessageData);
                if ((responseData.Data.FragmentId & 0x8000) != 0)
                    break;

                message = MessageReadResponseMessageData(portNumber, virtualDevice, connectedPort.Number, (ushort)(fragment + 1), data.Priority);
                response = m_connection.SendSyncIfValid(message);
            }
            }

            return new Response<byte[]>(allFragments.ToArray(), DateTime.UtcNow);
        }

        private Response<CipAccessMessageData> InterpretReadResponseMessageData(OnlineResponseMessage response, object userToken)
        {
            int dataStart = 0;
            var error = DpiCommTranslator.InterpretBaseDpi(response, ref dataStart, m_connection);
            if (!error.IsSuccess())
                return new Response<CipAccessMessageData>(userToken, error, null, response.ReceiveTimeStamp);

            // At least the 2-byte fragment ID must follow the base header, or the reply is
            // rejected.
            if (response.Data.Length < dataStart + 2)
            {
                error = new Result("not enough data returned", String.Empty,
                    Resources.ResponseTooSmall_Message);
                error.AppendOriginalMessageToLog(response.OriginalMessage);
                return new Response<CipAccessMessageData>(userToken, error, null, response.ReceiveTimeStamp);
            }

            ushort fragment = BitConverter.ToUInt16(response.Data, dataStart);
            dataStart += 2;

            // Rest of data is real returned data
            byte[] actualData = null;
            var dataSize = response.Data.Length - dataStart;
            if (dataSize > 0)
            {
                actualData = new byte[dataSize];
                Array.Copy(response.Data, dataStart, actualData, 0, dataSize);
            }
            else
            {
                // An empty array rather than null keeps AddRange in the caller valid.
                actualData = new byte[0];
            }
            // Since there is a fragmentation value rather than the address for this DPI protocol, the address is instead returned in the message data
            var resultData = new CipAccessMessageData(fragment, actualData);

            return new Response<CipAccessMessageData>(userToken, error, resultData, response.ReceiveTimeStamp);
        }

        public static DpiMessage MessageReadResponseMessageData(byte portNumber, bool virtualPort, ushort connectedPort, ushort fragmentNumber, MessagePriority priority)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 46,
                InstanceNumber = GetInstanceForConnectedPort(connectedPort),
                AttributeNumber = 3,
                ServiceData = BitConverter.GetBytes(fragmentNumber),
                Priority = priority
            };
        }

        #endregion Single Fragment API Implementation

        #region Private

        /// <summary>
        /// CIP access messages are sent to a specific instance of a nodes CIP access class. This converts
        /// the connected port for a PowerFlex 7XX to the correct instance number for DPI CIP access.
        /// </summary>
        /// <param name="connectedPort">Connected port drive is on, or 0 if not through another port.</param>
        /// <returns>The CIP access instance number to send messages through.</returns>
        public static byte GetInstanceForConnectedPort(ushort connectedPort)
        {
            // Deal with direct connect
            if (connectedPort == 0 || connectedPort > 255)
                return 0xFF;
            return (byte)connectedPort;
        }
        #endregion
    }
}
