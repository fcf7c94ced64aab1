/*
 * Queries the resource state with a request that has no body, then decodes a one-byte reply into
 * ResourceState. SendResourceGetState first marks the state as invalid, so that the property reads
 * IsaResStateInvalid unless a reply is parsed. Failures are logged with a timeout or
 * system-exception status and then rethrown, and the instance is disposed on every exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceGetState : CipMessageProc
    {
        readonly byte ISA_RQ_CTL_KSTATEGET = 0x1E;

        IsaResourceState resourceState;

        public IsaResourceState ResourceState
        {
            get { return resourceState; }
        }


        public CipResourceGetState()
            : base()
        {
            this.requestCode = this.ISA_RQ_CTL_KSTATEGET;
            // There is no body, so the request is the header alone.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH;
        }


        public Boolean SendResourceGetState(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                this.resourceState = IsaResourceState.IsaResStateInvalid;

                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetState : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetState : Exception ", eX);
                throw;
            }
            finally
            {
                this.Dispose();
            }

            return retCheck;
        }


        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }


        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The single reply byte is cast straight to the enum, so a byte the enum does not name
            // is kept as its raw number.
            this.resourceState = (IsaResourceState)br.ReadByte();
        }
    }
}
