/*
 * Moves comm-I/O parameter values between the device and the model. Each key is resolved to a
 * device item in steps. The port is chosen first, then the real or virtual module, then the
 * parameters or diagnostics collection, and finally either the parameter's link or its internal
 * value. Upload gathers those items for every key in the manager's live data and reads them
 * together. Download writes each entry of a CommIoLiveData to its item in turn, reporting
 * progress. The load ratios, upload and download all stop early when the manager is on the virtual
 * side of a dual port, and upload and download also stop when the manager is unsupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CommIo
{
    public class CommIoUploadDownloadAdapter : IUploadAdapter, IDownloadExtraAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        #region public properties
        public IDpiCommIoClass Manager { get; private set; }
        #endregion

        #region constructor and initialization
        public CommIoUploadDownloadAdapter(IDpiCommIoClass owner)
        {
            Manager = owner;
        }
        #endregion

        #region IUploadAdapter
        /// <summary>
        /// The ratio is the number of live-data entries, defaults included, and is counted only
        /// when ConfigNvsData is requested; otherwise it is 0.
        /// </summary>
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            uint value = 0;

            if (HasProxy(Manager))
            {
                return value;
            }

            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                var data = Manager.GetLiveData(recordTypes, GetLiveDataOptions.SaveDefaultDataAlso);
                value += (uint)(data.ParameterValues.Count);
            }

            return value;
        }

        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            return new List<DpiConfigDataPieceDownload>();
        }

        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if(!Manager.IsSupported)
            {
                return;
            }

            if (HasProxy(Manager))
            {
                return;
            }

            List<IChangingData> toRead = new List<IChangingData>();

            // The keys to read come from the manager's own live data, not from the data argument.
            var newData = Manager.GetLiveData(recordTypes, GetLiveDataOptions.SaveDefaultDataAlso);

            if (newData.IsNull())
            {
                return;
            }

            foreach (var key in newData.ParameterValues.Keys)
            {
                IDpiPort port = Manager.Node.Ports[key.Port];

                IDpiModule module = key.IsVirtual ? port.Virtual : port.Real;

                IDpiBasicParametersClass collection = key.IsDiagnostic ? module.Diagnostics : module.Parameters;

                IChangingData parameter;

                if(key.IsLink)
                {
                    // Link keys read the parameter's link instead of its value; the cast requires
                    // the collection to be a full parameters class.
                    parameter = ((IDpiParametersClass)collection).Items[key.Parameter].Link;
                }
                else
                {
                    parameter = collection.Items[key.Parameter].InternalValue;
                }

                toRead.Add(parameter);
            }

            // All items are read in one retried batch after the loop, then progress is set to
            // complete.
            toRead.ReadAllRetry(token);

            token.Progress.Report(1, string.Empty);
        }
        #endregion

        #region IDownloadExtraAdapter
        public uint? GetDownloadExtraLoadRatio(bool includeDefaultData)
        {
            // No token is given; the ratio counts entries because the requested types include
            // ConfigNvsData.
            return GetUploadLoadRatio(null, RecordTypes.ConfigNvsData | RecordTypes.VolatileData, false);
        }

        public void DownloadExtraConfigData(bool includeDefaultData, TaskToken token)
        {
            // Options start empty, so default-valued entries are downloaded only when requested.
            GetLiveDataOptions options = 0;

            if (includeDefaultData)
            {
                options |= GetLiveDataOptions.SaveDefaultDataAlso;
            }


            var data = Manager.GetLiveData(RecordTypes.ConfigNvsData, options);

            // The manager is its own download target, so the same supported and proxy checks
            // apply.
            Download(token, Manager, data);
        }
        #endregion

        #region ILiveDownloadAdapter
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            CommIoLiveData values = (CommIoLiveData)data;

            IDpiCommIoClass manager = (IDpiCommIoClass)target;

            if(!manager.IsSupported)
            {
                return 0;
            }

            if (HasProxy(manager))
            {
                return 0;
            }

            return (uint)(values.ParameterValues.Count);
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            CommIoLiveData values = (CommIoLiveData)data;
            IDpiCommIoClass manager = (IDpiCommIoClass)target;

            if (!manager.IsSupported)
            {
                return;
            }

            if (HasProxy(manager))
            {
                return;
            }

            double progress = 0;

            foreach(var val in values.ParameterValues)
            {
                IDpiPort port = manager.Node.Ports[val.Key.Port];

                IDpiModule module = val.Key.IsVirtual ? port.Virtual : port.Real;

                IDpiBasicParametersClass parameters = val.Key.IsDiagnostic ? module.Diagnostics : module.Parameters;

                IDpiBasicParameterItem parameter = parameters.Items[val.Key.Parameter];

                // Progress is the fraction done before this write. With 4 entries it reports 0,
                // 0.25, 0.5, 0.75, and then 1 after the loop. An empty record reports only 1.
                token.Progress.Report(progress / values.ParameterValues.Count, parameter.InternalValue.WritingLine());
                progress++;

                // Link values are truncated to ushort and written to the link, while other values
                // are first converted by the parameter's GetInternalValue.
                if (val.Key.IsLink)
                {
                    ((IDpiParameterItem)parameter).Link.WriteSource.WriteRetry(token, (ushort)(val.Value));
                }
                else
                {
                    parameter.InternalValue.WriteSource.WriteRetry(token, parameter.GetInternalValue(val.Value));
                }
            }

            token.Progress.Report(1, string.Empty);
        }
        #endregion

        #region public members
        /// <summary>
        /// True only when the port is dual and the owner is the very object that is the port's
        /// virtual module; the real module of a dual port, or any single port, gives false.
        /// </summary>
        public static bool HasProxy(IDpiCommunicationClass commIo)
        {
            IDpiPort port = commIo.Port;

            if (!port.IsDual)
            {
                return false;
            }

            return (commIo.Owner).RefEquals(port.Virtual);
        }


        /// <summary>
        /// Extra download messages are not offered; calling this always throws.
        /// </summary>
        public List<OnlineMessage> GetExtraDownload(bool includeDefaultData)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
