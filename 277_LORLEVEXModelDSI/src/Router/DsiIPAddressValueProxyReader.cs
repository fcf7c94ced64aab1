/*
 * Presents an IPv4 address that a DSI device stores as separate parameters, one per octet. The
 * asynchronous BeginRead and BeginWrite run the synchronous Read and Write on a long task with a
 * fresh TaskToken. Each then reports the outcome through the caller's callback and disposes the
 * token. ReadValue and Write walk the owner's parameter list by index. GetDownload builds
 * configuration download pieces for the first four parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Router
{
    class DsiIPAddressValueProxyReader : ILongReadable, ILongWritable<IPv4Address>
    {
        IStdDriveIpAddressValue m_owner;

        public DsiIPAddressValueProxyReader(IStdDriveIpAddressValue owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// As an async void method, this returns to the caller at the first await, so the outcome
        /// arrives only through the callback; the finally block disposes the token even if the
        /// callback throws.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            TaskToken token = new TaskToken();
            Result result;
            
            try
            {
                result = await LongTask.StartAction<UpdatedDataSet>(Read, token, updater).AsResult(false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
            finally
            {
                token.Dispose();
            }
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // Each octet parameter contributes its read source, and PartialReadAllRetry reads them
            // together over the owner's connection into the same updater.
            IEnumerable<IReadable> sources = m_owner.Parameters.Cast<IDsiParameterItem>().Select(i => i.InternalValue.ReadSource);
            sources.PartialReadAllRetry(token, m_owner.Manager.Connection, updater);
        }

        public IPv4Address ReadValue(TaskToken token)
        {
            List<byte> ipBytes = new List<byte>();
            // The loop runs over every parameter in the owner's list rather than a fixed four, so
            // the number of bytes passed to IPv4Address follows the list length.
            for (int i = 0; i < m_owner.Parameters.Count; i++)
            {
                var intShort = ((IDsiParameterItem)m_owner.Parameters[i]).InternalValue;
                var message = intShort.Manager.IsDiagnostics ?
                    DPI.Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(m_owner.Manager.PortNumber, false, intShort.ParameterItem.Instance) :
                    ParametersValueDpiAdapter.GetReadMessage(intShort);
                // The cast keeps only the low byte of the 16-bit reply, so a reply of 0x01C0
                // becomes 0xC0.
                var data = (byte)token.TryResponse<IConnection, DpiMessage, DPI.DpiExtensions.TryParseDel<UInt16>, UInt16>(DPI.DpiExtensions.BasicSyncRead<UInt16>, m_owner.Manager.Connection, message, ParametersValueDpiAdapter.TryParseData);
                ipBytes.Add(data);
            }
            return new IPv4Address(ipBytes);
        }

        public async void BeginWrite(IPv4Address value, object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            TaskToken token = new TaskToken();
            Result result;

            try
            {
                result = await LongTask.StartAction<IPv4Address>(Write, token, value).AsResult(false);
                callback(new Response(userToken, result, DateTime.UtcNow));
            }
            finally
            {
                token.Dispose();
            }
        }

        public void Write(TaskToken token, IPv4Address value)
        {
            // Exactly four parameters are written, with parameter i receiving value[i]. Each write
            // is synchronous, and its result goes to token.ThrowIfEnding before the next octet is
            // written.
            for (int i = 0; i < 4; i++)
            {
                var par = (IDsiParameterItem)m_owner.Parameters[i];
                var internalValue = par.GetInternalValue(value[i]);
                Result result = par.InternalValue.WriteSource.SynchronousWrite(internalValue);
                token.ThrowIfEnding(result);
            }
        }

        public uint MessageRatio
        {
            get
            {
                // Matches the four octet parameters that Read and Write touch.
                return 4;
            }
        }

        public static List<DPI.Config.DpiConfigDataPieceDownload> GetDownload(IStdDriveIpAddressValue address, IPv4Address value)
        {
            List<DPI.Config.DpiConfigDataPieceDownload> results = new List<DPI.Config.DpiConfigDataPieceDownload>();
            byte[] ipBytes = value.ToArray();
            List<IDsiParameterItem> parameters = address.Parameters.Cast<IDsiParameterItem>().ToList();
            for (int i = 0; i < 4; i++)
            {
                IDsiParameterItem par = parameters[i];
                // Octets are taken in reverse order: if ToArray yields [a, b, c, d], parameter 0
                // receives d and parameter 3 receives a.
                DsiInternalValue internalValue = par.GetInternalValue(ipBytes[3 - i]);
                // Each piece pairs the parameter's read message, cast to a configuration id, with
                // the bytes of its 16-bit internal value, plus the owner's progress line and error
                // texts that name the whole address.
                results.Add(new DPI.Config.DpiConfigDataPieceDownload(
                    (DPI.Config.DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(par.InternalValue),
                    ((ushort)internalValue.Value).GetBytes(),
                    address.DownloadingLine(),
                    address.ErrorWritingHeader(),
                    address.ErrorWritingMessage(value.ToString())));
            }

            return results;
        }
    }
}
