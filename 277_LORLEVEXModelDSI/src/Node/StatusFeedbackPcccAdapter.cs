using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Reads status and feedback words for one drive or for all linked drives in one message.
    /// </summary>
    public class StatusFeedbackPcccAdapter : ItemTranslator<IReadOnlyList<Tuple<DsiCommonStatuses, UInt16>>>
    {
        public StatusFeedbackPcccAdapter(IDsiStatusFeedback owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Number of elements to read, indexed by the port number of the last drive.
        /// </summary>
        static readonly byte[] s_SizeToReadPerDriveCount = new byte[] { 3, 5, 7, 9, 11 };

        /// <summary>
        /// Index for where PCCC responses should contain status read.
        /// </summary>
        static readonly int[] s_IndexToStatusResponse = new int[] { 4, 10, 14, 18, 22 };

        /// <summary>
        /// Index for where PCCC responses should contain feedback read.
        /// </summary>
        static readonly int[] s_IndexToFeedbackResponse = new int[] { 8, 12, 16, 20, 24 };

        /// <summary>
        /// Creates the message to read status and feedback from the node.
        /// </summary>
        /// <returns>The message to send</returns>
        public static PcccMessage GetSingleDriveReadMessage()
        {
            PcccMessage msg = new PcccMessage();
            msg.MakeTypedReadNFileMessage("N41:0", s_SizeToReadPerDriveCount[0]);
            msg.Priority = MessagePriority.Low;
            return msg;
        }

        /// <summary>
        /// Gets the PCCC Message for multi drives.
        /// </summary>
        /// <param name="lastDrivePort">Port number of the last drive which will be communicated with.</param>
        /// <returns>The message</returns>
        public static PcccMessage GetMultiDriveReadMessage(int lastDrivePort)
        {
            PcccMessage msg = new PcccMessage();
            // The port must be 0 to 4, the size of the lookup tables.
            msg.MakeTypedReadNFileMessage("N44:0", s_SizeToReadPerDriveCount[lastDrivePort]);
            msg.Priority = MessagePriority.Low;
            return msg;
        }

        /// <summary>
        /// The user implements a "begin message" to be sent to the channel.
        /// </summary>
        /// <param name="translatorToken">Message-specific data for the interpreter</param>
        /// <returns>Online message to send to the channel</returns>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            IDsiStatusFeedback owner = (IDsiStatusFeedback)this.Owner;
            int lastPortNumber = 0;
            OnlineMessage msg;
            // Multi drive
            if (owner.Manager.IsMultiDrive)
            {
                FullPortArrangement ports = owner.Manager.PortManagement.Data.Value;
                // Only ports 0 to 4 are searched, matching the table sizes; with no drive found
                // the last port stays 0.
                for (byte i = 0; i < 5; ++i)
                {
                    if (ports.Ports.ContainsKey(i) && owner.Manager.IsDrive(ports.Ports[i]))
                    {
                        lastPortNumber = i;
                    }
                }
                msg = StatusFeedbackPcccAdapter.GetMultiDriveReadMessage(lastPortNumber);
            }
            else
            {
                msg = StatusFeedbackPcccAdapter.GetSingleDriveReadMessage();
            }
            // The port is passed on so the reply is split into the same number of drives that was
            // asked for.
            translatorToken = lastPortNumber;
            return msg;
        }

        /// <summary>
        /// Given the response from the drive, the user will have to get the data from the response.
        /// </summary>
        /// <param name="response">Received message from the channel.  The method does not take ownership of response.</param>
        /// <param name="translatorToken">Information put in ^InitBegin</param>
        /// <param name="value">Item retrieved from the message.  The method will output null on failure.</param>
        /// <returns>A result object representing success or failure of the above item retrieval</returns>
        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out IReadOnlyList<Tuple<DsiCommonStatuses,ushort>> value)
        {
            int cursor = (int)translatorToken;
            if (!response.Result.IsSuccess())
            {
                value = null;
                return response.Result;
            }

            // The last feedback word needs two bytes from its offset, so its offset plus 2 bytes
            // are needed in full.
            if (response.Data.Length < s_IndexToFeedbackResponse[cursor] + 2)
            {
                value = null;
                return MessageHelper.AppendOriginalMessageToLog(new Result("Too little data"), response.OriginalMessage);
            }

            var list = new List<Tuple<DsiCommonStatuses, ushort>>();
            // One status and feedback pair per port from 0 to the last drive port, including ports
            // that hold no drive.
            for (int i = 0; i <= cursor; ++i)
            {
                list.Add(new Tuple<DsiCommonStatuses, ushort>((DsiCommonStatuses)BitConverter.ToUInt16(response.Data, s_IndexToStatusResponse[i]),
                BitConverter.ToUInt16(response.Data, s_IndexToFeedbackResponse[i])));
            }

            value = list.AsReadOnly();
            return Result.GetSuccessResult();
        }
    }
}
