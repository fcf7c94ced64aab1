/*
 * Links a single byte-sized address value to the one DSI parameter that its owner holds. BeginRead
 * and BeginWrite pass straight through to that parameter's read and write sources. ReadValue sends
 * a DPI read itself and narrows the 16-bit reply to a byte.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.DSI.Router
{
    class DsiSingleByteAddressValueProxyWriter: IWritable<byte>, IReadable
    {
        IStdDriveByteAddressValue m_owner;

        public DsiSingleByteAddressValueProxyWriter(IStdDriveByteAddressValue owner)
        {
            this.m_owner = owner;
        }

        public void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            IDsiParameterItem parameter = (IDsiParameterItem)m_owner.Parameter;
            parameter.InternalValue.ReadSource.BeginRead(updater, userToken, callback);
        }

        public byte ReadValue(TaskToken token)
        {
            IDsiParameterInternalValue parameter = ((IDsiParameterItem)m_owner.Parameter).InternalValue;
            // Diagnostics parameters are read with a message built from the port number and
            // instance; other parameters use the ordinary parameter read message.
            var message = parameter.Manager.IsDiagnostics ?
                    DPI.Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(m_owner.Manager.PortNumber, false, parameter.ParameterItem.Instance) :
                    ParametersValueDpiAdapter.GetReadMessage(parameter);
            // The cast keeps only the low byte, so a reply of 0x01FF yields 0xFF.
            return (Byte)token.TryResponse<IConnection, DpiMessage, DPI.DpiExtensions.TryParseDel<UInt16>, UInt16>(DPI.DpiExtensions.BasicSyncRead<UInt16>, m_owner.Manager.Connection, message, ParametersValueDpiAdapter.TryParseData);
        }

        public void BeginWrite(byte value, object userToken, Action<Response> callback)
        {
            IDsiParameterItem parameter = (IDsiParameterItem)m_owner.Parameter;
            // The byte is converted to the parameter's internal representation before it is handed
            // to the write source.
            parameter.InternalValue.WriteSource.BeginWrite(parameter.GetInternalValue(value), userToken, callback);
        }
    }
}
