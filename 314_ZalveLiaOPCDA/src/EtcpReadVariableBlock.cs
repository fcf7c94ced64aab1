/*
 * Holds one variable block: an address, a type byte, an array size and a 32-bit value. It has one
 * method that writes these 13 bytes and one that reads them back. EtcpReadRequest uses only its
 * properties for the first three fields and calls neither serialization method. VariableValue has
 * no setter, so only ReadBodyFromNet gives it a value.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class EtcpReadVariableBlock : IBodySerialization
	{
		private uint variableVirtualAddress;
        private IsaVariableIXLSimpleType variableType;
		private uint arraySize;

		private uint theValue;

		public uint VariableVA
		{
			get
			{
				return this.variableVirtualAddress;
			}
			set
			{
				this.variableVirtualAddress = value;
			}
		}

        public IsaVariableIXLSimpleType VariableType
		{
			get
			{
				return this.variableType;
			}
			set
			{
				this.variableType = value;
			}
		}

		public uint ArraySize
		{
			get
			{
				return this.arraySize;
			}
			set
			{
				this.arraySize = value;
			}
		}
 
		public uint VariableValue
		{
			get
			{
				return this.theValue;
			}
		}

		public EtcpReadVariableBlock()
		{
		}

        /// <summary>
        /// Leaves the value at zero, so BuildBodyForNet writes 0 for it until ReadBodyFromNet
        /// replaces it.
        /// </summary>
        public EtcpReadVariableBlock(uint varVA, IsaVariableIXLSimpleType varType, uint arraySz)
		{
			this.variableVirtualAddress = varVA;
			this.variableType = varType;
			this.arraySize = arraySz;
		}

        /// <summary>
        /// Writes 13 bytes, the same total as ETCP_RD_VAR_BLOCK_SIZE: 4 for the address, 1 for the
        /// type, 4 for the array size and 4 for the value.
        /// </summary>
        public void BuildBodyForNet(BinaryWriter bw)
        {
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(variableVirtualAddress);
            else
                bw.Write(variableVirtualAddress);

            bw.Write((byte)variableType);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(arraySize);
            else
                bw.Write(arraySize);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(theValue);
            else
                bw.Write(theValue);
        }

		/// <summary>
		/// Reads the fields in the order BuildBodyForNet writes them; the type byte is cast to the
		/// enum without a range check.
		/// </summary>
		public void ReadBodyFromNet(BinaryReader br)
		{
			if (BitConverter.IsLittleEndian)
				this.variableVirtualAddress = br.ReadLittleEndianUInt32();
			else
				variableVirtualAddress = br.ReadUInt32();

			this.variableType = (IsaVariableIXLSimpleType)br.ReadByte();

			if (BitConverter.IsLittleEndian)
				arraySize = br.ReadLittleEndianUInt32();
			else
				arraySize = br.ReadUInt32();

			if (BitConverter.IsLittleEndian)
				this.theValue = br.ReadLittleEndianUInt32();
			else
				theValue = br.ReadUInt16();
		}
	}
}
