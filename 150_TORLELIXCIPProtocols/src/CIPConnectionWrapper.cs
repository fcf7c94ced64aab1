/*
 * Runs a CIP online action as a series of service requests over a pipe client, one command at a
 * time, and lets a command be split into numbered packets. ExecuteAction takes the command list
 * from the action. For each request it asks PreprocessPacket for the body, sends it through
 * SendCIPServiceCode, and passes a successful reply to PostprocessPacket. It repeats the same
 * command while IsLastPacket says more packets remain. The packet state (DataBuffer, DataSize,
 * MaxPacketSize, TransferNumber, TransferPacketType) lives on the instance and is shared by all
 * commands of one action, so derived wrappers depend on the order of the commands. In this base
 * class the hooks pass data through unchanged and the packet type stays Only, so each command is
 * sent once.
 */
using System;
using System.Diagnostics;
using System.Linq;

using TORLELIX.Logger;

using TORLELIX.ModelInterface.Common;

using CIPMsgHelper = TORLELIX.PipeBase.CIPMessageTransaction;
using TORLELIX.PipeClient;
using TORLELIX.PipeBase;
using System.Runtime.CompilerServices;
using TORLELIX.CIPProtocols.OnlineAction;

namespace TORLELIX.CIPProtocols
{
    public class CIPConnectionWrapper : IConnectionWrapper
    {
        #region private fields & properties

        /// <summary>
        /// The Logger getter creates this on first use; GetCurrentMethod inside the getter resolves
        /// to this class, so the wrapper logs under its own type.
        /// </summary>
        private static GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // suppress debugger
        private static GSRLogger Logger
        {
            get
            {
                if(logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Starts with no buffer, transfer number 0 and packet type Only, so IsLastPacket is true
        /// until a derived class changes the type; GetPacketCount reports 0 until a reply sets
        /// MaxPacketSize.
        /// </summary>
        public CIPConnectionWrapper(IOnlineAction action)
        {
            Action = action;

            DataBuffer = null;
            DataSize   = 0;
            TransferNumber = 0;

            MaxPacketSize = 0;
            TransferPacketType = (byte)OnlineAction.TransferPacketType.Only;
        }

        protected IOnlineAction Action
        {
            get;
            set;
        }

        protected string IdentityString
        {
            get
            {
                // Read through Action.Session on every call; the pipe client created for each
                // request is built from this string.
                return Action.Session.IdentityString;
            }
        }

        /// <summary>
        /// Whole payload of a multi-packet transfer; packet n starts at byte MaxPacketSize * n.
        /// </summary>
        protected byte[] DataBuffer
        {
            get;
            set;
        }

        protected UInt32 DataSize
        {
            get;
            set;
        }

        /// <summary>
        /// Index of the packet being sent or expected; ExecuteAction advances it after each
        /// non-last packet and never resets it between commands of one action.
        /// </summary>
        protected byte TransferNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Largest data chunk per packet, taken from a device reply; being a byte, it is at most
        /// 255.
        /// </summary>
        protected byte MaxPacketSize
        {
            get;
            set;
        }

        protected byte TransferPacketType
        {
            get;
            set;
        }

        /// <summary>
        /// Sends one request and returns the reply's general status; response is filled from the
        /// transaction data even when sending fails.
        /// </summary>
        public int SendCIPServiceCode(string serviceName, Byte serviceCode, UInt16 classCode, UInt16 instance, UInt16 attribute, Byte[] dataToSend, out Byte[] response)
        {
            // first, create the message helper with all the payload filled in
            PipeTransaction messageHelper = new CIPMessageTransaction(classCode,
                instance, attribute, serviceCode, dataToSend);

            // second, send the transaction to DA Server
            Client client = new Client(IdentityString);
            // SendMessage takes the transaction by ref, so the reply status and data are read from
            // messageHelper afterwards.
            bool result = client.SendMessage(ref messageHelper);
            response = (messageHelper as CIPMessageTransaction).Data.ToArray();

            // third, check the response and throw exception if necessary
            if (result == false)
            {
                // A failed send is only logged here; the caller learns of it through the status
                // returned below.
                Logger.ErrorFormat("Error sending CIPMessage GeneralStatus: 0x{0:X2}, HResult: 0x{1:X8}",
                    messageHelper.GeneralStatus, messageHelper.GetHResult());
            }

            int rtnValue = (int)messageHelper.GeneralStatus ;
            // A non-zero status whose error object carries code 0xb is returned as
            // PipeErrorCode.NoError instead of the raw status.
            if(messageHelper.GeneralStatus != 0 && messageHelper.ErrorObject != null && messageHelper.ErrorObject.ErrorCode == 0xb/*( Send fail)*/)
            {
                rtnValue = (int)PipeErrorCode.NoError;
            }
            return rtnValue;
        }

        /// <summary>
        /// Sums len bytes from data[start], keeps the low 16 bits and returns their two's
        /// complement, so sum plus checksum is 0 modulo 0x10000. Example: bytes 0x01 and 0x02 give
        /// a sum of 3 and a checksum of 0xFFFD; a sum of 0 gives 0x10000, which the cast turns into
        /// 0.
        /// </summary>
        public static UInt16 Checksum(byte[] data, int start, int len)
        {
            uint sum = 0;
            for (int i = 0; i < len; i++)
            {
                sum += data[i + start];
            }
            // Masking before the subtraction keeps the value between 1 and 0x10000; any uint
            // wrap-around in the loop leaves the low 16 bits unchanged.
            sum = sum & 0xffff;
            sum = 0x10000 - sum;
            return (UInt16)sum;
        }

        // main functionality of connection wrapper
        public virtual int ExecuteAction()
        {
            // Holds the status of the latest request, so the return value belongs to the last
            // command sent, or is 0 when the list is empty.
            int result = 0;

            foreach(ICIPServiceCommand cmd in Action.GetServiceCmds())
            {
                byte[] dataToRequest;
                byte[] dataToResponse;
                bool transfering = true;
                // Repeats one command until IsLastPacket reports the final packet or a send fails;
                // PreprocessPacket is called again each round to build the packet for the current
                // TransferNumber.
                while (transfering)
                {
                    // according to respect packet type, preprocess 
                    dataToRequest = this.PreprocessPacket(cmd);
                    result = this.SendCIPServiceCode(cmd.ServiceName(), cmd.ServiceCode(), cmd.ClassCode(), cmd.Instance(),
                        cmd.Attribute(), dataToRequest, out dataToResponse);

                    Logger.DebugFormat("Sent {0}-Result: 0x{1:x4}", cmd, result);

                    if (0 == result)
                    {
                        // An exception thrown by an override of PostprocessPacket leaves
                        // ExecuteAction at once, and no later commands run.
                        dataToResponse = this.PostprocessPacket(cmd, dataToResponse);

                        Logger.DebugFormat("After PostprocessPacket: {0} transfer number={1:d}.", cmd.ServiceName(), TransferNumber);

                        // Decided from TransferPacketType, which PreprocessPacket or
                        // PostprocessPacket may have just set for this packet.
                        if (this.IsLastPacket())
                        {
                            /* last packet */
                            transfering = false;

                            Logger.DebugFormat("Calling back {0}.", cmd);

                            // The callback gets only the postprocessed data of the final packet;
                            // earlier packets reach it only through what PostprocessPacket stored.
                            ResponseCallback callBack = cmd.ResponseCallback();
                            if (null != callBack)
                            {
                                callBack(cmd, dataToResponse);
                            }
                        }
                        else
                        {
                            /* not last packet */
                            TransferNumber = (byte)(TransferNumber + 1);
                        }
                    }
                    else
                    {
                        // The failed command stops here without a callback; IsActionAbort decides
                        // whether later commands still run.
                        this.ProcessErrorCode(result);

                        transfering = false;
                    }
                }

                if (this.IsActionAbort(cmd, result))
                {
                    /* abort current action */
                    Logger.DebugFormat("Abort {0}.", cmd);

                    break;
                }
            }

            return result;
        }

        #endregion

        #region protected methods

        protected virtual byte[] PreprocessPacket(ICIPServiceCommand cmd)
        {
            return cmd.DataToSend();
        }

        protected virtual byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buf)
        {
            return buf;
        }

        /// <summary>
        /// Only logs; it neither throws nor changes the result that ExecuteAction returns.
        /// </summary>
        protected virtual void ProcessErrorCode(int result)
        {
            switch (result)
            {
                case (int)PipeErrorCode.TimeOut:
                    {
                        Logger.ErrorFormat("I/O operation did not complete in time");
                    }
                    break;
                case (int)PipeErrorCode.CipConnectionLost:
                    {
                        Logger.ErrorFormat("Connection lost.");
                    }
                    break;
                default:
                    {
                        Logger.ErrorFormat("Unknown error code during CIP transfer.");
                    }
                    break;
            }
        }

        /// <summary>
        /// By default any non-zero status skips the remaining commands.
        /// </summary>
        protected virtual bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            return (result != 0);
        }

        protected void SetMaxPacketSize(Byte packetSize)
        {
            MaxPacketSize = packetSize;
        }

        protected virtual bool IsLastPacket()
        {
            // Only and Last both end a command's loop; First, Middle and any other value keep it
            // sending.
            return ((byte)OnlineAction.TransferPacketType.Only == TransferPacketType
                || (byte)OnlineAction.TransferPacketType.Last == TransferPacketType);
        }

        protected bool IsPacketAbort()
        {
            return ((byte)OnlineAction.TransferPacketType.Abort == TransferPacketType);
        }

        /// <summary>
        /// Derives the packet type from GetPacketCount and TransferNumber. Example with 3 packets:
        /// number 0 gives First, 1 stays Middle, 2 gives Last; a count of 1 gives Only whatever the
        /// number.
        /// </summary>
        protected void ProcessPacketType()
        {
            byte packetCount = this.GetPacketCount();
            this.TransferPacketType = (byte)OnlineAction.TransferPacketType.Middle;
            if (1 == packetCount)
            {
                this.TransferPacketType = (byte)OnlineAction.TransferPacketType.Only;
                return;
            }
            if (0 == TransferNumber && packetCount > 1)
            {
                this.TransferPacketType = (byte)OnlineAction.TransferPacketType.First;
                return;
            }
            if (0 != TransferNumber)
            {
                if (TransferNumber == (packetCount - 1))
                {
                    this.TransferPacketType = (byte)OnlineAction.TransferPacketType.Last;
                }
            }
            return;
        }

        /// <summary>
        /// Ceiling of DataSize / MaxPacketSize cast to a byte, or 0 while MaxPacketSize is unset.
        /// Example: 300 bytes with 128-byte packets give 2 full packets plus a 44-byte remainder,
        /// so 3.
        /// </summary>
        protected byte GetPacketCount()
        {
            if (0 == MaxPacketSize)
            {
                return 0; // unknow packet count
            }

            byte packetCount = (byte)(DataSize / MaxPacketSize);
            if (0 < (DataSize % MaxPacketSize))
            {
                packetCount++;
            }
            return packetCount;
        }

        /// <summary>
        /// Writes size bytes at offset MaxPacketSize * transferNumber, e.g. 200 * 2 = 400; does
        /// nothing if either array is null, and Buffer.BlockCopy throws if the range passes the end
        /// of DataBuffer.
        /// </summary>
        protected void SetDataByTransferNumber(byte[] data, byte transferNumber, int size)
        {
            if (null == DataBuffer || null == data)
            {
                return;
            }

            Buffer.BlockCopy(data, 0, DataBuffer, MaxPacketSize * transferNumber, size);
        }

        /// <summary>
        /// Copies size bytes starting at MaxPacketSize * transferNumber into a new array; returns
        /// null while no buffer exists.
        /// </summary>
        protected byte[] GetDataByTransferNumber(byte transferNumber, int size)
        {
            if (null == DataBuffer)
            {
                return null;
            }

            byte[] data = null;
            data = new byte[size];
            Buffer.BlockCopy(DataBuffer, MaxPacketSize * transferNumber, data, 0, size);
            return data;
        }

        /// <summary>
        /// Creates the buffer only once; later calls leave an existing buffer and DataSize
        /// untouched. With null data the buffer stays zero-filled so chunks can be copied in later.
        /// </summary>
        protected void CreateDataBuffer(byte[] data, UInt32 size)
        {
            if (null == DataBuffer)
            {
                DataBuffer = new byte[size];
                DataSize = size;
                if (null != data)
                {
                    Buffer.BlockCopy(data, 0, DataBuffer, 0, (int)size);
                }
            }
        }

        #endregion
    }
}
