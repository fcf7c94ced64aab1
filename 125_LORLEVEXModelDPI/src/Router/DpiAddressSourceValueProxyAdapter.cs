/*
 * Presents an owner's address-source setting as a readable and writable AddressSource by mapping
 * between that value and the raw number held in a DPI basic parameter. BeginRead passes straight
 * through to the parameter's own read source. ReadValue sends a synchronous DPI read and looks the
 * reply up in the owner's ParameterValueToSource table. BeginWrite looks the value up in
 * SourceToParameterValue and hands the number to the parameter's write source. Each path casts the
 * owner's Parameter to IDpiBasicParameterItem.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
namespace LORLEVEX.Model.DPI.Router
{
    class DpiAddressSourceValueProxyAdapter : IReadable, IWritable<AddressSource>
    {
        public DpiAddressSourceValueProxyAdapter(IStdDriveAddressSourceValue owner)
        {
            m_owner = owner;
        }
        private IStdDriveAddressSourceValue m_owner;

        /// <summary>
        /// The callback gets the updated data set from the parameter's read source, not a
        /// translated AddressSource.
        /// </summary>
        public void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            ((IDpiBasicParameterItem)m_owner.Parameter).InternalValue.ReadSource.BeginRead(updater, userToken, callback);
        }

        public AddressSource ReadValue(TaskToken token)
        {
            IDpiBasicParameterItem p = (IDpiBasicParameterItem)m_owner.Parameter;
            DpiMessage msg;
            // A parameter whose manager is an IDpiParametersClass gets a parameter read message.
            // Any other parameter gets a diagnostics message built from the owner's port number,
            // virtual-device flag and the parameter instance, so its Manager must implement both
            // IStdDriveModuleData and IDpiModuleData.
            if (p.Manager is IDpiParametersClass) { msg = ParametersValueDpiAdapter.GetReadMessage(p); }
            else { msg = Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(((IStdDriveModuleData)m_owner.Manager).PortNumber, ((IDpiModuleData)m_owner.Manager).IsVirtualDevice, p.Instance); }
            UInt32 parValue = token.TryResponse<IConnection, DpiMessage, DpiExtensions.TryParseDel<UInt32>, UInt32>(DpiExtensions.BasicSyncRead<UInt32>, m_owner.Manager.Connection, msg, ParametersValueDpiAdapter.TryParseData);
            AddressSource result;
            // The UInt32 reply is cut to its low 16 bits before lookup, so 0x10002 is looked up as
            // 2. A number missing from the table leaves result at default(AddressSource), and that
            // value is returned.
            m_owner.ParameterValueToSource.TryGetValue((UInt16)parValue, out result);
            return result;
        }

        public void BeginWrite(AddressSource value, Object userToken, Action<Response> callback)
        {
            IDpiBasicParameterItem p = (IDpiBasicParameterItem)m_owner.Parameter;
            UInt16 parValue;
            // A source missing from the table leaves parValue at 0, so 0 is what gets written.
            m_owner.SourceToParameterValue.TryGetValue(value, out parValue);
            p.InternalValue.WriteSource.BeginWrite(p.GetInternalValue((UInt32)parValue), userToken, callback);
        }
    }
}
