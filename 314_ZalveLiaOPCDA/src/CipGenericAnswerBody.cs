using System;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Generic class for handling Reply
    /// </summary>
    internal class CipGenericAnswerBody : ICipBodySerialization
    {
        /// <summary>
        /// Error number if any
        /// </summary>
        private uint errNo;

        /// <summary>
        /// Return Code
        /// </summary>
        private ZalveLia.Opc.Api.IsaReturnedCheck rc_Trc;

        /// <summary>
        /// Integrity Flags on Used from PDC firmware 8.xxx
        /// </summary>
        private byte integrityFlag;

        /// <summary>
        /// Error number if any
        /// </summary>
        public uint ErrNo
        {
            get { return errNo; }
        }

        /// <summary>
        /// Return Code
        /// </summary>
        public ZalveLia.Opc.Api.IsaReturnedCheck Rc_Trc
        {
            get { return rc_Trc; }
        }

        /// <summary>
        /// Integrity Flags Used from PDC firmware 8.xxx
        /// </summary>
        public byte IntegrityFlag
        {
            get { return integrityFlag; }
            set { integrityFlag=value; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public CipGenericAnswerBody()
        {
            // integrityFlag keeps its default of 0 until a reply is read or it is set.
            errNo = 0;
            rc_Trc = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        }

        /// <summary>
        /// Build Body For Net
        /// </summary>
        /// <param name="bw">Binary Writer</param>
        public void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            //We must manage the little endian.

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // Reply layout: 4-byte error number, 1-byte return code, 1-byte integrity flag, 6
                // bytes in all.
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, errNo);
            }
            else
            {
                bw.Write(errNo);
            }

            // The return code is narrowed to one byte, so its values must fit in a byte.
            bw.Write((byte)rc_Trc);
            bw.Write(integrityFlag);
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            //We must manage the little endian.
            if (BitConverter.IsLittleEndian)
            {
                errNo = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                errNo = br.ReadUInt32();
            }

            // Any byte is cast to the enum without a range check.
            rc_Trc = (ZalveLia.Opc.Api.IsaReturnedCheck)br.ReadByte();
            integrityFlag = br.ReadByte();
        }

    }
}
