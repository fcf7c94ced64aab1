/*
 * Requests the list of active resources, asking for no more entries than fit the caller's answer
 * size. The constructor derives that cap. SendGetActiveResourceList resets the counts and cursor,
 * then runs the exchange. ReadBodyFromNet fills the total count and the returned entries, and
 * GetNextActiveResource walks them in order until ResetListIndex restarts it.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiGetActiveResourceList : RsiMessageProc
	{
		private const byte ISA_RQ_CMG_RES_ACTIVELISTGET = 83;
		private const byte RSI_ACT_RES_GETLIST_OVERHEAD_SIZE = 6;
		private byte reservedByte;
		private ushort resourceCountMax;
		private ushort activeResourceCount;
		private ushort activeResourceCountInList;
		private ushort[] activeResourceList;
		private int index;
		public ushort ActiveResourceCount
		{
			get
			{
				return this.activeResourceCount;
			}
		}
		public ushort ResourceCountMax
		{
			get
			{
				return this.resourceCountMax;
			}
		}
		public ushort[] ActiveResourceList
		{
			get
			{
				return this.activeResourceList;
			}
		}
		public RsiGetActiveResourceList(uint theAnswerMaxSize)
		{
			this.requestCode = 83;
			this.requestSize = 24u;
			this.reservedByte = 0;
			uint entryBytes = theAnswerMaxSize;
			entryBytes -= 6u;
			// Six bytes of the answer are overhead and each entry takes 2 bytes, so an answer size
			// of 70 gives (70 - 6) / 2 = 32 entries.
			this.resourceCountMax = (ushort)(entryBytes / 2u);
			this.activeResourceCountInList = 0;
			this.activeResourceCount = 0;
			this.index = 0;
		}
		public ushort GetNextActiveResource()
		{
			// A zero count returns 0 without touching the array, which stays null until an answer
			// has been read.
			if (this.activeResourceCountInList != 0)
			{
				ushort result = this.activeResourceList[this.index];
				// The cursor stops on the last entry: for a list of 5 and 9, successive calls
				// return 5, 9, 9, 9 until ResetListIndex.
				if (this.index < (int)(this.activeResourceCountInList - 1))
				{
					this.index++;
				}
				return result;
			}
			return 0;
		}
		public void ResetListIndex()
		{
			this.index = 0;
		}
		public bool SendGetActiveResourceList(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				// A cap of 0 is rejected before anything is sent; retCheck reports an invalid
				// request, and the finally block still runs.
				if (this.resourceCountMax == 0)
				{
					base.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST;
					result = false;
				}
				else
				{
					bool flag = true;
					// The counts are reset before sending, so a failed exchange makes
					// GetNextActiveResource return 0 instead of entries from an earlier answer.
					this.activeResourceCount = 0;
					this.activeResourceCountInList = 0;
					this.index = 0;
					flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
					result = flag;
				}
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendGetActiveResourceList : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendGetActiveResourceList : Exception ", ex2);
				throw;
			}
			finally
			{
				base.Dispose();
			}
			return result;
		}
		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(this.reservedByte);
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt16(this.resourceCountMax);
				return;
			}
			bw.Write(this.resourceCountMax);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
			// The total active count comes first and may exceed the number of entries in this
			// answer; that number is read next and sizes the array.
			if (BitConverter.IsLittleEndian)
			{
				this.activeResourceCount = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.activeResourceCount = br.ReadUInt16();
			}
			if (BitConverter.IsLittleEndian)
			{
				this.activeResourceCountInList = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.activeResourceCountInList = br.ReadUInt16();
			}
			this.activeResourceList = new ushort[this.activeResourceCountInList];
			for (ushort entryIndex = 0; entryIndex < this.activeResourceCountInList; entryIndex += 1)
			{
				if (BitConverter.IsLittleEndian)
				{
					this.activeResourceList[(int)entryIndex] = br.ReadLittleEndianUInt16();
				}
				else
				{
					this.activeResourceList[(int)entryIndex] = br.ReadUInt16();
				}
			}
		}
	}
}
