/*
 * Base for DPI read translators: the sealed InterpretRead runs the shared DPI header check, lets
 * the subclass's TryParseData read the payload from the advanced offset, and on any error adds the
 * original message to the log and a read-error header naming the owner.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI
{
    public abstract class DpiItemTranslator<T> : ItemTranslator<T>
    {
        public DpiItemTranslator(IChangingData<T> owner, IConnection connection) : base(owner, connection)
        {
        }

        protected sealed override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out T value)
        {
            // The value is defaulted first so it is set even when parsing never runs.
            value = default(T);
            var offset = 0;
            var result = DpiCommTranslator.InterpretBaseDpi(response, ref offset, Connection);

            if (result.IsSuccess())
            {
                result = TryParseData(response.Data, translatorToken, ref offset, out value);
            }

            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = DescriptionHelper.ErrorReadingHeader(Owner);
            }

            return result;
        }

        protected abstract Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out T value);
    }
}
