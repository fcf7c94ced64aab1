using ZalveLia.Opc.Api;
using log4net;
using SELDALOR.PipeServer;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace ZalveLia.OPC.DA
{
	internal abstract partial class IsaComResThread : IsaComThread
	{
		/// <summary>
		/// Pushes an online modification as a chain of gated stages: link report, CLEAN, CRC ADD,
		/// RDCC check, POU comparison, chunked transfer, agreement, ACCEPT. Each stage runs only if
		/// the one before it succeeded. Returns true only when the target accepts the change.
		/// </summary>
		private bool DownloadModification(IsaRequest theRequest, bool saveAfterDownload)
		{
			// The two lists run in parallel: each file path at index i is paired with its module
			// type byte at the same index, and they are consumed in that order.
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			uint num = 0u;
			uint num2 = 0u;
			// num3 is the total number of bytes used for progress, and num4 is the number of bytes
			// already sent from earlier files. With per-file progress, num3 is reset for each file
			// and num4 stays 0.
			long num3 = 0L;
			long num4 = 0L;
			if (!Form1.opcRedistributableInstalled)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Cannot Download Modification, OPC Foundation redistributable not installed");
				return false;
			}
			if (myResInfo.TargetCodeType != 1)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Cannot Download Modification, Target is not in TIC code mode");
				return false;
			}
			Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Downloading Modification");
			// The request value carries the directory of the compiled output; embedded NULs are
			// stripped before the path is built.
			string text = (string)((ValueData)theRequest.Value).Data;
			if (text.Contains("\0"))
			{
				text = text.Replace("\0", "");
			}
			string text2 = text;
			text2 += "\\";
			text2 += ResName;
			text2 += "_Conf.xtc";
			string text3 = text;
			text3 += "\\";
			text3 += ResName;
			text3 += "_Constants.xtc";
			string text4 = text;
			text4 += "\\";
			text4 += ResName;
			text4 += "_MdfLinkReport.mtc";
			string text5 = text;
			text5 += "\\";
			text5 += ResName;
			text5 += "_MdfUpdate.xtc";
			FileInfo fileInfo = new FileInfo(text4);
			bool flag = false;
			if (fileInfo.Exists)
			{
				StringBuilder stringBuilder = new StringBuilder(255);
				// The link report is read as an INI file. ON_LINE must be exactly "Y", otherwise
				// nothing was changed and every later stage is skipped.
				if (IsaComResThread.GetPrivateProfileString("RESULT", "ON_LINE", "", stringBuilder, 255, text4) > 0)
				{
					if (string.Equals(stringBuilder.ToString(), "Y"))
					{
						flag = true;
					}
					else
					{
						Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ABORTED, no modification occured");
					}
				}
				if (flag)
				{
					// The full configuration table (type 3) is sent only when the report flags
					// TBL_CONF. Otherwise only the constants file (type 2) is sent. If the key is
					// absent, neither is queued.
					if (IsaComResThread.GetPrivateProfileString("RESULT", "TBL_CONF", "", stringBuilder, 255, text4) > 0)
					{
						if (string.Equals(stringBuilder.ToString(), "Y"))
						{
							arrayList.Add(text2);
							arrayList2.Add((byte)3);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo2 = new FileInfo(text2);
								num3 += fileInfo2.Length;
							}
						}
						else
						{
							arrayList.Add(text3);
							arrayList2.Add((byte)2);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo3 = new FileInfo(text3);
								num3 += fileInfo3.Length;
							}
						}
					}
					// Missing CRC keys leave both values at 0, so the two values compare equal and
					// CRC ADD is skipped.
					if (IsaComResThread.GetPrivateProfileString("RESULT", "CRC_OLD", "", stringBuilder, 255, text4) > 0)
					{
						num = Convert.ToUInt32(stringBuilder.ToString(), 16);
					}
					if (IsaComResThread.GetPrivateProfileString("RESULT", "CRC_NEW", "", stringBuilder, 255, text4) > 0)
					{
						num2 = Convert.ToUInt32(stringBuilder.ToString(), 16);
					}
				}
			}
			else
			{
				Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ERROR, file not found : " + text4);
			}
			// A CommandStatus of 0 is checked between stages and stops the sequence before the
			// next one starts.
			if (opcRequestVarList.CommandStatus == 0)
			{
				flag = false;
			}
			bool flag2 = false;
			if (flag)
			{
				// CLEAN is sent before anything else so the target discards any partial
				// modification. Once it succeeds, flag2 makes sure a closing CLEAN is sent if a
				// later stage fails.
				EtcpOnLineChangeClean etcpOnLineChangeClean = new EtcpOnLineChangeClean();
				if (!etcpOnLineChangeClean.SendOnLineChangeClean(MyNetStream, netRd, notificationID))
				{
					Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeClean ERROR: " + etcpOnLineChangeClean.RetCheck);
				}
				else
				{
					flag2 = true;
					Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CLEAN sent successfully");
				}
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				flag2 = false;
			}
			bool flag3 = false;
			if (flag2)
			{
				flag3 = true;
				// CRC ADD is only needed when the new configuration checksum differs from the old
				// one.
				if (num2 != num)
				{
					EtcpOnLineChangeCrcAdd etcpOnLineChangeCrcAdd = new EtcpOnLineChangeCrcAdd();
					if (!etcpOnLineChangeCrcAdd.SendOnLineChangeCrcAdd(MyNetStream, netRd, num2, notificationID))
					{
						flag3 = false;
						Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeCrcAdd ERROR: " + etcpOnLineChangeCrcAdd.RetCheck);
					}
					else
					{
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CRC ADD sent successfully");
					}
				}
			}
			bool flag4 = false;
			uint num5 = 0u;
			if (flag3)
			{
				// An RDCC of 0 means the configuration file could not be read, and the sequence
				// stops. The target's RDCC must be at least the project's, and values below 5 also
				// stop the sequence, with no log entry.
				num5 = GetRdccFromBinaryFile(text2, targetIsBigEndian);
				if (num5 != 0)
				{
					flag4 = true;
				}
			}
			bool flag5 = false;
			if (flag4 && num5 >= 5)
			{
				if (resRdcc >= num5)
				{
					flag5 = true;
				}
				else
				{
					Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD MODIFICATION FAILED, target RDCC too old:" + resRdcc);
				}
			}
			bool flag6 = false;
			if (flag5)
			{
				string fileName = text + "\\DwlOrder.txt";
				FileInfo fileInfo4 = new FileInfo(fileName);
				ArrayList arrayList3 = new ArrayList();
				if (fileInfo4.Exists)
				{
					// DwlOrder.txt lists the modules that belong to the download, one per line.
					// Names are compared in lowercase, and "<UNUSED>" placeholders are skipped.
					StreamReader streamReader = File.OpenText(fileName);
					string text6 = "";
					while ((text6 = streamReader.ReadLine()) != null)
					{
						if (string.Compare(text6, "<UNUSED>", StringComparison.OrdinalIgnoreCase) != 0)
						{
							text6 = text6.ToLower();
							arrayList3.Add(text6);
						}
					}
					streamReader.Close();
				}
				else
				{
					Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD PROJECT ERROR, file not found:" + fileName);
				}
				// Only POUs known to the symbol loader that also appear in DwlOrder.txt are
				// considered. Sorting by module number sets the send order.
				Hashtable resourcePouListForTarget = mySymbolLoader.GetResourcePouListForTarget(resourceNumber);
				Hashtable hashtable = new Hashtable();
				foreach (uint current in resourcePouListForTarget.Keys.Cast<uint>().ToList<uint>())
				{
					string text7 = (string)resourcePouListForTarget[current];
					text7 = text7.ToLower();
					if (arrayList3.Contains(text7))
					{
						hashtable.Add(current, text7);
					}
				}
				bool flag7 = false;
				SortedDictionary<uint, string> sortedDictionary = new SortedDictionary<uint, string>();
				foreach (uint current2 in hashtable.Keys.Cast<uint>().ToList<uint>())
				{
					sortedDictionary.Add(current2, (string)hashtable[current2]);
				}
				foreach (uint current3 in sortedDictionary.Keys.ToList<uint>())
				{
					string text8 = (string)hashtable[current3];
					text8 = text8.ToLower();
					uint num6 = 0u;
					uint num7 = 0u;
					string text9 = text;
					text9 += "\\";
					text9 += ResName;
					text9 += "_pou_";
					text9 += text8;
					text9 += ".xtc";
					EtcpResourceGetPouInfo etcpResourceGetPouInfo = new EtcpResourceGetPouInfo();
					// If the target reports no info for the POU, it is treated as new and its file
					// must exist. If the target does report info, the file is sent only when its
					// module CRC differs from the target's.
					if (!etcpResourceGetPouInfo.SendResourceGetPouInfo(MyNetStream, netRd, resourceNumber, current3, notificationID))
					{
						if (File.Exists(text9))
						{
							arrayList.Add(text9);
							arrayList2.Add((byte)1);
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", New POU to download : " + text8);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo5 = new FileInfo(text9);
								num3 += fileInfo5.Length;
							}
						}
						else
						{
							flag7 = true;
							Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", POU file not found: " + text9);
						}
					}
					else
					{
						num6 = etcpResourceGetPouInfo.ModuleCrc;
						num7 = GetModuleCrcFromBinaryFile(text9, targetIsBigEndian);
						// A CRC of 0 means the file could not be read. Any unreadable or missing
						// POU aborts the whole transfer.
						if (num7 == 0)
						{
							flag7 = true;
						}
						else if (num7 != num6)
						{
							arrayList.Add(text9);
							arrayList2.Add((byte)1);
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Modified POU to download : " + text8);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo6 = new FileInfo(text9);
								num3 += fileInfo6.Length;
							}
						}
					}
				}
				flag6 = !flag7 && fileInfo4.Exists;
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				flag6 = false;
			}
			if (flag6)
			{
				// The update file (type 4) is queued last, after all POUs, so the target receives
				// it after every module it refers to.
				FileInfo fileInfo7 = new FileInfo(text5);
				if (fileInfo7.Exists)
				{
					arrayList.Add(text5);
					arrayList2.Add((byte)4);
					if (!myCmgThread.UserParams.DownloadProgressByFile)
					{
						FileInfo fileInfo8 = new FileInfo(text5);
						num3 += fileInfo8.Length;
					}
				}
			}
			bool flag8 = false;
			if (flag6)
			{
				bool flag9 = false;
				Hashtable currentDownloadedResourceFileNames = myCmgThread.CurrentDownloadedResourceFileNames;
				Hashtable currentDownloadedResourceFilePercents = myCmgThread.CurrentDownloadedResourceFilePercents;
				EtcpOnLineChangeNew etcpOnLineChangeNew = new EtcpOnLineChangeNew();
				EtcpOnLineChangePacket etcpOnLineChangePacket = new EtcpOnLineChangePacket();
				while (arrayList.Count > 0)
				{
					string text10 = (string)arrayList[0];
					FileInfo fileInfo9 = new FileInfo(text10);
					arrayList.RemoveAt(0);
					byte b = (byte)arrayList2[0];
					arrayList2.RemoveAt(0);
					// Each file first announces its type and length with NEW. The returned DeltaID
					// and MaxPacketSize apply to this file's packets.
					if (!etcpOnLineChangeNew.SendOnLineChangeNew(MyNetStream, netRd, b, (uint)fileInfo9.Length, notificationID))
					{
						flag9 = true;
						Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeNew ERROR: " + etcpOnLineChangeNew.RetCheck);
					}
					else
					{
						byte[] array = new byte[fileInfo9.Length];
						FileStream input = fileInfo9.OpenRead();
						BinaryReader binaryReader = new BinaryReader(input);
						binaryReader.Read(array, 0, (int)fileInfo9.Length);
						ArrayList arrayList4 = new ArrayList(array);
						uint num8 = 0u;
						uint num9 = (uint)fileInfo9.Length;
						uint num10 = 0u;
						string text11 = text10.Remove(0, text10.LastIndexOf("\\"));
						if (myCmgThread.UserParams.DownloadProgressByFile)
						{
							num3 = fileInfo9.Length;
						}
						if (currentDownloadedResourceFileNames.ContainsKey(resourceNumber))
						{
							if (myCmgThread.UserParams.DownloadProgressByFile)
							{
								currentDownloadedResourceFileNames[resourceNumber] = text11;
							}
							// The progress percentage is reset to 0 for each file. The file name
							// is published only when progress is reported per file.
							currentDownloadedResourceFilePercents[resourceNumber] = 0f;
						}
						else
						{
							if (myCmgThread.UserParams.DownloadProgressByFile)
							{
								currentDownloadedResourceFileNames.Add(resourceNumber, text11);
							}
							currentDownloadedResourceFilePercents.Add(resourceNumber, 0f);
						}
						// The payload per packet is the client-to-server maximum minus 12 bytes,
						// minus the network header and footer, and capped by the target's limit.
						// For example, with a maximum of 1024, a header of 8 and a footer of 4,
						// the payload is 1000 bytes.
						uint num11 = clientToServerMaxSize - 12u;
						num11 -= GetNetworkHeaderSize();
						num11 -= GetNetworkFooterSize();
						uint num12 = Math.Min(num11, etcpOnLineChangeNew.MaxPacketSize);
						while (num9 > 0 && !flag9)
						{
							num10 = Math.Min(num9, num12);
							byte[] array2 = new byte[num10];
							// The offset num8 is sent with each chunk so the target can place it;
							// it advances only after a send succeeds.
							arrayList4.CopyTo((int)num8, array2, 0, (int)num10);
							if (!etcpOnLineChangePacket.SendOnLineChangePacket(MyNetStream, netRd, etcpOnLineChangeNew.DeltaID, num8, array2, notificationID))
							{
								// Setting num9 to 0 and the error flag ends this loop. The outer
								// loop keeps running but sends no more packets, because NEW
								// failures set the same flag.
								num9 = 0u;
								flag9 = true;
								Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangePacket ERROR: " + etcpOnLineChangePacket.RetCheck);
							}
							else
							{
								num9 -= num10;
								num8 += num10;
								this.UpdateProgressInfo(currentDownloadedResourceFileNames, currentDownloadedResourceFilePercents, text11, num4 + num8, num3);
							}
						}
						if (!flag9)
						{
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Downloaded successfully file : " + Path.GetFileName(text10));
						}
						binaryReader.Close();
						if (!myCmgThread.UserParams.DownloadProgressByFile)
						{
							num4 += fileInfo9.Length;
						}
					}
				}
				flag8 = !flag9;
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				flag8 = false;
			}
			bool flag10 = false;
			if (flag8)
			{
				// The agreement step asks the target whether it can apply the change. Only
				// ISA_COM_RC_NONE allows ACCEPT.
				onlineChangeStatus = this.GetOnlineChangeAgreement(MyNetStream, netRd, notificationID);
				flag10 = (onlineChangeStatus == IsaReturnedCheck.ISA_RC_SUCCESSFUL);
			}
			else
			{
				// When an earlier stage failed, the status reported is the last error recorded.
				onlineChangeStatus = lastIxlRcError;
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				flag10 = false;
			}
			bool result = false;
			if (flag10)
			{
				EtcpOnLineChangeAccept etcpOnLineChangeAccept = new EtcpOnLineChangeAccept();
				if (!saveAfterDownload)
				{
					// SaveOptions is cleared so the target applies the change without saving it.
					etcpOnLineChangeAccept.SaveOptions = 0u;
				}
				if (!etcpOnLineChangeAccept.SendOnLineChangeAccept(MyNetStream, netRd, notificationID))
				{
					if (etcpOnLineChangeAccept.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME)
					{
						Form1.OPCLog.Error("IsaComResThread: DownloadModification : Project target name: " + myCmgThread.TargetName + " not the same as the target one");
					}
					else
					{
						Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeAccept ERROR: " + etcpOnLineChangeAccept.RetCheck);
					}
				}
				else
				{
					result = true;
					Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Download modifications accepted successfully");
				}
			}
			else if (flag2)
			{
				EtcpOnLineChangeClean etcpOnLineChangeClean2 = new EtcpOnLineChangeClean();
				if (!etcpOnLineChangeClean2.SendOnLineChangeClean(MyNetStream, netRd, notificationID))
				{
					Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeClean ERROR: " + etcpOnLineChangeClean2.RetCheck);
				}
				else
				{
					Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CLEAN sent successfully after prior error");
				}
			}
			return result;
		}
	}
}
