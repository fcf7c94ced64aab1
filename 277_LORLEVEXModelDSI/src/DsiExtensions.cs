/*
 * Helpers for DSI communication and module paths. They cover a synchronous read that strips the
 * DPI header and hands the payload to a parser the caller supplies. They also provide a per-class
 * language-data object created lazily, and conversion between port numbers and path strings that
 * start with Port_.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI
{
    public static class DsiExtensions
    {
        public delegate Result TryParseDel<T>( byte[] data, ref int startIndex, out T value );

        public static Response<T> BasicSyncRead<T>( this IConnection connection, DpiMessage message, TryParseDel<T> parseDelegate )
        {
            // Each early return wraps the failure of its own stage, in order: transport result,
            // DPI header, then payload parse. Only a parse failure logs the request message.
            var resp = connection.SendSyncIfValid( message ) as OnlineResponseMessage;
            if (!resp.Result.IsSuccess())
                return new Response<T>( resp );

            var dataStart = 0;
            var result = DsiCommTranslator.InterpretBaseDpi( resp, ref dataStart, connection );
            if (!result.IsSuccess())
                return new Response<T>( result );

            T value;
            result = parseDelegate( resp.Data, ref dataStart, out value );
            if (!result.IsSuccess())
            {
                result.AppendOriginalMessageToLog( message );
                return new Response<T>( result );
            }

            // On success, the response carries the parsed value together with the reply's receive
            // time stamp.
            return new Response<T>( value, resp.ReceiveTimeStamp );
        }

        static AttachedProperties<object, object> s_attachedProperties = new AttachedProperties<object, object>();

        internal static ParametersLanguageData LanguageDataFromDefinition( this IDsiParametersClass parClass )
        {
            const string s_ParLangDataFromDefKey = "ParLangDataFromDef";
            const string s_DiagLangDataFromDefKey = "DiagLangDataFromDef";

            lock(s_attachedProperties) // Protect for race conditions since LanguageDataFromDefinition() can be called by many threads
            {
                object value;
                // Diagnostics classes and ordinary parameter classes use different keys. Each
                // class object gets its own ParametersLanguageData, created on the first request
                // and returned on every later one.
                var key = parClass.IsDiagnostics ? s_DiagLangDataFromDefKey : s_ParLangDataFromDefKey;
                if (s_attachedProperties.TryGetProperty( parClass, key, out value ))
                {
                    return (ParametersLanguageData)value;
                }

                var newLangData = new ParametersLanguageData( );
                s_attachedProperties.SetProperty( parClass, key, newLangData );
                return newLangData;
            }
        }

        const string s_PathPrefix = "Port_";

        public static string GetPathToModule( byte portNumber )
        {
            string result = s_PathPrefix + portNumber.ToDecString( );
            return result;
        }

        public static bool TryParsePathToModule( string path, out byte portNumber )
        {
            portNumber = 0;

            if (!path.StartsWith( s_PathPrefix, StringComparison.Ordinal ))
                return false;

            path = path.Substring( s_PathPrefix.Length );
            // For "Port_5_x", the prefix is removed to leave "5_x", and only the first segment,
            // "5", is parsed. Any later segments are ignored. The prefix match is ordinal, so its
            // case must match exactly.
            var split = path.Split( '_' );
            if (split.Length < 1)
                return false;

            if (!Math2.TryParseInteger( split[0], out portNumber))
                return false;

            return true;
        }
    }
}
