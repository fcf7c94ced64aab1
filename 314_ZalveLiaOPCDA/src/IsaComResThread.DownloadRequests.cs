/*
 * Runs the resource thread's download, hot-restart and debug requests against one target resource
 * and writes each outcome back into the caller's IsaRequest. Every handler sends request objects
 * over base.MyNetStream with netRd and notificationID, then stores a ValueQT with GOOD or BAD
 * quality in theRequest.Value and returns an OPC result code. Most handlers end by setting
 * opcRequestVarList.CommandStatus to IDLE. Breakpoint and POU info lookups take two steps: a
 * SetTo... handler queries the target and stores the answer in breakpointList or
 * pouInfoReturnedValue, and the matching Get... handler only reads that field, so a get shows
 * whatever the last set left there. The lock list comes from LockListCache, which is refreshed
 * when its age passes the element's update rate.
 */
using System;
using System.Collections;
using ZalveLia.Opc.Api;
using EvvoLor;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;
namespace ZalveLia.OPC.DA
{
	internal abstract partial class IsaComResThread : IsaComThread
	{
		/// <summary>
		/// Queries the target for one POU's module data and returns it as text built from
		/// PouInfo.Isa5PouInfoFormat. The out string is always assigned, so callers can log or
		/// store it even on failure.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode DoGetPouInfo(uint pouNumber, out string pouInfo)
		{
			// Assigned before the request so the out parameter has a value on every return path.
			pouInfo = "Unknown";

			EtcpResourceGetPouInfo pouInfoRequest = new EtcpResourceGetPouInfo();
			if (!pouInfoRequest.SendResourceGetPouInfo(base.MyNetStream, this.netRd, this.resourceNumber, pouNumber, this.notificationID))
			{
				// RetCheck carries the target's return check and is logged to explain the failure.
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Get POU INFO ERROR: " + pouInfoRequest.RetCheck);
				pouInfo = "Message Error";
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			else
			{
				// The format gets four arguments in this order: pouNumber, ModuleCrc, ModuleSize
				// and IsModified. A format string that uses other indexes must be changed together
				// with this array.
				pouInfo = string.Format(PouInfo.Isa5PouInfoFormat, new object[]
				{
					pouNumber,
					pouInfoRequest.ModuleCrc,
					pouInfoRequest.ModuleSize,
					pouInfoRequest.IsModified
				});
				Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Get Pou Info successfully");
				return Softing.OPCToolbox.EnumResultCode.S_OK;
			}
		}


		/// <summary>
		/// Saves the target's hot-restart data to the file path carried in the request value, in
		/// two steps: a backup request, then a save request with that path. The save is only sent
		/// when the backup succeeded.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteHotRestartFreeze(IsaRequest theRequest)
		{
			// Returns before the try block, so the request value and command status stay as they
			// were.
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			try
			{
				bool errorDetected = false;
				// The request value must hold the file path as a string; any other type makes this
				// cast throw, and the catch below reports it.
				string filepath = (string)theRequest.Value.Data;
				EtcpHotRestartBackup etcpHotRestartBackup = new EtcpHotRestartBackup();
				if (!etcpHotRestartBackup.SendHotRestartBackup(base.MyNetStream, this.netRd, this.notificationID))
				{
					errorDetected = true;
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", SendHotRestartBackup ERROR: " + etcpHotRestartBackup.RetCheck);
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				}
				if (!errorDetected)
				{
					EtcpHotRestartSave etcpHotRestartSave = new EtcpHotRestartSave();
					if (!etcpHotRestartSave.SendHotRestartSave(base.MyNetStream, this.netRd, filepath, this.notificationID))
					{
						errorDetected = true;
						Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", SendHotRestartSave ERROR: " + etcpHotRestartSave.RetCheck);
						enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
					}
				}
				if (!errorDetected)
				{
					// On success the caller sees the text "empty" with GOOD quality, as in the
					// other download handlers here, rather than the path it wrote.
					string success = "empty";
					theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Freeze HOT target data to " + filepath + " successfully");
				}
				else
				{
					// On failure the original data (the path) is kept and only the quality becomes
					// BAD.
					theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not Freeze HOT target data");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				}
			}
			catch (Exception e)
			{
				string problem = "Exception Occured";
				theRequest.Value = new ValueQT(problem, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not freeze HOT data", e);
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				// The suffix appended to ToString tells the dumps of the different handlers apart;
				// this handler uses "3".
				OpcCrashDump.CreateMiniDump(this.ToString() + "3");
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Loads hot-restart data from the file path in the request and applies it in five steps:
		/// load the file, put the resource into frozen mode, run a hot-restart check, restore, and
		/// return the resource to real-time mode. Each step runs only when all earlier steps
		/// succeeded.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteHotRestartRestore(IsaRequest theRequest)
		{
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			try
			{
				bool errorDetected = false;
				// As in the freeze handler, the request value must be a string path; other types
				// throw and are reported by the catch.
				string filepath = (string)theRequest.Value.Data;
				EtcpHotRestartLoad etcpHotRestartLoad = new EtcpHotRestartLoad();
				if (!etcpHotRestartLoad.SendHotRestartLoad(base.MyNetStream, this.netRd, filepath, this.notificationID))
				{
					errorDetected = true;
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", EtcpHotRestartLoad ERROR: " + etcpHotRestartLoad.RetCheck);
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				}
				if (!errorDetected)
				{
					// The check and restore requests are only sent while the resource is in frozen
					// mode.
					if (this.PutResourceToFrozenMode())
					{
						EtcpHotRestartCheck etcpHotRestartCheck = new EtcpHotRestartCheck();
						// The check request is sent with the value 2, and the restore request
						// below with true; the target interprets both.
						if (!etcpHotRestartCheck.SendHotRestartCheck(base.MyNetStream, this.netRd, 2, this.notificationID))
						{
							errorDetected = true;
							Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", EtcpHotRestartCheck ERROR: " + etcpHotRestartCheck.RetCheck);
							enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
						}
						if (!errorDetected)
						{
							EtcpHotRestartRestore etcpHotRestartRestore = new EtcpHotRestartRestore();
							if (!etcpHotRestartRestore.SendHotRestartRestore(base.MyNetStream, this.netRd, true, this.notificationID))
							{
								errorDetected = true;
								Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", EtcpHotRestartRestore ERROR: " + etcpHotRestartRestore.RetCheck);
								enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
							}
						}
						// Real-time mode is only requested when check and restore both succeeded;
						// after a failure in either step, nothing in this method changes the
						// resource mode.
						if (!errorDetected && !this.PutResourceToRealTimeMode())
						{
							errorDetected = true;
							Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", PutResourceToRealTimeMode ERROR");
							enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
						}
					}
					else
					{
						errorDetected = true;
						Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", PutResourceToFrozenMode ERROR");
						enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
					}
				}
				if (!errorDetected)
				{
					string success = "empty";
					theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Restored HOT target data from " + filepath + " successfully");
				}
				else
				{
					// Keeps the path as data and marks it BAD, so the client can tell which file
					// failed.
					theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not Restore HOT target data");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				}
			}
			catch (Exception e)
			{
				string problem = "Exception Occured";
				theRequest.Value = new ValueQT(problem, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not freeze HOT data", e);
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				// Dump suffix "4" marks this handler.
				OpcCrashDump.CreateMiniDump(this.ToString() + "4");
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}


		/// <summary>
		/// Downloads a whole project after base.CheckDownloadCapability accepts the request for
		/// this resource's name, RDCC value and capability flags. A rejected check or a failed
		/// download both return E_BADDATA; E_FAIL is only the initial value and is always replaced.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteDownloadProject(IsaRequest theRequest, bool saveAfterDownload)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
			if (base.CheckDownloadCapability(theRequest, this.ResName, this.resRdcc, this.resCapabilities))
			{
				// saveAfterDownload is passed on to DownloadProject unchanged.
				if (this.DownloadProject(theRequest, saveAfterDownload))
				{
					string success = "empty";
					theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
					Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Downloaded a project successfully");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
				}
				else
				{
					theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not make a DOWNLOAD project");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
				}
			}
			else
			{
				// The capability check is expected to log its own reason, so this branch only
				// marks the value BAD.
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Downloads a project modification instead of a full project; capability check, value
		/// handling and result codes match ExecuteDownloadProject.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteDownloadModification(IsaRequest theRequest, bool saveAfterDownload)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
			if (base.CheckDownloadCapability(theRequest, this.ResName, this.resRdcc, this.resCapabilities))
			{
				if (this.DownloadModification(theRequest, saveAfterDownload))
				{
					string success = "empty";
					theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Download a project modification successfully");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
				}
				else
				{
					theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not make a DOWNLOAD MODIFICATION");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
				}
			}
			else
			{
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}
		/// <summary>
		/// Downloads a modification and asks the target for a download agreement in one call. Its
		/// result is later read by ExecuteGetDownloadModificationAgreement, which answers from
		/// onlineChangeStatus.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteDownloadModificationForAgreement(IsaRequest theRequest)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
			if (base.CheckDownloadCapability(theRequest, this.ResName, this.resRdcc, this.resCapabilities))
			{
				if (this.DownloadModificationForAgreement(theRequest))
				{
					string success = "empty";
					theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Download a project modification and a request for download Agreement successfully");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
				}
				else
				{
					theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not download the project modification and get the download Agreement");
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
				}
			}
			else
			{
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Sends nothing to the target: it reports the stored onlineChangeStatus with GOOD quality
		/// and always returns S_OK.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteGetDownloadModificationAgreement(IsaRequest theRequest)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			theRequest.Value = new ValueQT(this.onlineChangeStatus, EnumQuality.GOOD, DateTime.UtcNow);
			Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Read the online change agreement status successfully");
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Answers a pending online change with a boolean from the request: true sends an accept
		/// and false sends a clean that drops the change. Either path reports true with GOOD
		/// quality on success.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteDownloadedModificationAccept(IsaRequest theRequest, bool saveAfterDownload)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			// The request value must be a bool; another type throws here, and this method has no
			// catch.
			bool acceptRequest = (bool)theRequest.Value.Data;
			if (acceptRequest)
			{
				EtcpOnLineChangeAccept etcpOlcAccept = new EtcpOnLineChangeAccept();
				// SaveOptions is only set to 0 when no save is wanted; otherwise the request keeps
				// the value EtcpOnLineChangeAccept sets itself.
				if (!saveAfterDownload)
				{
					etcpOlcAccept.SaveOptions = 0u;
				}
				if (!etcpOlcAccept.SendOnLineChangeAccept(base.MyNetStream, this.netRd, this.notificationID))
				{
					// A target-name mismatch is reported as E_BADDATA and any other return check
					// as E_FAIL, so a caller can tell a wrong project target apart from a
					// communication failure.
					if (etcpOlcAccept.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME)
					{
						Form1.OPCLog.Error("IsaComResThread: AcceptDownloadedModification : Project target name: " + this.myCmgThread.TargetName + " not the same as the target one");
						theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
						enumResultCode = Softing.OPCToolbox.EnumResultCode.E_BADDATA;
					}
					else
					{
						Form1.OPCLog.Error("IsaComResThread: AcceptDownloadedModification, IP:" + this.hostName + " R:" + this.resourceNumber + ", EtcpOnLineChangeAccept ERROR: " + etcpOlcAccept.RetCheck);
						theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
						enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
					}
				}
				else
				{
					Form1.OPCLog.Info("IsaComResThread: AcceptDownloadedModification, IP:" + this.hostName + " R:" + this.resourceNumber + ", Download modifications accepted successfully");
					theRequest.Value = new ValueQT(true, EnumQuality.GOOD, DateTime.UtcNow);
				}
			}
			else
			{
				EtcpOnLineChangeClean etcpOlcClean = new EtcpOnLineChangeClean();
				if (!etcpOlcClean.SendOnLineChangeClean(base.MyNetStream, this.netRd, this.notificationID))
				{
					Form1.OPCLog.Error("IsaComResThread: AcceptDownloadedModification, IP:" + this.hostName + " R:" + this.resourceNumber + ", AcceptDownloadedModification(false) - Clean ERROR: " + etcpOlcClean.RetCheck);
					// Only the clean path stores its return check in lastIxlRcError; an accept
					// failure is only logged.
					base.lastIxlRcError = etcpOlcClean.RetCheck;
					theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				}
				else
				{
					Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", AcceptDownloadedModification : CLEAN sent successfully after prior error");
					theRequest.Value = new ValueQT(true, EnumQuality.GOOD, DateTime.UtcNow);
				}
			}
			return enumResultCode;
		}

		/// <summary>
		/// Downloads the resource symbol table as an optional module of type ISA_DSA_RESSYM and
		/// reports "empty" with GOOD quality on success, or the original data with BAD and E_FAIL.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteDownloadSymbolTable(IsaRequest theRequest)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			if (this.DownloadOptionalModule(theRequest, IsaOptionalModuleType.ISA_DSA_RESSYM))
			{
				string success = "empty";
				theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Download Symbol Table successfully");
			}
			else
			{
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not make a DOWNLOAD symbol table");
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Same flow as the symbol table download, for the optional module of type ISA_DSA_RESEZS.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteDownloadEmbeddedZipSource(IsaRequest theRequest)
		{
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			if (this.DownloadOptionalModule(theRequest, IsaOptionalModuleType.ISA_DSA_RESEZS))
			{
				string success = "empty";
				theRequest.Value = new ValueQT(success, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Downloaded Embedded ZIP Source successfully");
			}
			else
			{
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Could not make a DOWNLOAD Embedded ZIP Source");
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Reads the target's breakpoint list in pages and collects it into breakpointList as text
		/// of the form "POU=n,LINE=m," per breakpoint, for ExecuteGetBreakpointList to return
		/// later.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteSetToGetBreakpointList(IsaRequest theRequest)
		{
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			// Bit 0 of resCapabilities must be set, or the target does not support breakpoint
			// lists.
			if ((this.resCapabilities & 1u) == 0u)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Request GetBreakpointList is not supported by the target");
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			bool errorFound = false;
			try
			{
				// The request text must contain "=" followed by a number, and the target RDCC must
				// be at least 5; otherwise the list is not read. In that case the result code
				// stays S_OK and only the debug log in finally reports the error.
				string rv = (string)theRequest.Value.Data;
				if (rv.Contains("=") && this.resRdcc >= 5u)
				{
					// Each reply must fit into the server-to-client maximum minus the network
					// header and footer. EtcpDebugGetBreakList derives from that size how many
					// breakpoints one reply can hold.
					uint usefulMaxSize = base.serverToClientMaxSize;
					usefulMaxSize -= (uint)this.GetNetworkHeaderSize();
					usefulMaxSize -= (uint)this.GetNetworkFooterSize();
					EtcpDebugGetBreakList etcpDebugGetBreakList = new EtcpDebugGetBreakList(usefulMaxSize);
					// countLeft starts at the page capacity only so the loop runs at least once;
					// after the first reply it holds the count still missing.
					ushort countLeft = etcpDebugGetBreakList.BreakpointMaxCountInList;
					ushort offset = 0;
					string numberString = rv.Substring(rv.IndexOf("=") + 1);
					// Trailing NUL characters are removed before conversion, so "N=3\0\0" becomes
					// "3". Text that is not a number in the ushort range throws, and the catch
					// returns E_FAIL.
					if (numberString.Contains("\0"))
					{
						numberString = numberString.Replace("\0", "");
					}
					ushort requestedNumber = Convert.ToUInt16(numberString);
					while (countLeft > 0)
					{
						// offset is the index of the first breakpoint wanted in this page, and
						// requestedNumber is passed as parsed from the request.
						if (!etcpDebugGetBreakList.SendDebugGetBreakList(base.MyNetStream, this.netRd, offset, requestedNumber, this.notificationID))
						{
							Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Get BREAKPOINT LIST ERROR: " + etcpDebugGetBreakList.RetCheck);
							// Setting countLeft to zero ends the paging loop after a failed reply;
							// the text collected so far stays in breakpointList.
							countLeft = 0;
							errorFound = true;
							enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
						}
						else
						{
							ushort countInList = etcpDebugGetBreakList.BreakpointCountInList;
							if (offset == 0 && countInList == 0)
							{
								// Only the first reply resets the list; later replies append to
								// it, so ExecuteGetBreakpointList gets the breakpoints of every
								// reply.
								this.breakpointList = "No Breakpoint";
							}
							else if (offset == 0)
							{
								this.breakpointList = "";
							}
							// NextBreakpoint is read once per breakpoint in the reply, so the loop
							// runs countInList times. Every entry, including the last, ends with a
							// comma.
							for (ushort x = countInList; x > 0; x -= 1)
							{
								Str_breakpoint tmpBP = etcpDebugGetBreakList.NextBreakpoint;
								this.breakpointList += "POU=";
								this.breakpointList += tmpBP.pouNumber.ToString();
								this.breakpointList += ",";
								this.breakpointList += "LINE=";
								this.breakpointList += tmpBP.stepID.ToString();
								this.breakpointList += ",";
							}
							// Example: 25 breakpoints in total, 10 per page: offsets 10, 20 and 25
							// leave 15, 5 and 0, so three requests are sent.
							offset += etcpDebugGetBreakList.BreakpointCountInList;
							// The remaining count is the target's total minus the running offset,
							// so the loop ends once every breakpoint has been received.
							countLeft = (ushort)(etcpDebugGetBreakList.BreakpointTotalCount - (int)offset);
						}
					}
				}
				else
				{
					errorFound = true;
				}
			}
			catch (Exception e)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Get BREAKPOINT LIST ERROR", e);
				errorFound = true;
				enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
				// Dump suffix "5" marks this handler.
				OpcCrashDump.CreateMiniDump(this.ToString() + "5");
			}
			finally
			{
				if (errorFound)
				{
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Get Resource Breakpoint List ERROR");
				}
				else
				{
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Get Resource Breakpoint List successfully");
				}
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Returns the breakpointList text from the last ExecuteSetToGetBreakpointList without
		/// contacting the target. It runs the same version and capability checks, so an unsupported
		/// target gets E_FAIL here too.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteGetBreakpointList(IsaRequest theRequest)
		{
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			if ((this.resCapabilities & 1u) == 0u)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Request GetBreakpointList is not supported by the target");
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			theRequest.Value = new ValueQT(this.breakpointList, EnumQuality.GOOD, DateTime.UtcNow);
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			Form1.OPCLog.Debug("IsaComResThread: GetResourceBreakpointList Answered, IP:" + this.hostName + ", R:" + this.resourceNumber);
			return Softing.OPCToolbox.EnumResultCode.S_OK;
		}
		/// <summary>
		/// Parses a POU number from the request text, queries the target through DoGetPouInfo and
		/// stores the formatted answer in pouInfoReturnedValue for ExecuteGetPouInfoByNumber.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteSetToGetPouInfoByNumber(IsaRequest theRequest)
		{
			// The previous answer is replaced before any check, so a failed or rejected set never
			// leaves an older POU's info to be read afterwards.
			this.pouInfoReturnedValue = new ReturnedValue<string>();
			Softing.OPCToolbox.EnumResultCode enumResultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
			bool errorFound = false;
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}

			// Only trailing NUL characters are trimmed; text after "=" must still parse as a uint,
			// or the parse throws and the catch returns E_FAIL.
			string rv = ((string)theRequest.Value.Data).TrimEnd(new char[] { '\0' });
			Form1.OPCLog.InfoFormat("IsaComResThread: IP: {2}, R:{0} , Set to Get POU info by number ({1})", this.resourceNumber, rv, this.hostName);
			try
			{
				if (rv.Contains("="))
				{
					string pouNumberString = rv.Substring(rv.IndexOf("=") + 1);
					uint pouNumber = uint.Parse(pouNumberString);
					string callResult;
					Softing.OPCToolbox.EnumResultCode doCode = this.DoGetPouInfo(pouNumber, out callResult);
					// When the target query fails, pouInfoReturnedValue keeps the instance made at
					// the start and errorFound stays false, so this method still returns S_OK; the
					// failure shows only through the stored value.
					if (doCode == Softing.OPCToolbox.EnumResultCode.S_OK)
					{
						this.pouInfoReturnedValue = new ReturnedValue<string>(callResult);
					}
				}
				else
				{
					errorFound = true;
				}
			}
			catch (Exception e)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + ", R:" + this.resourceNumber + ", Set to Get POU info by number ERROR", e);
				errorFound = true;
				// Dump suffix "10" marks this handler.
				OpcCrashDump.CreateMiniDump(this.ToString() + "10");
			}
			finally
			{
				if (errorFound)
				{
					enumResultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + ", Set to Get POU info by number ERROR");
				}
				else
				{
					Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + ", Set to Get POU info by number successfully");
				}
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return enumResultCode;
		}

		/// <summary>
		/// Answers from pouInfoReturnedValue without contacting the target, with quality BAD for a
		/// missing value ("Unknown") or an error ("Error") and GOOD otherwise. After the version
		/// check it returns S_OK in all cases.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteGetPouInfoByNumber(IsaRequest theRequest)
		{
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			if (this.pouInfoReturnedValue != null)
			{
				if (this.pouInfoReturnedValue.Error)
				{
					theRequest.Value = new ValueQT("Error", EnumQuality.BAD, DateTime.UtcNow);
				}
				else
				{
					theRequest.Value = new ValueQT(this.pouInfoReturnedValue.Value, EnumQuality.GOOD, DateTime.UtcNow);
				}
			}
			else
			{
				theRequest.Value = new ValueQT("Unknown", EnumQuality.BAD, DateTime.UtcNow);
			}
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return Softing.OPCToolbox.EnumResultCode.S_OK;
		}

		/// <summary>
		/// Returns the lock list from LockListCache as comma-separated text, refreshing the cache
		/// first when it is stale.
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteGetLockList(IsaRequest theRequest)
		{
			if (!this.targetHasMatchedVersion)
			{
				return Softing.OPCToolbox.EnumResultCode.E_FAIL;
			}
			bool refresh = false;
			long updRate = theRequest.AddressSpaceElement.UpdateRate;
			// An update rate of zero or below forces a refresh on every read.
			if (updRate == 0L || updRate < 0L)
			{
				refresh = true;
			}
			TimeSpan delay = DateTime.UtcNow - this.LockListCache.Timestamp;
			// Otherwise the cache is refreshed only once it is older than the update rate in
			// milliseconds: with a rate of 1000, an age of 1500 ms triggers RefreshLockFlag, while
			// an age of 400 ms returns the cached values.
			if (delay.TotalMilliseconds > (double)updRate || refresh)
			{
				this.RefreshLockFlag();
			}
			string varLock = "";
			ICollection valueCollection = this.LockListCache.ValuesCollection;
			// Every value is followed by a comma, so two locks give "a,b," and an empty cache
			// gives an empty string with GOOD quality.
			foreach (string buffer in valueCollection)
			{
				varLock += buffer;
				varLock += ",";
			}
			theRequest.Value = new ValueQT(varLock, EnumQuality.GOOD, DateTime.UtcNow);
			base.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			Form1.OPCLog.Debug("IsaComResThread: GetLockList Answered, IP:" + this.hostName + ", R:" + this.resourceNumber);
			return Softing.OPCToolbox.EnumResultCode.S_OK;
		}
	}
}
