using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Writes the command and reference of a DSI Node through PCCC messages
    /// </summary>
    public class CommandReferencePcccAdapter : IWritable<NodeCommandReference>
    {
        /// <summary>
        /// Link to communications
        /// </summary>
        private IConnection m_comm;

        /// <summary>
        /// Owning command / reference value
        /// </summary>
        private IDsiCommandReferenceValue m_owner;

        /// <summary>
        /// Creates the adapter for an owner and a link to communications
        /// </summary>
        public CommandReferencePcccAdapter(IDsiCommandReferenceValue owner, IConnection comm)
        {
            m_owner = owner;
            m_comm = comm;
        }

        /// <summary>
        /// Creates the online message which performs the write to the drive
        /// </summary>
        /// <returns>The online message which performs the write.</returns>
        public static PcccMessage GetWriteMesssage(bool isMultiDrive, byte lastDrivePort, NodeCommandReference value)
        {
            PcccMessage m = new PcccMessage();
            List<short> values = new List<short>();
            if (isMultiDrive)
            {
                // One block per port from 0 up to the last drive port, including ports without a
                // drive; those get a default command and reference of 0.
                for (byte port = 0; port <= lastDrivePort; ++port)
                {
                    CommandReference cmd = default(CommandReference);
                    value.TryGetAtReadOnly(port, out cmd);
                    values.Add((short)cmd.Command);
                    // Only port 0 carries a spare word between command and reference, so for a
                    // last drive port of 2 the file gets 7 words: 3 for port 0 and 2 each for
                    // ports 1 and 2.
                    if (port == 0)
                        values.Add((Int16)0);
                    values.Add((Int16)cmd.Reference);
                }
                m.MakeTypedWriteNFileMessage("N44:0", values.ToArray());
            }
            else
            {
                // A single drive uses its own file with the same three-word layout as port 0
                // above.
                CommandReference cmd = default(CommandReference);
                value.TryGetAtReadOnly(0, out cmd);
                values.Add((short)cmd.Command);
                values.Add((Int16)0);
                values.Add((Int16)cmd.Reference);
                m.MakeTypedWriteNFileMessage("N41:0", values.ToArray());
            }
            m.Priority = MessagePriority.Low;
            return m;
        }

        /// <summary>
        /// Writes an item to a channel associated with a specific PCCC DSI Node
        /// </summary>
        /// <param name="value">Value to write to the Node</param>
        /// <param name="userToken">Custom data to pass back to callback</param>
        /// <param name="callback">Callback for once the write completes</param>
        public void BeginWrite(NodeCommandReference value, object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            byte lastDrivePort = 0;
            // The highest port holding a drive wins, so it fixes how many blocks are written; with
            // no drive at all it stays 0.
            foreach (KeyValuePair<byte, DraroVioId> pair in m_owner.Manager.PortManagement.Data.Value.Ports)
            {
                if (m_owner.Manager.IsDrive(pair.Value))
                    lastDrivePort = pair.Key;
            }
            PcccMessage msg = GetWriteMesssage(m_owner.Manager.IsMultiDrive, lastDrivePort, value);
            Action<Response> c = r =>
            {
                // A failed write aborts control before the caller is told, so the callback sees
                // the state after the abort.
                if (!r.Result.IsSuccess())
                    m_owner.Manager.Control.ControlAborted(r.Result);
                callback(r);
            };
            m_comm.SendIfValid(msg, userToken, c);
        }
    }
}
