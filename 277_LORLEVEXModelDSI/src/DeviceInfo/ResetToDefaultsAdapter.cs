/*
 * Write-only translator that makes the device load its default NVS values. Any write sends the
 * LoadDefaults NVS command to the port of the owner's manager. Reading and parsing throw
 * NotSupportedException.
 */
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class ResetToDefaultsAdapter : DpiItemWriteTranslator<bool>
    {
        public ResetToDefaultsAdapter(IDsiResetToDefaults owner, IConnection connection)
            : base(owner, connection)
        {
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value)
        {
            throw new System.NotSupportedException();
        }

        protected override OnlineMessage InitWrite(bool value, out object translatorToken)
        {
            translatorToken = null;
            IDsiResetToDefaults owner = (IDsiResetToDefaults)Owner;
            // The written value is ignored, so writing false sends the same command as writing
            // true.
            return ParametersNvsCommandDpiAdapter.GetWriteMessage(owner.Manager.PortNumber, false, NVSWriteCommand.LoadDefaults);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new System.NotSupportedException();
        }
    }
}
