/*
 * Uploads configuration records from the ports of a DPI node, sharing the caller's task token
 * across ports by weight. Both synchronous Read overloads end in PerformUpload. BeginRead runs the
 * all-ports read as a LongTask with its own token and reports the outcome through the callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core.UseComm;

namespace LORLEVEX.Model.DPI.Node
{
    class DpiUploadNode : IDpiUploadNode
    {
        IDpiNode m_owner;
        public DpiUploadNode(IDpiNode owner) { m_owner = owner; }

        public IDpiNode Manager { [DebuggerStepThrough] get { return m_owner; } }

        public void Read(TaskToken token, DpiUploadOptions options, IEnumerable<byte> ports)
        {
            UploadData data = new UploadData() { Token = token, Options = options, Ports = ports };
            PerformUpload(data);
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // This overload always reads every port of the node with DpiUploadOptions.None.
            this.Read(token, DpiUploadOptions.None, m_owner.Ports.Keys);
        }

        public uint MessageRatio
        {
            get { return 100; }
        }

        /// <summary>
        /// The null check runs before the first await, so a missing callback throws straight to the
        /// caller. The outcome, including a failure captured by AsResult(false), reaches the caller
        /// only through the callback. The token is disposed after the callback returns.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            if (callback.IsNull())
            {
                throw new ArgumentNullException(nameof(callback));
            }

            using (var token = new TaskToken())
            {
                Result result = await LongTask.StartAction<UpdatedDataSet>(this.Read, token, updater).AsResult(false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

        private void PerformUpload(UploadData uploadData)
        {
            List<uint> tokenWorkerLoad = new List<uint>();
            List<byte> ports = new List<byte>(uploadData.Ports);
            foreach (byte i in ports)
            {
                // The weights match the download path: one sub-token of 100 for port 0, and 20 for
                // any other port, plus another 20 when it is dual.
                if (i == 0)
                {
                    tokenWorkerLoad.Add(100);
                }
                else
                {
                    tokenWorkerLoad.Add(20);
                    if (this.Manager.Ports[i].IsDual)
                    {
                        tokenWorkerLoad.Add(20);
                    }
                }
            }
            IList<TaskToken> tokens = uploadData.Token.Split(tokenWorkerLoad);

            // All configuration record types are always read, and IncludeNonConfig adds volatile
            // data to that set.
            RecordTypes recordTypes = RecordTypes.AllConfig;
            if (uploadData.Options.HasFlag(DpiUploadOptions.IncludeNonConfig))
            {
                recordTypes |= RecordTypes.VolatileData;
            }

            int count = 0;
            foreach (byte i in ports)
            {
                IDpiPort port = m_owner.Ports[i];
                // Each half that is present takes the next sub-token in order, Real before
                // Virtual, and there is no cancellation check between ports.
                if (port.Real != null)
                {
                    port.Real.DeviceInfo.UploadPort.Read(tokens[count], uploadData.Options.HasFlag(DpiUploadOptions.Piecemeal), recordTypes);
                    count++;
                }
                if (port.Virtual != null)
                {
                    port.Virtual.DeviceInfo.UploadPort.Read(tokens[count], uploadData.Options.HasFlag(DpiUploadOptions.Piecemeal), recordTypes);
                    count++;
                }
            }
        }

        /// <summary>
        /// Bundles the Read arguments so they travel to PerformUpload as one object.
        /// </summary>
        private class UploadData
        {
            public TaskToken Token { get; set; }
            public DpiUploadOptions Options { get; set; }
            public IEnumerable<byte> Ports { get; set; }
        }
    }
}
