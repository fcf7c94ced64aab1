using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// Translator for items that are both read and written on the device.
    /// </summary>
    public abstract class DpiItemWriteTranslator<T> : ItemWriteTranslator<T>
    {
        public DpiItemWriteTranslator(IWritableData<T> owner, IConnection connection) : base(owner, connection)
        {
        }

        /// <summary>
        /// On a failed write the message starts with the value that was attempted, formatted by the
        /// owner, and is followed by the device's own message.
        /// </summary>
        protected override Result InterpretWrite(OnlineResponseMessage response, T writtenValue, object translatorToken)
        {
            int offset = 0;
            Result result = DpiCommTranslator.InterpretBaseDpi(response, ref offset, this.Connection);

            if (result.IsError())
            {
                result.Header = DescriptionHelper.ErrorWritingHeader(Owner);
                string valueToWrite = Owner.GetData(writtenValue, DateTime.MinValue).String;
                result.Message = DescriptionHelper.ErrorWritingMessage(Owner, valueToWrite) + Environment.NewLine +
                                 result.Message;
            }
            return result;
        }

        protected sealed override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out T value)
        {
            value = default(T);
            int offset = 0;
            Result result = DpiCommTranslator.InterpretBaseDpi(response, ref offset, this.Connection);

            if (result.IsSuccess())
            {
                result = TryParseData(response.Data, translatorToken, ref offset, out value);
            }

            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = DescriptionHelper.ErrorReadingHeader(this.Owner);
            }
            return result;
        }

        /// <summary>
        /// Attempts to parse a data value from the response data.
        /// </summary>
        /// <param name="data">data received</param>
        /// <param name="translatorToken">Custom user data</param>
        /// <param name="startIndex">The index to start parsing at and is incremented by the number of bytes needed for the type</param>
        /// <param name="value">The data value to set</param>
        /// <returns>a Result class object</returns>
        protected abstract Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out T value);
    }
}
