/*
 * Packs connection size, a variable-size flag, priority, connection type and a redundant-owner
 * flag into a single 16-bit parameter word; the class only encodes and has no Decode.
 */
using System;

namespace telvoTor.ECIP.CIP
{
    public class NetworkConnectionParamaters
    {
        private ushort networkConnectionParameters;
        private ushort connectionSize;
        private bool variableSize;
        private NetworkConnectionPriority priorty;
        private NetworkConnectionType type;
        private bool redundantOwner;

        public ushort NetworkConnectionParameters { get { return this.networkConnectionParameters; } set { this.networkConnectionParameters = value; } }

        public ushort ConnectionSize { get { return this.connectionSize; } set { this.connectionSize = value; } }

        public bool VariableSize { get { return this.variableSize; } set { this.variableSize = value; } }

        public NetworkConnectionPriority Priorty { get { return this.priorty; } set { this.priorty = value; } }

        public NetworkConnectionType Type { get { return this.type; } set { this.type = value; } }

        public bool RedundantOwner { get { return this.redundantOwner; } set { this.redundantOwner = value; } }

        public NetworkConnectionParamaters()
        {
            this.networkConnectionParameters = (ushort)0;
            this.connectionSize = (ushort)0;
            this.variableSize = false;
            this.priorty = NetworkConnectionPriority.Low;
            this.type = NetworkConnectionType.PointToPoint;
            this.redundantOwner = false;
        }

        /// <summary>
        /// The size sits in the low bits, bit 9 is variable size, priority starts at bit 10, type
        /// starts at bit 13 and bit 15 is redundant owner. The size is not masked, so a size of 512
        /// or more sets bit 9 and above, and bits past 15 are dropped by the ushort cast. For
        /// example, size 500 with variable size gives 0x01F4 | 0x0200 = 0x03F4.
        /// </summary>
        public void Encode()
        {
            int parameterBits = (int)this.connectionSize;
            if (this.variableSize)
                parameterBits |= 512;
            parameterBits |= (int)(byte)this.priorty << 10;
            parameterBits |= (int)(byte)this.type << 13;
            if (this.redundantOwner)
                parameterBits |= 32768;
            this.networkConnectionParameters = (ushort)parameterBits;
        }
    }
}
