/*
 * Collects address ranges, each tagged with the resource and I/O index it came from, and reports
 * ranges that overlap. Callers add entries with AddMap, then call Sort, then Check, and Clear
 * before the next batch. Check relies on the sorted order because it only compares each entry with
 * the one before it. Overlaps are written to the Visual Studio output window, and Print dumps the
 * table to the console and that window.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.VsxBase.Utility;

namespace iXC2Addin
{
	public class MbMapping
	{
		/// <summary>
		/// One address range: intCount is its length starting at intStartAddr, within the space
		/// given by intDevId and intMbType.
		/// </summary>
		private struct MbMap
		{
			public int intResId;
			public int intIoIdx;

			public int intDevId;
			public int intMbType;

			public int intStartAddr;
			public int intCount;
		}
		private List<MbMap> lstMap;

		public MbMapping ()
		{
			this.lstMap = new List <MbMap> ();
		}

		public int AddMap (int intResId, int intIoIdx, int intDevId, int intMbType, int intStartAddr, int intCount)
		{
			MbMap sctMap;
			sctMap.intResId = intResId;
			sctMap.intIoIdx = intIoIdx;

			sctMap.intDevId = intDevId;
			sctMap.intMbType = intMbType;

			sctMap.intStartAddr = intStartAddr;
			sctMap.intCount = intCount;

			this.lstMap.Add (sctMap);

			return 0;
		}

		/********************************************************/
		public int Sort ()
		{
			this.lstMap.Sort (Comparer);
			return 0;
		}

		/********************************************************/
		public Boolean Check ()
		{
			Boolean blnRet = true;
			int intCnt = 1;

			// An empty or one-entry list skips the loop and passes.
			while (intCnt < this.lstMap.Count)
			{
				//step 1 - device id
				if (this.lstMap [intCnt].intDevId == this.lstMap [intCnt - 1].intDevId)
				{
					//step 2 - type
					if (this.lstMap [intCnt].intMbType == this.lstMap [intCnt - 1].intMbType)
					{
						//step 3 - address overflow
						if ((this.lstMap [intCnt - 1].intStartAddr <= this.lstMap [intCnt].intStartAddr) &&
							(this.lstMap [intCnt].intStartAddr < (this.lstMap [intCnt - 1].intStartAddr +
								this.lstMap [intCnt - 1].intCount)))
						{
							// Reached when sorted neighbours share device and type and the later
							// start falls inside [previous start, previous start + count).
							// Example: previous start 100 with count 10; a start of 105 overlaps,
							// a start of 110 does not.
							VsOutput.PrintToOutputWindow(
								"iXC2 Add-In: " + Connect.addinCompiledVersion + " (" + Connect.addinCompiledDate + ")" + "\r\n"
								+ "Build Failure: Overlap detected between Resource id-" + this.lstMap[intCnt-1].intResId
								+ " I/O Index-" + this.lstMap[intCnt - 1].intIoIdx
								+ " and Resource id-" + this.lstMap[intCnt].intResId
								+ " I/O Index-" + this.lstMap[intCnt].intIoIdx
								, true, true, "iXC2 Addin");

							// Checking continues, so every overlapping neighbour pair is reported,
							// not only the first.
							blnRet = false;
						}
					}
				}

				intCnt++;
			}

			return blnRet;
		}

		/********************************************************/
		public void Clear ()
		{
			this.lstMap.Clear ();
		}

		/********************************************************/
		public void Print (string strTitle = "")
		{
			if (strTitle.Length > 0)
			{
				Console.WriteLine (strTitle);
			}

			int intCnt = 0;
			foreach (MbMap sctMap in this.lstMap)
			{
				Console.WriteLine ("{0}-{1}:{2}", sctMap.intDevId, sctMap.intMbType, sctMap.intStartAddr);
				ZalveLia.Acf.VsxBase.Utility.VsOutput.PrintToOutputWindow(
					" " + sctMap.intDevId + "-" + sctMap.intMbType + " :" + 
					sctMap.intStartAddr + " " + sctMap.intCount, "iXC2 Addin");
				intCnt++;
			}
			if (intCnt == 0)
			{
				Console.WriteLine (" There are no member(s) in table ");
			}

			Console.WriteLine ("");
		}

		/********************************************************/
		private int Comparer(MbMap sctA, MbMap sctB)
		{
			//negative if sctA < sctB
			//zero if sctA == sctB
			//positive if sctA > sctB
			int intRet = 0;

			// Orders by device id, then type, then start address. Entries equal in all three
			// compare as 0, and List.Sort does not keep their insertion order.
			if (sctA.intDevId == sctB.intDevId)
			{
				if (sctA.intMbType == sctB.intMbType)
				{
					if (sctA.intStartAddr == sctB.intStartAddr)
					{
						intRet = 0;
					}
					else if (sctA.intStartAddr < sctB.intStartAddr)
					{
						intRet = -1;
					}
					else if (sctA.intStartAddr > sctB.intStartAddr)
					{
						intRet = 1;
					}
				}
				else if (sctA.intMbType < sctB.intMbType)
				{
					intRet = -1;
				}
				else if (sctA.intMbType > sctB.intMbType)
				{
					intRet = 1;
				}
			}
			else if (sctA.intDevId < sctB.intDevId)
			{
				intRet = -1;
			}
			else if (sctA.intDevId > sctB.intDevId)
			{
				intRet = 1;
			}

			return intRet;
		}
	}
}
