/*
 * Reads a DSI node back from the device port by port, calling each port's upload adapter with
 * record types chosen from the caller's options. The token is first split into one outer share,
 * which is split again by port using the same weights as the download. BeginRead runs the same
 * upload as a long task and hands the outcome to a callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Node
{
    class DsiUploadNode : IDsiUploadNode, ILongReadable, IReadable
    {
        private IDsiNode m_owner;

        public DsiUploadNode(IDsiNode owner)
        {
            m_owner = owner;
        }

        public IDsiNode Manager
        {
            get { return m_owner; }
        }

        private void PerformUpload(TaskToken token, DsiUploadDataOptions dsiUploadDataOptions)
        {
            var progress = new List<uint>();
            var modules = Manager.Ports;

            var progressSteps = new List<uint>();
            var ports = new List<byte>();
            progressSteps.Add(100);
            var outerSplitter = token.Split(progressSteps);
            progressSteps.Clear();
            var isMultidrive = m_owner.IsMultiDrive;
            foreach (var p in modules.Keys)
            {
                if (isMultidrive)
                {
                    progressSteps.Add(p == (byte)5u ? 20u : 100u);
                }
                else
                {
                    progressSteps.Add(p == (byte)0u ? 100u : 20u);
                }
                ports.Add(p);
            }

            var innerSplitter = outerSplitter[0].Split(progressSteps);
            byte port;
            RecordTypes recordType = 0;
            // ConfigData asks for NVS configuration plus all live data, and NonConfigData asks for
            // volatile data. With neither flag the record type stays 0, and each port is still
            // called.
            if (dsiUploadDataOptions.HasFlag(DsiUploadDataOptions.ConfigData))
            {
                recordType |= (RecordTypes.ConfigNvsData | RecordTypes.AllLiveData);
            }
            if (dsiUploadDataOptions.HasFlag(DsiUploadDataOptions.NonConfigData))
            {
                recordType |= RecordTypes.VolatileData;
            }

            for (int i = 0; i < ports.Count; i++)
            {
                token.ThrowIfEnding();
                port = ports[i];
                var mod = modules[port];
                // Debug.Assert fires only in debug builds; otherwise the port's share is just
                // marked done.
                if (!mod.Data.TryGetValue<IDsiDeviceInfoClass>(out var device))
                {
                    Debug.Assert(false, "Trying to upload port that doesn't have IDsiDeviceInfoClass");
                    innerSplitter[i].Progress.Report(1.0, string.Empty);
                    continue;
                }

                device.UploadPort.Read(innerSplitter[i], recordType);
            }
        }

        public void Read(TaskToken token, DsiUploadDataOptions options)
        {
            PerformUpload(token, options);
        }
        
        /// <summary>
        /// The updater is not used; this overload always uploads configuration data.
        /// </summary>
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            PerformUpload(token, DsiUploadDataOptions.ConfigData);
        }
        
        public uint MessageRatio
        {
            get { return 80 * 10; }
        }
        
        /// <summary>
        /// A null callback is rejected before any work starts. Read runs as a long task on a new
        /// token, and its outcome is wrapped in a Response with userToken, the updater and the
        /// current UTC time. The token is disposed only after the callback returns. Because the
        /// method is async void, callers cannot await it and learn of completion only through the
        /// callback.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            if (callback.IsNull())
            {
                throw new ArgumentNullException(nameof(callback));
            }

            using (var t = new TaskToken())
            {
                var result = await LongTask.StartAction<UpdatedDataSet>(Read, t, updater).AsResult(false);
                var r = new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow);
                callback.Invoke(r);
            }
        }
    }
}
