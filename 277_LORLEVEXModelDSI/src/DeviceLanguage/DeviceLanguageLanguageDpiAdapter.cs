/*
 * reads the device language over DPI by handing both halves of the read to the DPI-layer adapter
 * of the same name: InitRead builds the request for the port of the owning language class, and
 * TryParseData decodes the reply bytes into a StdDriveLanguage. Neither step needs a token, so
 * InitRead sets it to null and TryParseData ignores it.
 */
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DpiModel = LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    internal class DeviceLanguageLanguageDpiAdapter : DpiItemTranslator<StdDriveLanguage>
    {
        public DeviceLanguageLanguageDpiAdapter(IDsiLanguageValue owner, IConnection connection)
            : base(owner, connection) 
        { 
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out StdDriveLanguage value)
        {
            return DPI.DeviceLanguage.DeviceLanguageLanguageDpiAdapter.TryParseData(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;

            // the owner's Manager must be an IDsiDeviceLanguageClass, because the request is
            // addressed to its PortNumber; any other manager type throws InvalidCastException.
            var parent = (IDsiDeviceLanguageClass)this.Owner.Manager;

            return DPI.DeviceLanguage.DeviceLanguageLanguageDpiAdapter.GetReadMessage(parent.PortNumber, false);
        }
    }
    
}
