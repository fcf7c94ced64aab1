/*
 * Base class for item translators whose online replies carry DPI-framed data. The shared DPI
 * header is interpreted first, and the subclass only parses the payload that follows it.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI
{
    public abstract class DpiItemTranslator<T> : ItemTranslator<T>
    {
        protected abstract Result TryParseData( byte[] data, object translatorToken, ref int startIndex, out T value );

        public DpiItemTranslator( IChangingData<T> owner, IConnection connection )
            : base(  owner, connection )
        { }

        public DpiItemTranslator( IChangingData<T> owner )
            : base( owner, owner.Manager.Connection)
        { }

        protected override Result InterpretRead( OnlineResponseMessage response, object translatorToken, out T value )
        {
            value = default(T);

            Result result;
            var dataStart = 0;
            // Advances dataStart past the DPI header so TryParseData starts at the payload. If the
            // header fails, parsing is skipped.
            result = DpiCommTranslator.InterpretBaseDpi( response, ref dataStart, Connection );
            if (result.IsSuccess())
            {
                result = TryParseData( response.Data, translatorToken, ref dataStart, out value );
            }

            // A failure in either stage logs the raw reply and sets the owner's read-error header.
            // The value stays at whatever the failing step left.
            if (result.IsError())
            {
                result.AppendOriginalMessageToLog( response.OriginalMessage );
                result.Header = Owner.ErrorReadingHeader( );
            }

            return result;
        }
    }
}
