using System;
using System.Globalization;
using System.IO;
using LORLEVEX.Utilities.Message.Properties;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// Handles a non-success CIP result.
	/// </summary>
	public sealed class CipResult : Result
	{
		/// <summary>
		/// Gets the general status returned by the device (if any)
		/// </summary>
		public byte GeneralStatus { get; private set; }

		/// <summary>
		/// Gets the additional status data (if any)
		/// </summary>
		public byte[] AdditionalStatus { get; private set; }

		/// <summary>
		/// Returns an empty string for success and cancel results; otherwise it fills the
		/// resource's EXTENDEDSTATUS placeholder.
		/// </summary>
		private string GetErrorText(CipMessage originalMessage)
		{
			if (this.IsSuccess() || this.IsCancel())
			{
				return String.Empty;
			}

			string generalText = this.GetGeneralStatus();

			if (this.AdditionalStatus == null || this.AdditionalStatus.Length == 0)
			{
				// The placeholder is removed so it never shows up in the text when there is no
				// additional status.
				generalText = generalText.Replace("EXTENDEDSTATUS", String.Empty);
			}
			else
			{
				string additionalText = String.Empty;

				foreach (byte data in this.AdditionalStatus)
				{
					// Each byte becomes " 0xNN". Example: {0x01, 0xA2} gives " 0x01 0xA2".
					additionalText += " 0x" + data.ToString("X2", CultureInfo.InvariantCulture);
				}

				generalText = generalText.Replace("EXTENDEDSTATUS", additionalText);
			}

			if (originalMessage != null)
			{
				// The resource text is added to the format string, so it must hold a {2}
				// placeholder for the original message.
				generalText = String.Format(CultureInfo.InvariantCulture, "{0}{1}" + Resources.OriginalMessage, generalText, Environment.NewLine, originalMessage.ToString());
			}

			return generalText;
		}

		/// <summary>
		/// Maps general status 0x01-0x2C to resource text; any other code uses the generic template
		/// with a lower-case hex value such as "0x2d".
		/// </summary>
		private string GetGeneralStatus()
		{
			switch (this.GeneralStatus)
			{
				case 0x01:
					return Resources.CipError_ConnectionFailure;

				case 0x02:
					return Resources.CipError_ResourceUnavailable;

				case 0x03:
					return Resources.CipError_InvalidParameterValue;

				case 0x04:
					return Resources.CipError_PathSegmentError;

				case 0x05:
					return Resources.CipError_PathDestinationUnknown;

				case 0x06:
					return Resources.CipError_PartialTransfer;

				case 0x07:
					return Resources.CipError_ConnectionLost;

				case 0x08:
					return Resources.CipError_ServiceNotSupported;

				case 0x09:
					return Resources.CipError_InvalidAttributeValue;

				case 0x0A:
					return Resources.CipError_AttributeListError;

				case 0x0B:
					return Resources.CipError_AlreadyInRequestedModeOrState;

				case 0x0C:
					return Resources.CipError_ObjectStateConflict;

				case 0x0D:
					return Resources.CipError_ObjectAlreadyExists;

				case 0x0E:
					return Resources.CipError_AttributeNotSettable;

				case 0x0F:
					return Resources.CipError_PrivilegeViolation;

				case 0x10:
					return Resources.CipError_DeviceStateConflict;

				case 0x11:
					return Resources.CipError_ReplyDataTooLarge;

				case 0x12:
					return Resources.CipError_FragmentationOfAPrimitiveValue;

				case 0x13:
					return Resources.CipError_NotEnoughData;

				case 0x14:
					return Resources.CipError_AttributeNotSupported;

				case 0x15:
					return Resources.CipError_TooMuchData;

				case 0x16:
					return Resources.CipError_ObjectDoesNotExist;

				case 0x17:
					return Resources.CipError_ServiceFragmentationSequenceNotInProgress;

				case 0x18:
					return Resources.CipError_NoStoredAttributeData;

				case 0x19:
					return Resources.CipError_StoreOperationFailure;

				case 0x1A:
					return Resources.CipError_RoutingFailure_RequestPacketTooLarge;

				case 0x1B:
					return Resources.CipError_RoutingFailure_ResponsePacketTooLarge;

				case 0x1C:
					return Resources.CipError_MissingAttributeListEntryData;

				case 0x1D:
					return Resources.CipError_InvalidAttributeValueList;

				case 0x1E:
					return Resources.CipError_EmbeddedServiceError;

				case 0x1F:
					return Resources.CipError_VendorSpecificError;

				case 0x20:
					return Resources.CipError_InvalidParameter;

				case 0x21:
					return Resources.CipError_WriteOnceValueOrMediumAlreadyWritten;

				case 0x22:
					return Resources.CipError_InvalidReplyReceived;

				case 0x23:
					return Resources.CipError_BufferOverflow;

				case 0x24:
					return Resources.CipError_MessageFormatError;

				case 0x25:
					return Resources.CipError_KeyFailureInPath;

				case 0x26:
					return Resources.CipError_PathSizeInvalid;

				case 0x27:
					return Resources.CipError_UnexpectedAttributeInList;

				case 0x28:
					return Resources.CipError_InvalidMemberID;

				case 0x29:
					return Resources.CipError_MemberNotSettable;

				case 0x2A:
					return Resources.CipError_Group2OnlyServerGeneralFailure;

				case 0x2B:
					return Resources.CipError_UnknownModbusError;

				case 0x2C:
					return Resources.CipError_AttributeNotGettable;
			}

			return Resources.CipError_Status.Replace("GENERALSTATUS", "0x" + this.GeneralStatus.ToString("x2", CultureInfo.InvariantCulture));
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the CipResult class
		/// </summary>
		/// <param name="generalStatus">the general status returned by the device</param>
		public CipResult(byte generalStatus) :
			this(generalStatus, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the CipResult class
		/// </summary>
		/// <param name="generalStatus">the general status returned by the device</param>
		/// <param name="additionalStatus">the additional status data returned</param>
		public CipResult(byte generalStatus, byte[] additionalStatus) :
			this(generalStatus, additionalStatus, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the CipResult class
		/// </summary>
		/// <param name="generalStatus">the general status returned by the device</param>
		/// <param name="additionalStatus">the additional status data returned</param>
		/// <param name="originalMessage">The original message sent to the device</param>
		public CipResult(byte generalStatus, byte[] additionalStatus, CipMessage originalMessage) :
			base("received a CIP error from an online device")
		{
			// The status must be stored before the zero check and before GetErrorText, since both
			// read the property.
			this.GeneralStatus = generalStatus;
			if (this.GeneralStatus == 0)
			{
				throw new ArgumentException("This constructor is for error responses only");
			}

			this.AdditionalStatus = additionalStatus;
			base.Message = this.GetErrorText(originalMessage);
		}

		#endregion

		/// <summary>
		/// Logs this result to the given text writer
		/// </summary>
		/// <param name="writer">the text writer to log to</param>
		public override void WriteLoggingMessage(TextWriter writer)
		{
			base.WriteLoggingMessage(writer);
			writer.WriteLine("CIP Error: 0x{0:X2}", this.GeneralStatus);
		}
	}
}
