/*
 * Sends an on-line modification of one resource to the target in stages over MyNetStream. It reads
 * the link report to decide whether there is a change, which table file to send and which CRCs
 * apply. It then sends CLEAN, sends CRC ADD when the CRC changed, and checks the RDCC in the conf
 * file against the target's. Next it queues each POU that the target lacks or whose module CRC
 * differs, plus an optional update file. Each queued file is sent as a NEW followed by chunked
 * PACKETs, after which the code asks for agreement and sends ACCEPT. Each stage runs only if the
 * one before it set its flag, and a CommandStatus of 0 clears the flag at several checkpoints.
 */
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
		/// Returns true only when ACCEPT succeeds; every earlier failure yields false. If CLEAN had
		/// been sent and a later stage fails or is skipped, a closing CLEAN is sent first.
		/// </summary>
		private bool DownloadModification(IsaRequest theRequest, bool saveAfterDownload)
		{
			// These two lists run in parallel: the path of each file to send and the type byte
			// passed with NEW for it (3 conf, 2 constants, 1 POU, 4 update). Both are always added
			// to and removed from together.
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			// Both CRCs stay 0 when the link report lacks them, so they compare equal and CRC ADD
			// is skipped.
			uint oldCrc = 0u;
			uint newCrc = 0u;
			// totalBytes is the total number of bytes used for progress, and bytesSentBefore is the number of bytes
			// already sent from earlier files. With per-file progress, totalBytes is reset for each file
			// and bytesSentBefore stays 0.
			long totalBytes = 0L;
			long bytesSentBefore = 0L;
			// These checks return false before any message reaches the target.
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
			// The request value holds the output directory, and any NUL characters are stripped
			// before it is used in paths.
			string outputDir = (string)((ValueData)theRequest.Value).Data;
			if (outputDir.Contains("\0"))
			{
				outputDir = outputDir.Replace("\0", "");
			}
			// Every file path is built as outputDir\ResName plus a suffix; for example, ResName
			// "R1" gives outputDir\R1_Conf.xtc.
			string confFile = outputDir;
			confFile += "\\";
			confFile += ResName;
			confFile += "_Conf.xtc";
			string constantsFile = outputDir;
			constantsFile += "\\";
			constantsFile += ResName;
			constantsFile += "_Constants.xtc";
			string linkReportFile = outputDir;
			linkReportFile += "\\";
			linkReportFile += ResName;
			linkReportFile += "_MdfLinkReport.mtc";
			string mdfUpdateFile = outputDir;
			mdfUpdateFile += "\\";
			mdfUpdateFile += ResName;
			mdfUpdateFile += "_MdfUpdate.xtc";
			// The link report is read as an INI file through GetPrivateProfileString, and each key
			// comes from the RESULT section.
			FileInfo fileInfo = new FileInfo(linkReportFile);
			bool modified = false;
			if (fileInfo.Exists)
			{
				StringBuilder stringBuilder = new StringBuilder(255);
				if (IsaComResThread.GetPrivateProfileString("RESULT", "ON_LINE", "", stringBuilder, 255, linkReportFile) > 0)
				{
					// ON_LINE must be exactly "Y" (case-sensitive). If the key is missing,
					// modified stays false and nothing is logged.
					if (string.Equals(stringBuilder.ToString(), "Y"))
					{
						modified = true;
					}
					else
					{
						Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ABORTED, no modification occured");
					}
				}
				if (modified)
				{
					// TBL_CONF "Y" queues the conf file, and any other value queues the constants
					// file. If the key is absent, neither is queued. File sizes are added to
					// totalBytes only for overall progress.
					if (IsaComResThread.GetPrivateProfileString("RESULT", "TBL_CONF", "", stringBuilder, 255, linkReportFile) > 0)
					{
						if (string.Equals(stringBuilder.ToString(), "Y"))
						{
							arrayList.Add(confFile);
							arrayList2.Add((byte)3);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo2 = new FileInfo(confFile);
								totalBytes += fileInfo2.Length;
							}
						}
						else
						{
							arrayList.Add(constantsFile);
							arrayList2.Add((byte)2);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo3 = new FileInfo(constantsFile);
								totalBytes += fileInfo3.Length;
							}
						}
					}
					if (IsaComResThread.GetPrivateProfileString("RESULT", "CRC_OLD", "", stringBuilder, 255, linkReportFile) > 0)
					{
						// The value is parsed as hex, so "1A2B" gives 6699. Text that is not hex
						// makes Convert throw instead of returning false.
						oldCrc = Convert.ToUInt32(stringBuilder.ToString(), 16);
					}
					if (IsaComResThread.GetPrivateProfileString("RESULT", "CRC_NEW", "", stringBuilder, 255, linkReportFile) > 0)
					{
						newCrc = Convert.ToUInt32(stringBuilder.ToString(), 16);
					}
				}
			}
			else
			{
				Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ERROR, file not found : " + linkReportFile);
			}
			// CommandStatus is checked again between stages; a value of 0 clears the current flag
			// so that no later stage runs.
			if (opcRequestVarList.CommandStatus == 0)
			{
				modified = false;
			}
			bool cleanSent = false;
			if (modified)
			{
				// CLEAN is sent before anything else so the target discards any partial
				// modification. Once it succeeds, cleanSent makes sure a closing CLEAN is sent if a
				// later stage fails.
				EtcpOnLineChangeClean etcpOnLineChangeClean = new EtcpOnLineChangeClean();
				if (!etcpOnLineChangeClean.SendOnLineChangeClean(MyNetStream, netRd, notificationID))
				{
					Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeClean ERROR: " + etcpOnLineChangeClean.RetCheck);
				}
				else
				{
					cleanSent = true;
					Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CLEAN sent successfully");
				}
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				cleanSent = false;
			}
			bool crcAdded = false;
			// crcAdded starts true once CLEAN has succeeded. Equal CRCs skip the message and still
			// let the download go on, and only a failed CRC ADD stops it.
			if (cleanSent)
			{
				crcAdded = true;
				if (newCrc != oldCrc)
				{
					EtcpOnLineChangeCrcAdd etcpOnLineChangeCrcAdd = new EtcpOnLineChangeCrcAdd();
					if (!etcpOnLineChangeCrcAdd.SendOnLineChangeCrcAdd(MyNetStream, netRd, newCrc, notificationID))
					{
						crcAdded = false;
						Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeCrcAdd ERROR: " + etcpOnLineChangeCrcAdd.RetCheck);
					}
					else
					{
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CRC ADD sent successfully");
					}
				}
			}
			bool rdccRead = false;
			uint fileRdcc = 0u;
			if (crcAdded)
			{
				// The RDCC is always read from the conf file, even when TBL_CONF queued the
				// constants file. A value of 0 is treated as not read.
				fileRdcc = GetRdccFromBinaryFile(confFile, targetIsBigEndian);
				if (fileRdcc != 0)
				{
					rdccRead = true;
				}
			}
			bool rdccAccepted = false;
			// The file RDCC must be at least 5 and the target's resRdcc at least as large. For
			// example, file 7 and target 6 logs a warning and stops; file values 1 to 4 stop
			// without a log.
			if (rdccRead && fileRdcc >= 5)
			{
				if (resRdcc >= fileRdcc)
				{
					rdccAccepted = true;
				}
				else
				{
					Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD MODIFICATION FAILED, target RDCC too old:" + resRdcc);
				}
			}
			bool filesReady = false;
			if (rdccAccepted)
			{
				// DwlOrder.txt lists POU names one per line. Lines equal to <UNUSED> (in any case)
				// are skipped, and names are lowercased so they match the lowercased POU names
				// below.
				string fileName = outputDir + "\\DwlOrder.txt";
				FileInfo fileInfo4 = new FileInfo(fileName);
				ArrayList arrayList3 = new ArrayList();
				if (fileInfo4.Exists)
				{
					StreamReader streamReader = File.OpenText(fileName);
					string line = "";
					while ((line = streamReader.ReadLine()) != null)
					{
						if (string.Compare(line, "<UNUSED>", StringComparison.OrdinalIgnoreCase) != 0)
						{
							line = line.ToLower();
							arrayList3.Add(line);
						}
					}
					streamReader.Close();
				}
				else
				{
					// With no order file the name list stays empty, so no POUs are queued and
					// filesReady ends false at the check below.
					Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD PROJECT ERROR, file not found:" + fileName);
				}
				// Only the resource's POUs whose names appear in the order file are kept, keyed by
				// POU number.
				Hashtable resourcePouListForTarget = mySymbolLoader.GetResourcePouListForTarget(resourceNumber);
				Hashtable hashtable = new Hashtable();
				foreach (uint current in resourcePouListForTarget.Keys.Cast<uint>().ToList<uint>())
				{
					string pouName = (string)resourcePouListForTarget[current];
					pouName = pouName.ToLower();
					if (arrayList3.Contains(pouName))
					{
						hashtable.Add(current, pouName);
					}
				}
				bool pouError = false;
				// The SortedDictionary puts the POUs in ascending number order, so they are queued
				// by number and not by their order in DwlOrder.txt.
				SortedDictionary<uint, string> sortedDictionary = new SortedDictionary<uint, string>();
				foreach (uint current2 in hashtable.Keys.Cast<uint>().ToList<uint>())
				{
					sortedDictionary.Add(current2, (string)hashtable[current2]);
				}
				foreach (uint current3 in sortedDictionary.Keys.ToList<uint>())
				{
					string pouName = (string)hashtable[current3];
					pouName = pouName.ToLower();
					uint targetCrc = 0u;
					uint fileCrc = 0u;
					string pouFile = outputDir;
					pouFile += "\\";
					pouFile += ResName;
					pouFile += "_pou_";
					pouFile += pouName;
					pouFile += ".xtc";
					EtcpResourceGetPouInfo etcpResourceGetPouInfo = new EtcpResourceGetPouInfo();
					// A failed POU-info request is treated as the POU not existing on the target.
					// It is then queued as new if its file exists; otherwise the download is
					// marked as a POU error.
					if (!etcpResourceGetPouInfo.SendResourceGetPouInfo(MyNetStream, netRd, resourceNumber, current3, notificationID))
					{
						if (File.Exists(pouFile))
						{
							arrayList.Add(pouFile);
							arrayList2.Add((byte)1);
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", New POU to download : " + pouName);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo5 = new FileInfo(pouFile);
								totalBytes += fileInfo5.Length;
							}
						}
						else
						{
							pouError = true;
							Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", POU file not found: " + pouFile);
						}
					}
					else
					{
						// A file CRC of 0 counts as an error. A POU whose file CRC equals the
						// target's module CRC is left out of the download.
						targetCrc = etcpResourceGetPouInfo.ModuleCrc;
						fileCrc = GetModuleCrcFromBinaryFile(pouFile, targetIsBigEndian);
						if (fileCrc == 0)
						{
							pouError = true;
						}
						else if (fileCrc != targetCrc)
						{
							arrayList.Add(pouFile);
							arrayList2.Add((byte)1);
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Modified POU to download : " + pouName);
							if (!myCmgThread.UserParams.DownloadProgressByFile)
							{
								FileInfo fileInfo6 = new FileInfo(pouFile);
								totalBytes += fileInfo6.Length;
							}
						}
					}
				}
				// The files are ready only if no POU error occurred and the order file existed.
				filesReady = !pouError && fileInfo4.Exists;
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				filesReady = false;
			}
			if (filesReady)
			{
				// The update file is optional and, when present, is queued last with type 4.
				FileInfo fileInfo7 = new FileInfo(mdfUpdateFile);
				if (fileInfo7.Exists)
				{
					arrayList.Add(mdfUpdateFile);
					arrayList2.Add((byte)4);
					if (!myCmgThread.UserParams.DownloadProgressByFile)
					{
						FileInfo fileInfo8 = new FileInfo(mdfUpdateFile);
						totalBytes += fileInfo8.Length;
					}
				}
			}
			bool filesSent = false;
			if (filesReady)
			{
				bool sendError = false;
				// These tables belong to myCmgThread and are keyed by resourceNumber. They carry
				// the current file name and percentage for progress reporting.
				Hashtable currentDownloadedResourceFileNames = myCmgThread.CurrentDownloadedResourceFileNames;
				Hashtable currentDownloadedResourceFilePercents = myCmgThread.CurrentDownloadedResourceFilePercents;
				EtcpOnLineChangeNew etcpOnLineChangeNew = new EtcpOnLineChangeNew();
				EtcpOnLineChangePacket etcpOnLineChangePacket = new EtcpOnLineChangePacket();
				// Files go out in queue order: the conf or constants file, then the POUs, then the
				// update file.
				while (arrayList.Count > 0)
				{
					string filePath = (string)arrayList[0];
					FileInfo fileInfo9 = new FileInfo(filePath);
					arrayList.RemoveAt(0);
					byte b = (byte)arrayList2[0];
					arrayList2.RemoveAt(0);
					// NEW announces the type and length of the file. Its DeltaID then tags every
					// PACKET of that file.
					if (!etcpOnLineChangeNew.SendOnLineChangeNew(MyNetStream, netRd, b, (uint)fileInfo9.Length, notificationID))
					{
						sendError = true;
						Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeNew ERROR: " + etcpOnLineChangeNew.RetCheck);
					}
					else
					{
						// The whole file is read into memory and copied into an ArrayList so that
						// each chunk can be sliced out by offset.
						byte[] array = new byte[fileInfo9.Length];
						FileStream input = fileInfo9.OpenRead();
						BinaryReader binaryReader = new BinaryReader(input);
						binaryReader.Read(array, 0, (int)fileInfo9.Length);
						ArrayList arrayList4 = new ArrayList(array);
						uint sentOffset = 0u;
						uint bytesLeft = (uint)fileInfo9.Length;
						uint chunkSize = 0u;
						// The short name keeps its leading backslash, so C:\out\R1_Conf.xtc gives
						// \R1_Conf.xtc.
						string shortFileName = filePath.Remove(0, filePath.LastIndexOf("\\"));
						if (myCmgThread.UserParams.DownloadProgressByFile)
						{
							// In per-file mode the progress total is this file alone, and
							// bytesSentBefore stays 0.
							totalBytes = fileInfo9.Length;
						}
						if (currentDownloadedResourceFileNames.ContainsKey(resourceNumber))
						{
							if (myCmgThread.UserParams.DownloadProgressByFile)
							{
								currentDownloadedResourceFileNames[resourceNumber] = shortFileName;
							}
							currentDownloadedResourceFilePercents[resourceNumber] = 0f;
						}
						else
						{
							if (myCmgThread.UserParams.DownloadProgressByFile)
							{
								currentDownloadedResourceFileNames.Add(resourceNumber, shortFileName);
							}
							currentDownloadedResourceFilePercents.Add(resourceNumber, 0f);
						}
						// The chunk size is the client-to-server limit minus 12 bytes and the
						// network header and footer, capped by the MaxPacketSize from NEW. For
						// example, a limit of 1024 with an 8-byte header and 4-byte footer gives
						// 1000, and a MaxPacketSize of 512 then makes it 512.
						uint maxPayload = clientToServerMaxSize - 12u;
						maxPayload -= GetNetworkHeaderSize();
						maxPayload -= GetNetworkFooterSize();
						uint maxChunk = Math.Min(maxPayload, etcpOnLineChangeNew.MaxPacketSize);
						while (bytesLeft > 0 && !sendError)
						{
							// For example, 1200 bytes with a 512-byte maximum are sent as 512
							// bytes at offset 0, 512 at 512 and 176 at 1024.
							chunkSize = Math.Min(bytesLeft, maxChunk);
							byte[] chunk = new byte[chunkSize];
							// The offset sentOffset is sent with each chunk so the target can place it;
							// it advances only after a send succeeds.
							arrayList4.CopyTo((int)sentOffset, chunk, 0, (int)chunkSize);
							if (!etcpOnLineChangePacket.SendOnLineChangePacket(MyNetStream, netRd, etcpOnLineChangeNew.DeltaID, sentOffset, chunk, notificationID))
							{
								// Setting bytesLeft to 0 and the error flag ends this loop. The outer
								// loop keeps running but sends no more packets, because NEW
								// failures set the same flag.
								bytesLeft = 0u;
								sendError = true;
								Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangePacket ERROR: " + etcpOnLineChangePacket.RetCheck);
							}
							else
							{
								bytesLeft -= chunkSize;
								sentOffset += chunkSize;
								// Progress is reported as bytesSentBefore + sentOffset out of
								// totalBytes, which covers the current file or all files depending
								// on the mode.
								this.UpdateProgressInfo(currentDownloadedResourceFileNames, currentDownloadedResourceFilePercents, shortFileName, bytesSentBefore + sentOffset, totalBytes);
							}
						}
						if (!sendError)
						{
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Downloaded successfully file : " + Path.GetFileName(filePath));
						}
						// The reader is closed after the loop, whether or not the chunks were all
						// sent.
						binaryReader.Close();
						if (!myCmgThread.UserParams.DownloadProgressByFile)
						{
							// In overall mode this file's length is added so that the next file's
							// progress continues from here.
							bytesSentBefore += fileInfo9.Length;
						}
					}
				}
				filesSent = !sendError;
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				filesSent = false;
			}
			bool changeApplied = false;
			if (filesSent)
			{
				// Agreement is requested only after every file was sent; otherwise
				// onlineChangeStatus takes lastIxlRcError.
				onlineChangeStatus = this.GetOnlineChangeAgreement(MyNetStream, netRd, notificationID);
				changeApplied = (onlineChangeStatus == IsaReturnedCheck.ISA_RC_SUCCESSFUL);
			}
			else
			{
				onlineChangeStatus = lastIxlRcError;
			}
			if (opcRequestVarList.CommandStatus == 0)
			{
				changeApplied = false;
			}
			bool result = false;
			if (changeApplied)
			{
				EtcpOnLineChangeAccept etcpOnLineChangeAccept = new EtcpOnLineChangeAccept();
				if (!saveAfterDownload)
				{
					// When no save is wanted, SaveOptions is set to 0; otherwise the value already
					// set on the accept object is sent.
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
			else if (cleanSent)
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
