/*
 * Requests the list of stored resources, following the same shape as the active-resource request.
 * The constructor turns the answer size into an entry cap. SendGetStoredResourceList rejects a
 * zero cap, or otherwise resets the counts and cursor and runs the exchange. ReadBodyFromNet fills
 * a total count and the returned entries, and NextStoredResource walks them.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiGetStoredResourceList : RsiMessageProc
	{
		private const byte ISA_RQ_CMG_RES_STOREDLISTGET = 84;
		private const byte MAX_RESOURCES_IN_LIST = 32;
		private const byte RSI_STO_RES_GETLIST_OVERHEAD_SIZE = 6;
		private byte reservedByte;
		private ushort resourceCountMax;
		private ushort storedResourceCount;
		private ushort storedResourceCountInList;
		private ushort[] storedResourceList;
		private int index;
		public ushort StoredResourceCount
		{
			get
			{
				return this.storedResourceCount;
			}
		}
		public ushort[] StoredResourceList
		{
			get
			{
				return this.storedResourceList;
			}
		}
		public RsiGetStoredResourceList(uint theAnswerMaxSize)
		{
			this.requestCode = 84;
			// This is 21 plus the 3 body bytes: a reserved byte and the 2-byte cap.
			this.requestSize = 24u;
			this.reservedByte = 0;
			uint entryBytes = theAnswerMaxSize;
			entryBytes -= 6u;
			// Six overhead bytes and two bytes per entry: an answer size of 134 gives (134 - 6) /
			// 2 = 64 entries.
			this.resourceCountMax = (ushort)(entryBytes / 2u);
			this.storedResourceCountInList = 0;
			this.storedResourceCount = 0;
			this.index = 0;
		}
		public void ResetListIndex()
		{
			this.index = 0;
		}
		/// <summary>
		/// Each read of this property advances the cursor, so just inspecting it changes the next
		/// result. It returns entries in order, repeats the last one once reached, and gives 0 for
		/// an empty list; ResetListIndex rewinds it.
		/// </summary>
		public ushort NextStoredResource
		{
			get
			{
				if (this.storedResourceCountInList != 0)
				{
					ushort result = this.storedResourceList[this.index];
					if (this.index < (int)(this.storedResourceCountInList - 1))
					{
						this.index++;
					}
					return result;
				}
				return 0;
			}
		}
		public bool SendGetStoredResourceList(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				// Nothing is sent when the cap is 0; the caller gets false, with retCheck set to
				// invalid request.
				if (this.resourceCountMax == 0)
				{
					base.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST;
					result = false;
				}
				else
				{
					bool flag = true;
					// Cleared first so a failed exchange cannot expose entries from an earlier
					// answer through NextStoredResource.
					this.storedResourceCount = 0;
					this.storedResourceCountInList = 0;
					this.index = 0;
					flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
					result = flag;
				}
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendGetStoredResourceList : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendGetStoredResourceList : Exception ", ex2);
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
			// StoredResourceCount is the total; the next count, which may be smaller, is how many
			// entries follow in this answer.
			if (BitConverter.IsLittleEndian)
			{
				this.storedResourceCount = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.storedResourceCount = br.ReadUInt16();
			}
			if (BitConverter.IsLittleEndian)
			{
				this.storedResourceCountInList = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.storedResourceCountInList = br.ReadUInt16();
			}
			this.storedResourceList = new ushort[this.storedResourceCountInList];
			for (ushort entryIndex = 0; entryIndex < this.storedResourceCountInList; entryIndex += 1)
			{
				if (BitConverter.IsLittleEndian)
				{
					this.storedResourceList[(int)entryIndex] = br.ReadLittleEndianUInt16();
				}
				else
				{
					this.storedResourceList[(int)entryIndex] = br.ReadUInt16();
				}
			}
		}
	}
}
