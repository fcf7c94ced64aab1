/*
 * Holds a controller's status record as a CIP file and converts it to and from a fixed-order byte
 * packet whose byte order follows the controller's endianness. ToPacket and FromPacket must walk
 * the fields in the same sequence, including the reserved byte and the Micro810 padding. Four
 * mode-related bytes are exposed both raw, for the packet, and as PPICDConstants enum views, from
 * which the Is and In properties derive controller state. MMLoadAlways and ignorePort_ pack
 * independent bit flags behind bool and byte accessors. Static helpers turn a major error code
 * into a message, first by exact code, then by code group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using SELDALOR.DataAccessor;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
	[Serializable]
	[TypeVersionAttribute("9.0")]
	public class SystemStatus : CIPFile
	{
		/// <summary>
		/// Excluded from binary serialization, so a deserialized object holds zero here until
		/// FromPacket or a setter fills it. InternalCM and InternalControllerMode both read and
		/// write this byte.
		/// </summary>
		[NonSerialized]
		private byte internalCM_;

		/// <summary>
		/// Excluded from serialization; MechSW and MechanicalSwitchPosition share this byte.
		/// </summary>
		[NonSerialized]
		private byte mechSW_;

		/// <summary>
		/// Excluded from serialization; PwdProtect and PasswordProtected share this byte.
		/// </summary>
		[NonSerialized]
		private byte pwdProtect_;

		/// <summary>
		/// Serialized, but marked optional so streams written before version 2 still deserialize,
		/// leaving it zero. Bit 1 backs IgnoreEthernetSettings, while the whole byte, other bits
		/// included, goes into the packet and into Equals.
		/// </summary>
		[OptionalField(VersionAdded = 2)]
		private byte ignorePort_;

		/// <summary>
		/// Excluded from serialization; the internal SoftModeChangeAttrib and SoftModeChange share
		/// this byte.
		/// </summary>
		[NonSerialized]
		private byte softModeChange_;

		/// <summary>
		/// The ReadOnly version fields are shown but not editable in property editors; ToPacket
		/// still writes back whatever they hold.
		/// </summary>
		[ReadOnly(true)]
		public ushort BootMajorVer
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public ushort BootMinorVer
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public ushort OSSeries
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public ushort OSMajorRev
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public ushort OSMinorRev
		{
			get;
			set;
		}

		public byte RunOnPowerUp
		{
			get;
			set;
		}

		public byte OverrideFaultOnPowerUp
		{
			get;
			set;
		}

		public byte RunStartupProtectionPOU
		{
			get;
			set;
		}

		public byte MajorErrorHalted
		{
			get;
			set;
		}

        /// <summary>
        /// Shown in hexadecimal by property editors; the numeric value is what
        /// GetMajorErrorCodeDescription looks up.
        /// </summary>
        [TypeConverter(typeof(HexTypeConverter))]
        public ushort MajorErrorCode
		{
			get;
			set;
		}

		public byte MajorErrorDuringRunningUserFaultRoutine
		{
			get;
			set;
		}

		public ushort UserFaultRoutinePOUNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Raw byte sent on the wire. LoadAlways uses bits 0 and 1 and MMLoadLogicalValue uses bits
		/// 2 and 3, so assigning this directly overwrites both.
		/// </summary>
		public byte MMLoadAlways
		{
			get;
			set;
		}

		public byte LoadAlways
		{
			get
			{
				// Returns bits 0 and 1 together, so a raw byte of 6 reads as 2 here, and 3 is
				// possible even though the setter only produces 0 or 1.
				return (byte)(this.MMLoadAlways & 3);
			}
			set
			{
				// Only 1 sets bit 0; any other value clears bits 0 and 1 with mask 252 and leaves
				// the upper bits intact, so 7 becomes 4.
				if (value == 1)
				{
					this.MMLoadAlways = (byte)(this.MMLoadAlways | 1);
					return;
				}
				this.MMLoadAlways = (byte)(this.MMLoadAlways & 252);
			}
		}

		public bool MMLoadLogicalValue
		{
			get
			{
				// True when either bit 2 or bit 3 is set.
				return (this.MMLoadAlways & 12) != 0;
			}
			set
			{
				bool flag = value;
				// True sets only bit 2; false clears bits 2 and 3 with mask 243, so 14 becomes 2.
				if (flag)
				{
					this.MMLoadAlways = (byte)(this.MMLoadAlways | 4);
					return;
				}
				this.MMLoadAlways = (byte)(this.MMLoadAlways & 243);
			}
		}

		public byte MMLoadOnError
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public byte MMPasswordMismatch
		{
			get;
			set;
		}

		public bool IgnoreEthernetSettings
		{
			get
			{
				// Reads bit 1 of ignorePort_ only.
				return (this.ignorePort_ & 2) != 0;
			}
			set
			{
				bool flag = value;
				// Both branches touch bit 1 alone (mask 253 clears it), so other bits received
				// from the device survive and are written back by ToPacket.
				if (flag)
				{

					this.ignorePort_ |= 2;
					return;
				}
				this.ignorePort_ &= 253;
			}
		}

		/// <summary>
		/// Micro810 does not carry this: ToPacket writes padding in its place and FromPacket forces
		/// it to zero, as with ForcesInstalled.
		/// </summary>
		public ushort FreeRunClock
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public byte ForcesInstalled
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public byte EmbeddedInputFilterModified
		{
			get;
			set;
		}

		public byte InternalCM
		{
			get
			{
				return this.internalCM_;
			}
			set
			{
				this.internalCM_ = value;
			}
		}

		/// <summary>
		/// Casts the stored byte without a range check, so an unknown mode byte from the device
		/// round-trips unchanged. The same holds for the other enum views below.
		/// </summary>
		public PPICDConstants.InternalControllerMode InternalControllerMode
		{
			get
			{
				return (PPICDConstants.InternalControllerMode)this.internalCM_;
			}
			set
			{
				this.internalCM_ = (byte)value;
			}
		}

		public byte MechSW
		{
			get
			{
				return this.mechSW_;
			}
			set
			{
				this.mechSW_ = value;
			}
		}

		public PPICDConstants.MechanicalSwitchPosition MechanicalSwitchPosition
		{
			get
			{
				return (PPICDConstants.MechanicalSwitchPosition)this.mechSW_;
			}
			set
			{
				this.mechSW_ = (byte)value;
			}
		}

		public byte PwdProtect
		{
			get
			{
				return this.pwdProtect_;
			}
			set
			{
				this.pwdProtect_ = value;
			}
		}

		public PPICDConstants.PasswordProtected PasswordProtected
		{
			get
			{
				return (PPICDConstants.PasswordProtected)this.pwdProtect_;
			}
			set
			{
				this.pwdProtect_ = (byte)value;
			}
		}

		/// <summary>
		/// Internal raw accessor used by ToPacket, FromPacket and Equals; SoftModeChange is the
		/// typed view of the same byte.
		/// </summary>
		internal byte SoftModeChangeAttrib
		{
			get
			{
				return this.softModeChange_;
			}
			set
			{
				this.softModeChange_ = value;
			}
		}

		public PPICDConstants.SoftModeChange SoftModeChange
		{
			get
			{
				return (PPICDConstants.SoftModeChange)this.softModeChange_;
			}
			set
			{
				this.softModeChange_ = (byte)value;
			}
		}

		public bool IsInRunMode
		{
			get
			{
				// These mode predicates delegate to PPICDConstants using the enum view of
				// internalCM_, so they reflect the last packet read or the constructor default.
				return PPICDConstants.IsRun(InternalControllerMode);
			}
		}

		public bool IsInProgramMode
		{
			get
			{
				return PPICDConstants.IsProgram(InternalControllerMode);
			}
		}

		public bool IsInDownload
		{
			get
			{
				return PPICDConstants.IsDownload(InternalControllerMode);
			}
		}

		public bool IsFaulted
		{
			get
			{
				return PPICDConstants.IsFaulted(InternalControllerMode);
			}
		}

		public bool IsSuspend
		{
			get
			{
				return PPICDConstants.IsSuspend(InternalControllerMode);
			}
		}

		public bool IsRemoteSingleRung
		{
			get
			{
				return PPICDConstants.IsRemoteSingleRung(InternalControllerMode);
			}
		}

		public bool IsRemoteSingleScan
		{
			get
			{
				return PPICDConstants.IsRemoteSingleScan(InternalControllerMode);
			}
		}

		public bool InRemote
		{
			get
			{
				// The switch predicates read the mechanical switch byte, not the controller mode.
				return PPICDConstants.IsRemote(MechanicalSwitchPosition);
			}
		}

		public bool InHardRun
		{
			get
			{
				return PPICDConstants.IsHardRun(MechanicalSwitchPosition);
			}
		}

		public bool InHardProgram
		{
			get
			{
				return PPICDConstants.IsHardProgram(MechanicalSwitchPosition);
			}
		}

		public bool IsProtected
		{
			get
			{
				return PPICDConstants.IsProtected(PasswordProtected);
			}
		}

		public bool HasMajorError
		{
			get
			{
				// Casts the raw MajorErrorHalted byte to the enum, so PPICDConstants decides which
				// values count as halted.
				return PPICDConstants.IsHalted((PPICDConstants.MajorErrorHalted)MajorErrorHalted);
			}
		}

		public bool IsOperational
		{
			get
			{
				// Operational means no download is in progress and the mode is not faulted; both
				// checks come from the controller mode byte.
				return IsResourceStarted && !IsFaulted;
			}
		}

		public bool IsResourceStarted
		{
			get
			{
				return !IsInDownload;
			}
		}

		/// <summary>
		/// Chains to the data constructor with no data source.
		/// </summary>
		public SystemStatus()
			: this((IMicro800Data)null)
		{
		}

		public SystemStatus(IMicro800Data data)
			: base(321, 32u, data)
		{
			// Defaults go through the enum setters, so the backing bytes start as remote program,
			// remote switch, no soft change and not protected, with MajorErrorHalted cleared.
			InternalControllerMode = PPICDConstants.InternalControllerMode.RemoteProgram;
			MechanicalSwitchPosition = PPICDConstants.MechanicalSwitchPosition.Remote;
			SoftModeChange = PPICDConstants.SoftModeChange.NoChange;
			PasswordProtected = PPICDConstants.PasswordProtected.NotProtected;
            MajorErrorHalted = 0;
		}

		public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
		{
			// Any request other than Download is answered with upload info.
			if (uploadDownloadType != eUploadDownload.Download)
			{
				return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>
				{
					SuperTDBConstants.GUID_Upload
				}, 9);
			}
			UploadDownloadInfo uploadDownloadInfo = new UploadDownloadInfo(eUploadDownload.Download, new List<Guid>
			{
				SuperTDBConstants.GUID_Download
			}, 9);
			return uploadDownloadInfo;
		}

		public override Guid GetGuid()
		{
			return SuperTDBConstants.GUID_StatusFile;
		}

		public override byte[] ToPacket(ICIPServiceCommand cmd)
		{
			// Byte order follows the controller reported by SuperTDB; FromPacket reads with the
			// same flag, so both directions agree.
			OptimusWriter optimusWriter = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
			optimusWriter.Add(BootMajorVer);
			optimusWriter.Add(BootMinorVer);
			optimusWriter.Add(OSSeries);
			optimusWriter.Add(OSMajorRev);
			optimusWriter.Add(OSMinorRev);
			optimusWriter.Add(RunOnPowerUp);
			optimusWriter.Add(OverrideFaultOnPowerUp);
			optimusWriter.Add(RunStartupProtectionPOU);
			optimusWriter.Add(MajorErrorHalted);
			optimusWriter.Add(MajorErrorCode);
			optimusWriter.Add(MajorErrorDuringRunningUserFaultRoutine);
			// Reserved byte written as zero; FromPacket discards the matching byte, which keeps
			// later fields aligned.
			optimusWriter.Add((byte)0);
			optimusWriter.Add(UserFaultRoutinePOUNumber);
			optimusWriter.Add(MMLoadAlways);
			optimusWriter.Add(MMLoadOnError);
			optimusWriter.Add(MMPasswordMismatch);
			optimusWriter.Add(ignorePort_);
			// Micro810 gets three zero bytes where FreeRunClock and ForcesInstalled would go, so
			// the packet keeps the same length and the same offsets for the bytes that follow.
			if (DeviceInfo.Instance.Controller.IsMicro810())
			{
				optimusWriter.AddRange(new byte[3]);
			}
			else
			{
				optimusWriter.Add(FreeRunClock);
				optimusWriter.Add(ForcesInstalled);
			}
			optimusWriter.Add(EmbeddedInputFilterModified);
			optimusWriter.Add(InternalCM);
			optimusWriter.Add(MechSW);
			optimusWriter.Add(PwdProtect);
			optimusWriter.Add(SoftModeChangeAttrib);
			// Records the number of bytes written. With two bytes per ushort the fields total 32,
			// and the byte cast limits the value to 255.
			FileSize = (byte)optimusWriter.Count;
			return optimusWriter.Data.ToArray<byte>();
		}

		public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
		{
			// Fields are assigned as they are read, so if reading fails partway the fields already
			// read keep their new values and the rest keep their old ones.
			using (MemoryStream input = new MemoryStream(data))
			{
				using (OptimusReader optimusReader = new OptimusReader(input, SuperTDB.Instance.IsBigEndianController))
				{
					BootMajorVer = optimusReader.ReadUInt16();
					BootMinorVer = optimusReader.ReadUInt16();
					OSSeries = optimusReader.ReadUInt16();
					OSMajorRev = optimusReader.ReadUInt16();
					OSMinorRev = optimusReader.ReadUInt16();
					RunOnPowerUp = optimusReader.ReadByte();
					OverrideFaultOnPowerUp = optimusReader.ReadByte();
					RunStartupProtectionPOU = optimusReader.ReadByte();
					MajorErrorHalted = optimusReader.ReadByte();
					MajorErrorCode = optimusReader.ReadUInt16();
					MajorErrorDuringRunningUserFaultRoutine = optimusReader.ReadByte();
					// Discards the reserved byte that ToPacket writes as zero.
					optimusReader.ReadByte();
					UserFaultRoutinePOUNumber = optimusReader.ReadUInt16();
					MMLoadAlways = optimusReader.ReadByte();
					MMLoadOnError = optimusReader.ReadByte();
					MMPasswordMismatch = optimusReader.ReadByte();
					ignorePort_ = optimusReader.ReadByte();
					// Both values are read for every controller so the three bytes are consumed.
					// On Micro810 those bytes are padding, so the values are then forced to zero.
					FreeRunClock = optimusReader.ReadUInt16();
					ForcesInstalled = optimusReader.ReadByte();
					if (DeviceInfo.Instance.Controller.IsMicro810())
					{
						FreeRunClock = 0;
						ForcesInstalled = 0;
					}
					EmbeddedInputFilterModified = optimusReader.ReadByte();
					// These raw setters write the backing bytes directly, which also updates the
					// enum views and every Is and In predicate.
					InternalCM = optimusReader.ReadByte();
					MechSW = optimusReader.ReadByte();
					PwdProtect = optimusReader.ReadByte();
					SoftModeChangeAttrib = optimusReader.ReadByte();
				}
			}
		}

		/// <summary>
		/// Uses only the base hash; the field comparisons made in Equals are not mixed in.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

        public override bool Equals(object obj)
        {
            //check for reference
            if (this == obj)
            {
                return true;
            }

            bool isEqual = false;

            // Base equality must hold first; then every field the packet carries is compared.
            // ignorePort_ is compared as a whole byte rather than through IgnoreEthernetSettings,
            // and the reserved byte has no field, so it plays no part.
            if (base.Equals(obj))
            {
                SystemStatus systemStatus = obj as SystemStatus;

                if (systemStatus != null)
                {
                    isEqual = BootMajorVer == systemStatus.BootMajorVer
                        && BootMinorVer == systemStatus.BootMinorVer
                        && OSSeries == systemStatus.OSSeries
                        && OSMajorRev == systemStatus.OSMajorRev
                        && OSMinorRev == systemStatus.OSMinorRev
                        && RunOnPowerUp == systemStatus.RunOnPowerUp
                        && OverrideFaultOnPowerUp == systemStatus.OverrideFaultOnPowerUp
                        && RunStartupProtectionPOU == systemStatus.RunStartupProtectionPOU
                        && MajorErrorHalted == systemStatus.MajorErrorHalted
                        && MajorErrorCode == systemStatus.MajorErrorCode
                        && MajorErrorDuringRunningUserFaultRoutine == systemStatus.MajorErrorDuringRunningUserFaultRoutine
                        && UserFaultRoutinePOUNumber == systemStatus.UserFaultRoutinePOUNumber
                        && MMLoadAlways == systemStatus.MMLoadAlways
                        && MMLoadOnError == systemStatus.MMLoadOnError
                        && MMPasswordMismatch == systemStatus.MMPasswordMismatch
                        && ignorePort_ == systemStatus.ignorePort_
                        && FreeRunClock == systemStatus.FreeRunClock
                        && ForcesInstalled == systemStatus.ForcesInstalled
                        && EmbeddedInputFilterModified == systemStatus.EmbeddedInputFilterModified
                        && InternalCM == systemStatus.InternalCM
                        && MechSW == systemStatus.MechSW
                        && PwdProtect == systemStatus.PwdProtect
                        && SoftModeChangeAttrib == systemStatus.SoftModeChangeAttrib;
                }
            }

            return isEqual;
        }

		public void ClearDataForMM()
		{
			// MMPasswordMismatch, MMLoadAlways and MMLoadOnError go to zero. MMLoadLogicalValue
			// then clears bits of the already zeroed byte, so MMLoadAlways ends at 0, and
			// IgnoreEthernetSettings sets bit 1 of ignorePort_ while keeping its other bits.
			MMPasswordMismatch = (byte)0;
			MMLoadAlways = (byte)0;
			MMLoadOnError = (byte)0;
			IgnoreEthernetSettings = true;
			MMLoadLogicalValue = false;
		}

		public static string GetMajorErrorCodeDescription(ushort errorCode)
		{
			// Fallback text for a code that matches neither an exact case below nor a group in
			// GetBriefErrorGroupDescription.
			string text = DataAndMetadataRes.SystemStatusUnknownMajorErrorMessage;
			// Exact codes are checked first, so a code listed here wins over any group its upper
			// bits would match.
			switch (errorCode)
			{
				case 0:
					return DataAndMetadataRes.SystemStatusNoFaultMajorErrorMessage;
				case 61440:
					return DataAndMetadataRes.SystemStatusUnexpectedMajorErrorMessage;
				case 61441:
					return DataAndMetadataRes.SystemStatusNvramFailureMajorErrorMessage;
				case 61442:
					return DataAndMetadataRes.SystemStatusWdtHardFaultMajorErrorMessage;
				case 61443:
					return DataAndMetadataRes.SystemStatusMMHardFaultMajorErrorMessage;
				case 61444:
					// This code picks one of two messages: the first when the firmware major
					// revision is above 7 or the controller is a Micro810, otherwise the older
					// variant. So revision 8 takes the first and revision 7 the second on other
					// controllers.
					return ((SuperTDB.Instance.FWOSRevision.MajorRev > 7) || SuperTDB.Instance.IsMicro810) ? DataAndMetadataRes.SystemStatusMMTransferMajorErrorMessage : DataAndMetadataRes.SystemStatusMMTransferMajorErrorMessagePreR8;	
				case 61445:
					return DataAndMetadataRes.SystemStatusUprogIntegrityrMajorErrorMessage;
				case 61446:
					return DataAndMetadataRes.SystemStatusUprogIncompatibleMajorErrorMessage;
				case 61447:
					// Some codes return fixed symbolic names rather than localized resource text.
					return "EP_INVALID_UFR";
				case 61456:
					return DataAndMetadataRes.SystemStatusUnsupportedInstMajorErrorMessage;
				case 61457:
					return "EP_PTO_ERR";
				case 61458:
					return "EP_PWM_ERR";
				case 61459:
					return "EP_EXIO_EXCEED";
				case 61460:
					return DataAndMetadataRes.SystemStatusMMUprogCorruptMajorErrorMessage;
				case 61461:
					return DataAndMetadataRes.SystemStatusFatalSoftMajorErrorMessage;
				case 61462:
					return DataAndMetadataRes.SystemStatusFatalHardMajorErrorMessage;
				case 61466:
					return DataAndMetadataRes.RMCPowerFailureBeforeWritingChangesMsg;
				case 61463:
					return DataAndMetadataRes.SystemStatusUnexpectedHardwareInterruptMessage;
				case 61464:
					return DataAndMetadataRes.SystemStatusSPICommunicationFailedMessage;
				case 61465:
					return DataAndMetadataRes.SystemStatusMemoryResourceIssueMessage;
				case 61472:
					return DataAndMetadataRes.SystemStatusBaseHardFaultMajorErrorMessage;
				case 61473:
					return DataAndMetadataRes.SystemStatusIOCfgFileMajorErrorMessage;
				case 61474:
					return DataAndMetadataRes.SystemStatusMMUprogIncompatibleMajorErrorMessage;
				case 61475:
					return DataAndMetadataRes.SystemStatusFlashFailureMajorErrorMessage;
				case 61476:
					return "EP_RCP_ERR";
				case 61477:
					return "EP_DLG_CFG_ERR";
				case 61478:
					return "EP_DLG_XFER_ERR";
				// Four consecutive codes share one message.
				case 61488:
				case 61489:
				case 61490:
				case 61491:
					return DataAndMetadataRes.SystemStatusPowerDownInfoWrittenFailedMessage;
				case 53263:
					return DataAndMetadataRes.SystemStatusBaseTypeMismatchMajorErrorMessage;
				case 53265:
					return DataAndMetadataRes.SystemStatusWdtExpiredMajorErrorMessage;
				case 61696:
					return DataAndMetadataRes.SystemStatusMotionConfigGeneralErrorMessage;
				case 61712:
					return DataAndMetadataRes.SystemStatusMotionConfigMismatchResourceErrorMessage;
				case 62208:
					return DataAndMetadataRes.SystemStatusMMEmptyErrorMessage;
				case 62209:
					return DataAndMetadataRes.SystemStatusMMProjectIncompatibleErrorMessage;
				case 62210:
					return DataAndMetadataRes.SystemStatusMMPasswordMismatchErrorMessage;
				case 62211:
					return DataAndMetadataRes.SystemStatusMMNotFoundErrorMessage;
				case 63536:
					return DataAndMetadataRes.SystemStatusEiiMajorErrorMessage;
				case 63552:
					return DataAndMetadataRes.SystemStatusHscMajorErrorMessage;
				case 63568:
					return DataAndMetadataRes.SystemStatusStiMajorErrorMessage;
				case 63584:
					return DataAndMetadataRes.SystemStatusDataOverFlowMajorErrorMessage;
				case 63600:
					return DataAndMetadataRes.SystemStatusIdxAddrOutOfDataSpaceMajorErrorMessage;
				case 63608:
					return DataAndMetadataRes.SystemStatusBitIndexOutOfBounds;
				case 63616:
					return DataAndMetadataRes.SystemStatusDataConversionMajorErrorMessage;
				case 63624:
					return DataAndMetadataRes.SystemStatusNestingExceedMajorErrorMessage;
				case 63640:
					return DataAndMetadataRes.SystemStatusUpmUIMajorErrorMessage;
				case 63648:
					return DataAndMetadataRes.SystemStatusInvalidTowParaMajorErrorMessage;
				case 63649:
					return DataAndMetadataRes.SystemStatusInvalidDoyParaMajorErrorMessage;
				default:
					// Unlisted codes fall through to the group lookup, which hands back the
					// unknown-code text when no group matches.
					return GetBriefErrorGroupDescription(errorCode, text);
			}
		}

		/// <summary>
		/// Matches a code by group, returning result unchanged when no group fits.
		/// </summary>
		public static string GetBriefErrorGroupDescription(ushort errorCode, string result)
		{
			// Masking with 65520 drops the low four bits, so every code from a group base up to
			// base plus 15 lands on the same case; 61669 masks to 61664.
			switch (errorCode & 65520)
			{
				case 61520:
					return DataAndMetadataRes.SystemStatusIoemCfgMajorErrorMessage;
				case 61728:
					return DataAndMetadataRes.SystemStatusMotionConfigAxisErrorMessage;
				case 61776:
					return DataAndMetadataRes.SystemStatusMotionConfigLogicErrorMessage;
				case 61600:
					return DataAndMetadataRes.SystemStatusUPIOHardMajorErrorMessage;
				case 61616:
					return DataAndMetadataRes.SystemStatusUPIOCfgMajorErrorMessage;
				case 61632:
					return "EP_UPIO_OBJ_TYPE_MISMATCH(x)";
				case 61648:
					return DataAndMetadataRes.SystemStatusUpmHardMajorErrorMessage;
				case 61664:
					// This group's message carries the code's low four bits as a detail number.
					return GetUpmConfigurationMismatchMessage(errorCode);
				case 61968:
					return DataAndMetadataRes.SystemStatusExpansionIOTerminatorMissingMessage;
				case 62000:
					return DataAndMetadataRes.SystemStatusExpansionIOMaxNumModuleExceedMessage;
				case 62016:
					return DataAndMetadataRes.SystemStatusExpansionPowerSupplyMaxNumModuleExceedMessage;
				case 62032:
					return DataAndMetadataRes.SystemStatusExpansionIODetectionErrorMessage;
				case 62048:
					return DataAndMetadataRes.SystemStatusExpansionIOMasterErrorMessage;
				case 62064:
					return DataAndMetadataRes.SystemStatusExpansionIOCommunicationFaultMessage;
				case 62080:
					return DataAndMetadataRes.SystemStatusExpansionIOBaudrateErrorMessage;
				case 62096:
					return DataAndMetadataRes.SystemStatusExpansionIOModuleFaultMessage;
				case 62112:
					return DataAndMetadataRes.SystemStatusExpansionIOPowerFailureMessage;
				case 62128:
					return DataAndMetadataRes.SystemStatusExpansionIOConfigurationFaultMessage;
				case 65280:
					return DataAndMetadataRes.SystemStatusUserCreateMajorErrorMessage;
				default:
					return result;
			}
		}

		private static string GetUpmConfigurationMismatchMessage(ushort errorCode)
		{
			// Keeps the low four bits: 61669 gives 5 and produces the formatted mismatch message,
			// while 61664 gives 0 and the general configuration message.
			int mismatchCode = errorCode & 15;
			// The mask limits the value to 0 through 15, so this branch is taken only for zero.
			if (mismatchCode <= 0)
			{
				return DataAndMetadataRes.SystemStatusUpmCfgMajorErrorMessage;
			}
			return string.Format(DataAndMetadataRes.SystemStatusUpmCfgMismatchErrorMessage, mismatchCode);
		}
	}
}
