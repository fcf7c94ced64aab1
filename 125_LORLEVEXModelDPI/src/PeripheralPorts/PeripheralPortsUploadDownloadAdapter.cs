using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
   /// <summary>
   /// Uploads and downloads the access level of each peripheral port.
   /// Written from its callers (DpiPeripheralPortsClass.Initialize), after the password adapter.
   /// </summary>
   internal class PeripheralPortsUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
   {
      public IDpiPeripheralPortsClass Manager { get; private set; }

      public PeripheralPortsUploadDownloadAdapter(IDpiPeripheralPortsClass owner)
      {
         Manager = owner;
      }

      public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
      {
         if (!Manager.IsSupported)
         {
            return 0U;
         }
         return (uint)Manager.PeripheralPorts.Count;
      }

      public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
      {
         if (!Manager.IsSupported || !recordTypes.HasFlag(RecordTypes.ConfigNvsData))
         {
            return;
         }

         var toRead = new List<Tuple<IReadable, string>>();
         foreach (IDpiPeripheralPortItem item in Manager.PeripheralPorts.Values)
         {
            DpiConfigId id = (DpiConfigId)ItemAccessLevelDpiAdapter.GetReadMessage(item.AccessLevel);
            DpiConfigDataPiece piece;
            if (data.TryGetDataPiece(id, out piece) && piece.Data.Count > 0)
            {
               item.AccessLevel.SetDataOrDefault((byte?)piece.Data.First(), SetLiveDataOptions.None, utcTimeStamp, updater);
            }
            else if (item.AccessLevel.ReadSource.IsNotNull())
            {
               toRead.Add(new Tuple<IReadable, string>(item.AccessLevel.ReadSource, item.AccessLevel.UploadingLine()));
            }
         }

         if (toRead.Count > 0)
         {
            toRead.PartialReadAllRetry(token, Manager.Connection, updater);
         }
      }

      public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
      {
         var result = new List<DpiConfigDataPieceDownload>();
         if (!Manager.IsSupported)
         {
            return result;
         }
         foreach (IDpiPeripheralPortItem item in Manager.PeripheralPorts.Values)
         {
            DpiConfigId id = (DpiConfigId)ItemAccessLevelDpiAdapter.GetReadMessage(item.AccessLevel);
            Datum<byte> value = item.AccessLevel.Data;
            if (includeDefaultData || value.Value != item.AccessLevel.Default.Value || requiredData.Contains(id))
            {
               result.Add(new DpiConfigDataPieceDownload(id, new byte[] { value.Value }, item.AccessLevel.WritingLine(),
                  item.AccessLevel.ErrorWritingHeader(), item.AccessLevel.ErrorWritingMessage(value.String)));
            }
         }
         return result;
      }

      public uint GetDownloadRatio(IDataManager target, RecordInfo data)
      {
         var manager = (IDpiPeripheralPortsClass)target;
         return manager.IsSupported ? (uint)manager.PeripheralPorts.Count : 0U;
      }

      public void Download(TaskToken token, IDataManager target, RecordInfo data)
      {
         var portData = (PeripheralPortsLiveData)data;
         var manager = (IDpiPeripheralPortsClass)target;
         int done = 0;
         foreach (PeripheralPortLiveItemData item in portData.PeripheralPorts.Values)
         {
            IDpiPeripheralPortItem port;
            // Null access levels were cleared by RemoveIdenticalInformation and are not written.
            if (item.AccessLevel.HasValue && manager.PeripheralPorts.TryGetValue(item.Instance, out port))
            {
               port.AccessLevel.WriteSource.WriteRetry(token, item.AccessLevel.Value);
            }
            token.Progress.Report((float)(++done) / Math.Max(1, portData.PeripheralPorts.Count));
         }
         token.Progress.Report(1.0);
      }
   }
}
