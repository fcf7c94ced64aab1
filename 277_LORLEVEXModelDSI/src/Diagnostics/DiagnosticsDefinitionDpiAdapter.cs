/*
 * Hooks the DPI parameter-definition loading of the parameters adapter onto diagnostic items. It
 * supplies a load ratio and the set-up and invalid-type texts. It sends the instance-count and
 * offline-full read messages through the DPI diagnostics helpers, passing false as their second
 * argument. Offline-full records are parsed with the diagnostics online-full parser.
 */
using System;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.DSI.Diagnostics
{
    public class DiagnosticsDefinitionDpiAdapter : LORLEVEX.Model.DSI.Parameters.ParametersDefinitionDpiAdapter
    {
        /// <summary>
        /// Returns null, so no load is done, when the definition record is already at
        /// DsiModuleData.Version1 or newer, or when the owner reports it is unsupported. Otherwise
        /// it returns a fixed weight of 70. The owner must implement IDsiDiagnosticsClass, or the
        /// cast throws.
        /// </summary>
        public override uint? GetLoadRatio( IDataManager owner, RecordInfo definitionData )
        {
            if ( definitionData.Version >= DsiModuleData.Version1 )
            {
                return null;
            }
            if ( !((IDsiDiagnosticsClass)owner).IsSupported )
            {
                return null;
            }
            return 70u;
        }

        protected override String SettingUpParText()
        {
            return Properties.Resources.SettingUpDiagnostic;
        }

        protected override DpiMessage MessageReadNumberInstances( Byte portNumber )
        {
            return LORLEVEX.Model.DPI.Diagnostics.DiagnosticsDefinitionDpiAdapter.MessageReadNumberInstances( portNumber, false );
        }

        protected override DpiMessage MessageReadOfflineFull( Byte portNumber, UInt16 parameterNumber, Boolean isUnicode )
        {
            return LORLEVEX.Model.DPI.Diagnostics.DiagnosticsOnlineFullDpiAdapter.GetReadMessage( portNumber, false, parameterNumber, isUnicode );
        }

        /// <summary>
        /// The helper takes isUnicode before the ref start index, unlike this override, so the
        /// arguments are reordered here.
        /// </summary>
        protected override Result TryParseOfflineFull( Byte[] data, ref Int32 startIndex, Boolean isUnicode, out DsiOnlineFull offlineFull )
        {
            return DiagnosticsOnlineFullDpiAdapter.TryParseData( data, isUnicode, ref startIndex, out offlineFull );
        }

        protected override String InvalidParamType()
        {
            return Properties.Resources.DiagnosticInvalid_Message;
        }
    }
}
