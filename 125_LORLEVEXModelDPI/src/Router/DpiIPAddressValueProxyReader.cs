/*
 * Reads and writes an IPv4 address spread over the owner's list of DPI basic parameters, one byte
 * per parameter. BeginRead and BeginWrite run Read and Write as long tasks under a fresh TaskToken
 * and report the outcome through the caller's callback. ReadValue and Write do the per-parameter
 * synchronous work on the owner's connection. GetDownload turns an address into configuration
 * download pieces for the same four parameters without talking to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    class DpiIPAddressValueProxyReader : ILongReadable, ILongWritable<IPv4Address>, IWritable<IPv4Address>
    {
        public DpiIPAddressValueProxyReader(IStdDriveIpAddressValue owner)
        {
            m_owner = owner;
        }
        private IStdDriveIpAddressValue m_owner;

        /// <summary>
        /// The method is async void, so the caller gets no task to await; completion is signalled
        /// only by the callback. The callback receives the awaited Result, the same updater
        /// instance and a UTC timestamp, and the token is disposed only after the callback returns.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            using (TaskToken token = new TaskToken())
            {
                Result result = await LongTask.AsResult(LongTask.StartAction<UpdatedDataSet>(Read, token, updater), false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // All parameters' read sources are read in one partial read with retry, and updater is
            // filled with the replies.
            DataExtensions.PartialReadAllRetry(m_owner.Parameters.Cast<IDpiBasicParameterItem>().Select(i => i.InternalValue.ReadSource), token, m_owner.Manager.Connection, updater);
        }

        public IPv4Address ReadValue(TaskToken token)
        {
            List<Byte> address = new List<Byte>();
            // The loop runs over Parameters.Count, not a fixed four, and appends the bytes in list
            // order, so IPv4Address receives as many bytes as there are parameters.
            for (Int32 i = 0; i < m_owner.Parameters.Count; i++)
            {
                IDpiBasicParameterItem param = (IDpiBasicParameterItem)m_owner.Parameters[i];
                DpiMessage msg;
                if (param.Manager is IDpiParametersClass) { msg = ParametersValueDpiAdapter.GetReadMessage(param); }
                else { msg = Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(((IStdDriveModuleData)m_owner.Manager).PortNumber, ((IDpiModuleData)m_owner.Manager).IsVirtualDevice, param.Instance); }
                // Casting the UInt32 reply to Byte keeps only its low 8 bits; for example, 0x1C0
                // becomes 0xC0 (192).
                Byte value = (Byte)token.TryResponse<IConnection, DpiMessage, DpiExtensions.TryParseDel<UInt32>, UInt32>(DpiExtensions.BasicSyncRead<UInt32>, m_owner.Manager.Connection, msg, ParametersValueDpiAdapter.TryParseData);
                address.Add(value);
            }
            return new IPv4Address(address);
        }

        public void Write(TaskToken token, IPv4Address value)
        {
            // Exactly four writes are made, pairing value[i] with Parameters[i], so Parameters
            // needs at least four entries. Each write is synchronous and its Result is passed to
            // token.ThrowIfEnding before the next write starts.
            for (Int32 i = 0; i < 4; i++)
            {
                IDpiBasicParameterItem param = (IDpiBasicParameterItem)m_owner.Parameters[i];
                DpiParameterData data = param.GetInternalValue(value[i]);
                Result result = DataExtensions.SynchronousWrite(param.InternalValue.WriteSource, data);
                token.ThrowIfEnding(result);
            }
        }

        public async void BeginWrite(IPv4Address value, Object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            using (TaskToken token = new TaskToken())
            {
                Result result = await LongTask.AsResult(LongTask.StartAction<IPv4Address>(Write, token, value), false);
                callback(new Response(userToken, result, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Reports four messages per value, matching the four parameters that Write and GetDownload
        /// touch.
        /// </summary>
        public UInt32 MessageRatio
        {
            get { return (UInt32)4; }
        }

        public static List<DpiConfigDataPieceDownload> GetDownload(IStdDriveIpAddressValue address, IPv4Address value)
        {
            List<DpiConfigDataPieceDownload> result = new List<DpiConfigDataPieceDownload>();
            // IP Address instance 0 is mapped to byte 3.
            Byte[] array = value.ToArray();
            List<IDpiBasicParameterItem> param = address.Parameters.Cast<IDpiBasicParameterItem>().ToList();
            for (Int32 i = 0; i < 4; i++)
            {
                IDpiBasicParameterItem par = param[i];
                // Bytes are taken in reverse order: parameter 0 gets array[3] and parameter 3 gets
                // array[0].
                DpiParameterData data = par.GetInternalValue(array[3 - i]);
                // Each piece's config id comes from a read message built for port 0, not virtual,
                // using the parameter instance. The piece carries the bytes to write, the owner's
                // downloading line and error header, and an error message built from the address
                // text.
                result.Add(new DpiConfigDataPieceDownload((DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(0, false, par.Instance),
                    data.GetBytesToWrite(),
                    address.DownloadingLine(),
                    address.ErrorWritingHeader(),
                    address.ErrorWritingMessage(value.ToString())));
            }
            return result;
        }
    }
}
