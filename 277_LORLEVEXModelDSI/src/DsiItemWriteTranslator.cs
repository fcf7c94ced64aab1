using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;


namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Base class for DSI item translators that are writable.
    /// </summary>
    /// <typeparam name="T">The data type of the item</typeparam>
    public abstract class DsiItemWriteTranslator<T> : ItemWriteTranslator<T>
    {
        /// <summary>
        /// Parses the data portion of the item read response.
        /// </summary>
        /// <param name="data">The data portion</param>
        /// <param name="translatorToken">The translator token</param>
        /// <param name="startIndex">See remarks</param>
        /// <param name="value">The parsed value</param>
        /// <returns>Outcome of parsing</returns>
        /// <remarks>When parsing fails, <paramref name="startIndex"/> must be rolled back to its original position</remarks>
        protected abstract Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out T value);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">The data item associated with this translator</param>
        /// <param name="connection">The connection to the device</param>
        public DsiItemWriteTranslator(IWritableData<T> owner, IConnection connection) :
            base(owner, connection)
        {

        }
        /// <summary>
        /// Interprets the responce from the device for a write command
        /// </summary>
        /// <param name="response">The response</param>
        /// <param name="writtenValue">The value we wrote</param>  
        /// <param name="translatorToken">The translator token</param>
        /// <returns>Outcome of the operation</returns>
        protected override Result InterpretWrite(OnlineResponseMessage response, T writtenValue, object translatorToken)
        {
            // this is the easy part...

            int startIndex = 0;
            // Goes through the DSI check so unexpected errors on a write reply mark the
            // connection; a write reply is only checked for its fixed fields.
            Result result = DsiCommTranslator.InterpretBaseDpi(response, ref startIndex, base.Connection);

            if (result.IsError())
            {
                // Only the header is replaced; the error code and message from the base check stay
                // as they were.
                result.Header = Model.StdDrive.DescriptionHelper.ErrorWritingHeader(base.Owner);
            }

            return result;
        }

        /// <summary>
        /// Interprets the responce from the device for a read command
        /// </summary>
        /// <param name="response">The response</param>
        /// <param name="translatorToken">The translator token</param>
        /// <param name="value">An out parameter for the value we read</param>  
        /// <returns>Outcome of the operation</returns>
        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out T value)
        {
            // The value is set before any check so it is defined on every return, including
            // failures.
            value = default(T);

            Result result;
            // The fixed-field check moves this index past the header, so TryParseData starts
            // reading right after it.
            int startIndex = 0;
            // interpret the fixed fields at the start of the response
            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, base.Connection);

            // continue?
            if (result.IsSuccess())
            {
                // right: see if we can read the value
                result = TryParseData(response.Data, translatorToken, ref startIndex, out value);
            }

            // This covers both a failed header check and a failed parse of the data.
            if (result.IsError())
            {
                // The raw reply is added to the log before the header is set, so a failed read can
                // be traced back to the bytes received.
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = Model.StdDrive.DescriptionHelper.ErrorReadingHeader(base.Owner);
            }

            return result;
        }
    }
}
