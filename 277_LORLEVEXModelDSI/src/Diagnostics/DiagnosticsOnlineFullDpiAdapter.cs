/*
 * Reads a diagnostic item's full online record over DPI and turns it into the DSI parameter model.
 * Parsing goes to the DPI diagnostics parser. The diagnostic fields are then copied into a
 * DpiOfflineFull, so the parameters adapter's descriptor interpretation can be reused, and a
 * DsiOnlineFull is built with Int32 values. Reading follows InitRead, then InterpretRead. On a DPI
 * ObjectStateConflict reply, the instance count is read first and the same read is sent once more
 * before the base class interprets the reply.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Diagnostics
{
    public class DiagnosticsOnlineFullDpiAdapter : DpiItemTranslator<DsiOnlineFull>
    {
        public DiagnosticsOnlineFullDpiAdapter( IDsiOnlineReadFull owner, IConnection connection )
            : base( owner, connection )
        {
        }

        public static Result TryParseData( Byte[] data, Boolean isUnicode, ref Int32 startIndex, out DsiOnlineFull value )
        {
            // value stays null unless the DPI parse and the descriptor step both succeed.
            value = null;
            Result result;
            DpiDiagnosticOnlineFull dpiData;

            result = LORLEVEX.Model.DPI.Diagnostics.DiagnosticsOnlineFullDpiAdapter.TryParseData( data, isUnicode, ref startIndex, out dpiData );

            DsiParameterDescriptor dsiParameterDescriptor = null;
            if ( result.IsSuccess() )
            {
                var descResult = InterpretDescriptor( dpiData );
                // The descriptor outcome is folded into result with Result's | operator before the
                // second success check.
                result |= descResult.Result;
                dsiParameterDescriptor = descResult.Data;
            }

            if ( result.IsSuccess() )
            {
                value = new DsiOnlineFull
                {
                    Default = (Int32)dpiData.Default,
                    Descriptor = dsiParameterDescriptor,
                    Maximum = (Int32)dpiData.Maximum,
                    Minimum = (Int32)dpiData.Minimum,
                    Name = dpiData.DiagnosticName,
                    Units = dpiData.Units,
                    Value = (Int32)dpiData.DiagnosticValue
                };
            }

            return result;
        }

        private static Response<DsiParameterDescriptor> InterpretDescriptor( DpiDiagnosticOnlineFull diagData )
        {
            // Diagnostics are mapped onto a parameter offline record. All linked-parameter
            // numbers, the formula number and the help instance are set to 0. The diagnostic
            // descriptor and extended descriptor are cast to the parameter enum types so the
            // parameters adapter can interpret them.
            var dpiParameterOfflineData = new DpiOfflineFull
            {
                Base = diagData.Base,
                BaseParameter = 0,
                Default = diagData.Default,
                Divisor = diagData.Divisor,
                DivisorParameter = 0,
                DpiDescriptor = (DPI.BasicParameters.DpiParameterDescriptor)diagData.DpiDiagnosticDescriptor,
                DpiExtendedDescriptor = (DPI.BasicParameters.DpiParameterExtendedDescriptor)diagData.DpiDiagnosticExtendedDescriptor,
                FormulaNumber = 0,
                HelpInstance = 0,
                Maximum = diagData.Maximum,
                Minimum = diagData.Minimum,
                Multiplier = diagData.Multiplier,
                MultiplierParameter = 0,
                Offset = diagData.Offset,
                OffsetParameter = 0,
                OnlineDefaultParameter = 0,
                OnlineMaxParameter = 0,
                OnlineMinParameter = 0,
                ParameterName = diagData.DiagnosticName,
                ParameterValue = diagData.DiagnosticValue,
                Units = diagData.Units
            };

            var descriptor = Parameters.ParametersOnlineFullDpiAdapter.InterpretDescriptor( dpiParameterOfflineData );

            return descriptor;
        }

        protected override Result TryParseData( byte[] data, object translatorToken, ref int startIndex, out DsiOnlineFull value )
        {
            // Owner must be an IDsiOnlineReadFull whose Manager is an IDsiModuleData. The Unicode
            // flag is taken from the device info at parse time.
            var owner = (IDsiOnlineReadFull)Owner;
            return DiagnosticsOnlineFullDpiAdapter.TryParseData( data, ((IDsiModuleData)owner.Manager).DeviceInfo.IsUnicode, ref startIndex, out value );
        }

        protected override OnlineMessage InitRead( out object translatorToken )
        {
            // No token is needed, because the message is built only from the owner's state.
            translatorToken = null;
            var parameterOnlineReader = (IDsiOnlineReadFull)Owner;

            // The request uses the manager's port, the parameter item's Instance as the diagnostic
            // number, and the device's Unicode flag.
            return LORLEVEX.Model.DPI.Diagnostics.DiagnosticsOnlineFullDpiAdapter.GetReadMessage( parameterOnlineReader.Manager.PortNumber, false, parameterOnlineReader.ParameterItem.Instance,
                                   ((IDsiModuleData)parameterOnlineReader.Manager).DeviceInfo.IsUnicode );
        }

        protected override Result InterpretRead( OnlineResponseMessage response, object translatorToken, out DsiOnlineFull value )
        {
            // The as cast gives null for results that are not DPI results, so only a DPI
            // ObjectStateConflict error leads to the extra read.
            var errorResult = response.Result as DpiResult;
            if ( errorResult.IsNotNull() &&
                 errorResult.ErrorCode == DpiError.ObjectStateConflict )
            {
                var parameterOnlineReader = (IDsiOnlineReadFull)Owner;
                // Reads the instance count synchronously as a UInt16. The count itself is
                // discarded, and only the read's success decides whether the retry happens.
                Result result = Connection.BasicSyncRead<UInt16>(
                    LORLEVEX.Model.DPI.Diagnostics.DiagnosticsDefinitionDpiAdapter.MessageReadNumberInstances( parameterOnlineReader.Manager.PortNumber, false ),
                    DpiParsing.TryGetUInt16 ).Result;

                if ( !result.IsSuccess() )
                {
                    // If the count read fails, the original request is added to the result's log
                    // and that failure is returned without a retry.
                    MessageHelper.AppendOriginalMessageToLog( result, response.OriginalMessage );
                    value = null;
                    return result;
                }


                object newToken;
                // Rebuilds the same read message and sends it once. The new reply replaces
                // response and goes to the base with the original token, with no further retry
                // even if it conflicts again.
                OnlineMessage msg = InitRead( out newToken );
                response = Connection.SendSyncIfValid( msg );
            }

            return base.InterpretRead( response, translatorToken, out value );
        }
    }
}
