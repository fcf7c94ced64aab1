/*
 * Links an address-source value to the single DSI parameter that its owner holds. BeginRead and
 * BeginWrite pass through to that parameter's read and write sources. ReadValue sends a DPI read
 * itself and turns the raw 16-bit reply into an AddressSource using the owner's lookup table.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.DSI.Router
{
    class DsiAddressSourceValueProxyAdapter : IReadable, IWritable<AddressSource>
    {
        IStdDriveAddressSourceValue m_owner;

        public DsiAddressSourceValueProxyAdapter(IStdDriveAddressSourceValue owner)
        {
            this.m_owner = owner;
        }

        public void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            IDsiParameterItem parameter = (IDsiParameterItem)m_owner.Parameter;
            parameter.InternalValue.ReadSource.BeginRead(updater, userToken, callback);
        }

        public AddressSource ReadValue(TaskToken token)
        {
            IDsiParameterInternalValue parameter = ((IDsiParameterItem)m_owner.Parameter).InternalValue;
            // Diagnostics parameters need a diagnostics read message addressed by port number and
            // instance, while ordinary parameters use the standard parameter read message.
            var message = parameter.Manager.IsDiagnostics ?
                    DPI.Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(m_owner.Manager.PortNumber, false, parameter.ParameterItem.Instance) :
                    ParametersValueDpiAdapter.GetReadMessage(parameter);
            var value = token.TryResponse<IConnection, DpiMessage, DPI.DpiExtensions.TryParseDel<UInt16>, UInt16>(DPI.DpiExtensions.BasicSyncRead<UInt16>, m_owner.Manager.Connection, message, ParametersValueDpiAdapter.TryParseData);
            AddressSource result;
            // If the raw number has no entry in the table, TryGetValue leaves result at the
            // default AddressSource instead of failing.
            m_owner.ParameterValueToSource.TryGetValue((UInt16)value, out result);
            return result;
        }

        public void BeginWrite(AddressSource value, object userToken, Action<Response> callback)
        {
            IDsiParameterItem parameter = (IDsiParameterItem)m_owner.Parameter;
            UInt16 address;
            // A source with no table entry leaves address at 0, so that raw value is converted and
            // written.
            m_owner.SourceToParameterValue.TryGetValue(value, out address);
            parameter.InternalValue.WriteSource.BeginWrite(parameter.GetInternalValue(address), userToken, callback);
        }
    }
}
