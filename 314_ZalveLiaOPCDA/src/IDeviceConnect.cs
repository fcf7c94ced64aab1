/*
 * Static gateway that puts the two-byte resource id in front of a request PDU, sends it as a
 * CIPMessageTransaction over a shared pipe client, and returns the reply as a BinaryReader. A
 * static counter tracks consecutive send failures, and a shutdown flag, set when the pipe server
 * is gone, makes later calls return false before sending.
 */
using SELDALOR.PipeClient;
using SELDALOR.PipeBase;
using SELDALOR.PipeServer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace ZalveLia.OPC.DA
{
    public class IDeviceConnect
    {
        // create client
        static IXLClient s_client = new IXLClient();
        /// <summary>
        /// Reset to zero on each successful send. It grows only while the pipe server still exists,
        /// and the 11th consecutive failure throws an IOException.
        /// </summary>
        static uint s_sndMesgFailCount = 0;

        /// <summary>
        /// Read and set through Interlocked. Once it is set to 1, nothing here clears it.
        /// </summary>
        private static long shuttingDown_ = 0;

        public static string GetDriverName { get { return "CIPNetwork"; } }


        public static bool IsConnected()
        {
            return s_client.Connected;
        }

        public static bool SendIXLMessage(ushort notificationID, MemoryStream bufIn, out BinaryReader response, uint sndMsgtimeout = 15000)
        {
            response = null;
            // resource id first two bytes, actual IXL message 4 bytes on

            List<byte> data = new List<byte>(bufIn.ToArray().Length + 2); // at least 2
            // The id goes first, high byte then low byte; for example, 0x1234 becomes 0x12, 0x34,
            // followed by the PDU bytes.
            data.Add((byte)((notificationID >> 8) & 0xFF));
            data.Add((byte)(notificationID & 0xFF));

            data.AddRange(bufIn.ToArray());

            try
            {
                PipeTransaction t = new CIPMessageTransaction(
                    848,
                    1, 65535, (byte)75, // CIP raw message
                    data.ToArray(),
                    sndMsgtimeout);

                // Checked after the transaction is built but before anything is sent; after
                // shutdown starts, every call returns false.
                if (Interlocked.Read(ref shuttingDown_) != 0)
                {
                    return false;
                }

                if (s_client.SendMessage(ref t))
                {
                    // get response, process
                    s_sndMesgFailCount = 0;

                    // The reply bytes are copied into a new MemoryStream, and the reader decodes
                    // chars with Encoding.Default.
                    Stream stream = new MemoryStream((t as CIPMessageTransaction).Data.ToArray());
                    response = new BinaryReader(stream, System.Text.Encoding.Default);

                    // redundant log
                    (t as CIPMessageTransaction).IsConnected();

                    return true;
                }

                // A failed send with no pipe server sets the shutdown flag before calling
                // IsaOpcServer.Shutdown, so calls made during shutdown return false at the check
                // above.
                if (!Server.ServerExists())
                {
                    // this is a shield against the server not being there:
                    // shutdown is called manually so no further messages are sent
                    Interlocked.Exchange(ref shuttingDown_, 1);
                    Form1.OPCLog.Error("PipeServer doesn't exist. Calling shutdown manually");
                    IsaOpcServer.Shutdown();
                }
                else
                {
                    // log every failure, throw on more than 10
                    Form1.OPCLog.Error("SendMessage Error and server exists");
                    s_sndMesgFailCount++;

                    // see if the device is still connected
                    (t as CIPMessageTransaction).IsConnected();



                    // The failure count must exceed 10, so the first 10 consecutive failures only
                    // log and return false.
                    if (s_sndMesgFailCount > 10)
                    {
                        Form1.OPCLog.ErrorFormat("IXLSendMessage failed Resource: 0x{0:X4}, Error: 0x{1:X2}",
                            notificationID, t.GeneralStatus);

                        throw new IOException("Message Send failed 1, timeout, SendMessage Fail Ceiling hit");
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                // Every exception, including the IOException thrown above, is logged here and
                // rethrown unchanged.
                Form1.OPCLog.Error("Message Send failed 2, Exception reported, communication shutdown, cleanup", e);
                throw;
            }

        }

    }
}
