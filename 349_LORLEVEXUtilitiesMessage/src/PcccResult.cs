/*
 * Turns the status and extended-status bytes of a failed PCCC reply into a Result whose Message is
 * readable error text. The two shorter constructors pass default values down to the three-argument
 * constructor. That constructor rejects a zero status, stores both bytes and builds the text once
 * through GetErrorText. GetErrorText maps the status to a resource string, consults the extended
 * status only when the status is 0x0F, and otherwise falls back to a generic grouping text that
 * carries both codes in hex. It can also append the ToString of the PcccMessage that caused the
 * error, and WriteLoggingMessage adds the two raw codes after the base class's log output.
 */
namespace LORLEVEX.Utilities.Message
{
    #region ========================== Using directives ==========================

    using LORLEVEX.Utilities.Message.Properties;
    using System.Globalization;
    using System.IO;
    using System.Text;

    #endregion

    /// <summary>
    /// PCCC Result class
    /// </summary>
    public sealed class PcccResult : Result
    {
        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public byte Status { get; private set; }
        /// <summary>
        /// Gets the extended status.
        /// </summary>
        /// <value>The extended status.</value>
        public byte ExtendedStatus { get; private set; }

        /// <summary>
        /// Gets the error text.
        /// </summary>
        /// <param name="originalMessage">The original message.</param>
        private string GetErrorText(PcccMessage originalMessage)
        {
            // The builder first receives the error text for the status, then optionally a second
            // line describing the original message, so the text is assembled in that order.
            var stringBuilder = new StringBuilder();

            // Explicit cases cover 0x01 through 0x0A, every multiple of 0x10 from 0x10 to 0xD0,
            // and 0xA2, 0xA4, 0xA5, 0xA7, 0xA8 and 0xA9. Each of these maps to exactly one
            // resource string and ignores ExtendedStatus, so a reply with status 0x10 reads the
            // same whatever its extended byte holds.
            switch (this.Status)
            {
                case 0x00:  // Success
                    stringBuilder.Append(string.Empty);
                    break;
                case 0x01:
                    stringBuilder.Append(Resources.PcccError_Sts_01);
                    break;
                case 0x02:
                    stringBuilder.Append(Resources.PcccError_Sts_02);
                    break;
                case 0x03:
                    stringBuilder.Append(Resources.PcccError_Sts_03);
                    break;
                case 0x04:
                    stringBuilder.Append(Resources.PcccError_Sts_04);
                    break;
                case 0x05:
                    stringBuilder.Append(Resources.PcccError_Sts_05);
                    break;
                case 0x06:
                    stringBuilder.Append(Resources.PcccError_Sts_06);
                    break;
                case 0x07:
                    stringBuilder.Append(Resources.PcccError_Sts_07);
                    break;
                case 0x08:
                    stringBuilder.Append(Resources.PcccError_Sts_08);
                    break;
                case 0x09:
                    stringBuilder.Append(Resources.PcccError_Sts_09);
                    break;
                case 0x0A:
                    stringBuilder.Append(Resources.PcccError_Sts_0A);
                    break;
                case 0x10:
                    stringBuilder.Append(Resources.PcccError_Sts_10);
                    break;
                case 0x20:
                    stringBuilder.Append(Resources.PcccError_Sts_20);
                    break;
                case 0x30:
                    stringBuilder.Append(Resources.PcccError_Sts_30);
                    break;
                case 0x40:
                    stringBuilder.Append(Resources.PcccError_Sts_40);
                    break;
                case 0x50:
                    stringBuilder.Append(Resources.PcccError_Sts_50);
                    break;
                case 0x60:
                    stringBuilder.Append(Resources.PcccError_Sts_60);
                    break;
                case 0x70:
                    stringBuilder.Append(Resources.PcccError_Sts_70);
                    break;
                case 0x80:
                    stringBuilder.Append(Resources.PcccError_Sts_80);
                    break;
                case 0x90:
                    stringBuilder.Append(Resources.PcccError_Sts_90);
                    break;
                case 0xA0:
                    stringBuilder.Append(Resources.PcccError_Sts_A0);
                    break;
                case 0xA2:
                    stringBuilder.Append(Resources.PcccError_Sts_A2);
                    break;
                case 0xA4:
                    stringBuilder.Append(Resources.PcccError_Sts_A4);
                    break;
                case 0xA5:
                    stringBuilder.Append(Resources.PcccError_Sts_A5);
                    break;
                case 0xA7:
                    stringBuilder.Append(Resources.PcccError_Sts_A7);
                    break;
                case 0xA8:
                    stringBuilder.Append(Resources.PcccError_Sts_A8);
                    break;
                case 0xA9:
                    stringBuilder.Append(Resources.PcccError_Sts_A9);
                    break;
                case 0xB0:
                    stringBuilder.Append(Resources.PcccError_Sts_B0);
                    break;
                case 0xC0:
                    stringBuilder.Append(Resources.PcccError_Sts_C0);
                    break;
                case 0xD0:
                    stringBuilder.Append(Resources.PcccError_Sts_D0);
                    break;
                // Status 0x0F is the only status whose text depends on the second byte; a new
                // extended code needs its own case and resource entry inside this nested switch.
                case 0x0F:
                    // Extended codes 0x01 through 0x1F each have their own resource string. Any
                    // other value, including 0x00 and 0x20 or above, drops to the grouping text
                    // below. For example, new PcccResult(0x0F) defaults the extended byte to 0, so
                    // it yields the grouping text formatted with "0x0F" and "0x00".
                    switch (this.ExtendedStatus)
                    {
                        case 0x01:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_01);
                            break;
                        case 0x02:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_02);
                            break;
                        case 0x03:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_03);
                            break;
                        case 0x04:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_04);
                            break;
                        case 0x05:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_05);
                            break;
                        case 0x06:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_06);
                            break;
                        case 0x07:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_07);
                            break;
                        case 0x08:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_08);
                            break;
                        case 0x09:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_09);
                            break;
                        case 0x0A:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_0A);
                            break;
                        case 0x0B:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_0B);
                            break;
                        case 0x0C:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_0C);
                            break;
                        case 0x0D:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_0D);
                            break;
                        case 0x0E:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_0E);
                            break;
                        case 0x0F:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_0F);
                            break;

                        case 0x10:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_10);
                            break;
                        case 0x11:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_11);
                            break;
                        case 0x12:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_12);
                            break;
                        case 0x13:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_13);
                            break;
                        case 0x14:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_14);
                            break;
                        case 0x15:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_15);
                            break;
                        case 0x16:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_16);
                            break;
                        case 0x17:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_17);
                            break;
                        case 0x18:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_18);
                            break;
                        case 0x19:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_19);
                            break;
                        case 0x1A:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_1A);
                            break;
                        case 0x1B:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_1B);
                            break;
                        case 0x1C:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_1C);
                            break;
                        case 0x1D:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_1D);
                            break;
                        case 0x1E:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_1E);
                            break;
                        case 0x1F:
                            stringBuilder.Append(Resources.PcccError_ExtSts0F_1F);
                            break;
                        default:
                            // Same fallback as the outer default, so an unknown extended code
                            // still reports both raw bytes rather than an empty message.
                            stringBuilder.Append(string.Format(CultureInfo.InvariantCulture,
                                                               Resources.PcccError_Grouping,
                                                               "0x" + this.Status.ToString("X2", CultureInfo.InvariantCulture),
                                                               "0x" + this.ExtendedStatus.ToString("X2", CultureInfo.InvariantCulture)));
                            break;
                    }
                    break;
                default:
                    // Statuses without a case, such as 0x0B or 0xA1, land here. The format "X2"
                    // always gives two upper-case hex digits, so status 0x0B with extended 0x00
                    // passes "0x0B" and "0x00" as the two arguments to the PcccError_Grouping
                    // format string.
                    stringBuilder.Append(string.Format(CultureInfo.InvariantCulture,
                                                       Resources.PcccError_Grouping,
                                                       "0x" + this.Status.ToString("X2", CultureInfo.InvariantCulture),
                                                       "0x" + this.ExtendedStatus.ToString("X2", CultureInfo.InvariantCulture)));
                    break;
            }

            // The one- and two-argument constructors pass null here, so their Message holds only
            // the error text with no second line.
            if (originalMessage != null)
            {
                // The line break keeps the original-message description on its own line beneath
                // the error text.
                stringBuilder.AppendLine();
                // PcccMessage.ToString writes CMD in decimal followed by its data bytes. A typed
                // read built by MakeTypedReadNFileMessage has CMD 0x0F, so it appears as "PCCC
                // 15::" plus the byte string.
                stringBuilder.AppendFormat(Resources.OriginalMessage, originalMessage.ToString());
            }

            // The string is built once and stored in Message by the constructor; changing Status
            // later is impossible because its setter is private, so text and codes stay
            // consistent.
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PcccResult"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public PcccResult(byte status)
            : this(status, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PcccResult"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="extendedStatus">The extended status.</param>
        public PcccResult(byte status, byte extendedStatus)
            : this(status, extendedStatus, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PcccResult"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="extendedStatus">The extended status.</param>
        /// <param name="originalMessage">The original message.</param>
        public PcccResult(byte status, byte extendedStatus, PcccMessage originalMessage)
            : base("received a PCCC error from an online device")
        {
            // A zero status is rejected with an ArgumentException before any field is set, so
            // every PcccResult instance carries a non-zero Status.
            if (status == 0x00)
            {
                throw new System.ArgumentException("This constructor is for error responses only");
            }

            // Both bytes must be stored before GetErrorText runs, because that method reads them
            // from the properties rather than taking them as arguments; swapping these lines with
            // the next would format the text from default zeros.
            this.Status = status;
            this.ExtendedStatus = extendedStatus;
            // Message replaces the generic text handed to the base constructor with the
            // status-specific text, including the original message when one was given.
            this.Message = this.GetErrorText(originalMessage);
        }

        /// <summary>
        /// When overridden in a derived class, writes this instance in a textual form to the specified TextWriter.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void WriteLoggingMessage(TextWriter writer)
        {
            // The base output is written first so that the raw PCCC codes follow whatever the
            // Result class already logs.
            base.WriteLoggingMessage(writer);
            // Writes the codes in fixed hex form regardless of the resource text. For example,
            // status 0x10 with extended status 0 logs "PCCC Error: 0x10, 0x00", which helps when a
            // resource string is missing or ambiguous.
            writer.WriteLine("PCCC Error: 0x{0:X2}, 0x{1:X2}", this.Status, this.ExtendedStatus);
        }
    }
}
