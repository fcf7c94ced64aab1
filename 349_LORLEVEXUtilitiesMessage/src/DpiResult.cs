using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// This class is an error result from the online communication layer specific to DPI messaging.
    /// </summary>
    public sealed class DpiResult : Result
    {
        /// <summary>
        /// Gets the dpi code that this result object was constructed from
        /// </summary>
        public DpiError ErrorCode { get; private set; }

        /// <summary>
        /// This constructor sets all of the object's properties from the error code given.  This constructor 
        /// should NOT be used when there is no error in the response passed to this object.
        /// </summary>
        /// <param name="errorCode">the value of the error code that is to appear in the object</param>
        public DpiResult(byte errorCode) : this(errorCode, null)
        { }

        /// <summary>
        /// This constructor sets all of the object's properties from the error code given and the original message.  This constructor 
        /// should NOT be used when there is no error in the response passed to this object.
        /// </summary>
        /// <param name="errorCode">the value of the error code that is to appear in the object</param>
        /// <param name="originalMessage">the message that was sent to the device that generated this result</param>
        public DpiResult(byte errorCode, DpiMessage originalMessage)
            : base("received a DPI error from an online device")
        {
            // The byte is cast without checking, so codes that DpiError does not define are kept
            // and later reported as an unknown error.
            ErrorCode = (DpiError)errorCode;
            if (ErrorCode == DpiError.NoError)
            { throw new ArgumentException("This constructor is for error responses only"); }

            // The text, causes and solutions are filled in only after the Ok check, so every
            // DpiResult that gets constructed carries error content.
            base.Message = GetErrorText(originalMessage);
            base.Causes.AddRange(GetPotentialCauses());
            base.Solutions.AddRange(GetPotentialSolutions());
        }

        /// <summary>
        /// This method gets the text description of the error based on the error code passed in and the original message sent.
        /// </summary>
        /// <param name="originalMessage">the original message sent to the device so that it can be parsed for any cause and solution stuff</param>
        /// <returns>the text describing the problem</returns>
        private string GetErrorText(DpiMessage originalMessage)
        {
            // When the result is success or cancel there is no text, and no causes or solutions
            // either.
            if (this.IsSuccess() || this.IsCancel())
            { return string.Empty; }

            var sb = new StringBuilder();
            switch (this.ErrorCode)
            {
                case DpiError.ServiceFailed: sb.Append(Properties.Resources.DpiError_ServiceFailed); break;
                case DpiError.ServiceNotValid: sb.Append(Properties.Resources.DpiError_ServiceNotValid); break;
                case DpiError.ClassNotSupported: sb.Append(Properties.Resources.DpiError_ClassNotSupported); break;
                case DpiError.InstanceNotSupported: sb.Append(Properties.Resources.DpiError_InstanceNotSupported); break;
                case DpiError.AttributeNotSupported: sb.Append(Properties.Resources.DpiError_AttributeNotSupported); break;
                case DpiError.DataValueOutOfRange: sb.Append(Properties.Resources.DpiError_DataOutOfRange); break;
                case DpiError.ObjectStateConflict: sb.Append(Properties.Resources.DpiError_ObjectStateConflict); break;
                case DpiError.NotEnoughData: sb.Append(Properties.Resources.DpiError_NotEnoughData); break;
                case DpiError.TooMuchData: sb.Append(Properties.Resources.DpiError_TooMuchData); break;
                case DpiError.RouterMessageError: sb.Append(Properties.Resources.DpiError_RouterMessageError); break;
                case DpiError.ResourceUnavailable: sb.Append(Properties.Resources.DpiError_ResourceUnavailable); break;
                case DpiError.TransportError: sb.Append(Properties.Resources.DpiError_TransportError); break;
                case DpiError.NoHeader: sb.Append(Properties.Resources.DpiError_NoHeader); break;
                case DpiError.ShorterThanExpected: sb.Append(Properties.Resources.DpiError_ShorterThanExpected); break;
                // Every code without its own resource, including values that DpiError does not
                // define, falls back to the unknown-error text.
                default: sb.Append(Properties.Resources.DpiError_UnknownError); break;
            }

            // The original message is optional; when it is given, its ToString form is appended on
            // a new line.
            if (originalMessage != null)
            {
                sb.AppendLine();
                sb.AppendFormat(Properties.Resources.OriginalMessage, originalMessage.ToString());
            }

            return sb.ToString();
        }

        private List<string> GetPotentialCauses()
        {
            if (this.IsSuccess() || this.IsCancel()) return new List<string>();
            var result = new List<string>();

            // Only ObjectStateConflict has listed causes; every other code returns an empty list.
            switch (ErrorCode)
            {
                case DpiError.ObjectStateConflict:
                    result.Add(Properties.Resources.DpiErrorCauses_ObjectStateConflict_Running);
                    result.Add(Properties.Resources.DpiErrorCauses_ObjectStateConflict_DlxEnabled);
                    result.Add(Properties.Resources.DpiErrorCauses_ObjectStateConflict_DatalinksLocked);
                    break;
            }

            return result;
        }

        private List<string> GetPotentialSolutions()
        {
            if (this.IsSuccess() || this.IsCancel()) return new List<string>();
            var result = new List<string>();

            switch (ErrorCode)
            {
                // Each solution lines up with the cause at the same position in
                // GetPotentialCauses.
                case DpiError.ObjectStateConflict:
                    result.Add(Properties.Resources.DpiErrorSolutions_ObjectStateConflict_StopDevice);
                    result.Add(Properties.Resources.DpiErrorSolutions_ObjectStateConflict_DlxDisable);
                    result.Add(Properties.Resources.DpiErrorSolutions_ObjectStateConflict_DisableIO);
                    break;
            }

            return result;
        }

        /// <summary>
        /// This method tells the logging system to write this message to a text log for being output.
        /// </summary>
        /// <param name="writer">the destinations for writing the logging data to</param>
        public override void WriteLoggingMessage(TextWriter writer)
        {
            base.WriteLoggingMessage(writer);
            // The code is printed as two hexadecimal digits followed by the enum name; an
            // undefined value prints as a number.
            writer.WriteLine("DPI Error: 0x{0:X2} - {1}", (int)ErrorCode, ErrorCode);
        }
    }
}
