/*
 * Numeric CIP service codes, mode sub-values, timeouts, result codes, transfer packet types and
 * payload framing lengths.
 */
namespace NORSAREX.Device.Interfaces.Comm
{
	public static class CIPStandardConst
	{
		public const int CIPSvcInitiateUpload = 75;

		public const int CIPSvcInitiateDownload = 76;

		public const int CIPSvcUploadTransfer = 79;

		public const int CIPSvcDownloadTransfer = 80;

		public const int CIPSvcGetAttrAllReq = 1;

		public const int CIPSvcGetAttributeReq = 14;

		public const ushort CIPSvcInvalidAtribute = 65535;

		public const int CIPSvcResetReq = 5;

		/// <summary>
		/// Shares the value 75 with CIPSvcInitiateUpload, just as CIPSvcTeachIn shares 76 with
		/// CIPSvcInitiateDownload, so one switch cannot list both names of a pair as case labels.
		/// </summary>
		public const int CIPSvcSetMode = 75;

		public const int CipSvcIlas = 77;

		public const int CipSvcBeamStatus = 78;

		public const int CIPSvcSetRunMode = 0;

		public const int CipSvcSetIlas = 3;

		public const int CipSvcSetBeamStatus = 1;

		public const int CIPSvcSetAdminMode = 1;

		public const int CIPSvcTeachIn = 76;

		public const int TeachInServiceTimeout = 12000;

		public const int IlasServiceTimeout = 1000;

		public const int BeamStatusServiceTimeout = 5000;

		public const int CIPSuccess = 0;

		public const int CIPErrAlreadyInReqValue = 11;

		public const int CIPErrFailed = 255;

		public const int RSLinxTimeout = 18;

		public const int RSLinxConnectionLost = 145;

		/// <summary>
		/// Transfer packet types take the values 0 to 4, and a single packet that is both first and
		/// last has its own value, 4.
		/// </summary>
		public const byte TransferTypeFirstPacket = 0;

		public const byte TransferTypeMiddlePacket = 1;

		public const byte TransferTypeLastPacket = 2;

		public const byte TransferTypeAbort = 3;

		public const byte TransferTypeFirstAndLastPacket = 4;

		public static readonly byte MaxTransferSizeOfCCW = byte.MaxValue;

		public static readonly int PayloadInitUploadLength = 5;

		public static readonly int PayloadPreambleLength = 2;

		public static readonly int PayloadChecksumLength = 2;

		/// <summary>
		/// Static fields initialise in textual order, so this sum sees 2 + 2 and equals 4; if moved
		/// above the two lengths, it would read zeros and become 0.
		/// </summary>
		public static readonly int PayloadOverheadLength = CIPStandardConst.PayloadPreambleLength + CIPStandardConst.PayloadChecksumLength;
	}
}
