using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
   /// <summary>
   /// Uploads and downloads the time object's configuration: the active time zone id, the custom
   /// time zone rules and the clock option bits of each timer.
   /// Written from its callers (DpiTimeClass), after the password adapter.
   /// </summary>
   internal class TimeUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
   {
      public IDpiTimeClass Manager { get; private set; }

      public TimeUploadDownloadAdapter(IDpiTimeClass owner)
      {
         Manager = owner;
      }

      public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
      {
         if (!Manager.IsSupported)
         {
            return 0U;
         }
         return (uint)(2 + Manager.Timers.Count);
      }

      public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
      {
         if (!Manager.IsSupported || !recordTypes.HasFlag(RecordTypes.ConfigNvsData))
         {
            return;
         }

         var toRead = new List<Tuple<IReadable, string>>();
         byte port = Manager.Port.Number;
         bool isVirtual = Manager.IsVirtualDevice;
         DpiConfigDataPiece piece;
         int offset;

         if (Manager.IsTimeZonesSupported)
         {
            offset = 0;
            ushort zoneId;
            if (data.TryGetDataPiece((DpiConfigId)ActiveTimeZoneIDDpiAdapter.GetReadMessage(port, isVirtual), out piece)
               && ActiveTimeZoneIDDpiAdapter.TryParseData(piece.Data.ToArray(), ref offset, out zoneId).IsSuccess())
            {
               Manager.ActiveTimeZoneID.SetDataOrDefault((ushort?)zoneId, SetLiveDataOptions.None, utcTimeStamp, updater);
            }
            else
            {
               AddRead(toRead, Manager.ActiveTimeZoneID);
            }

            offset = 0;
            DpiTimeZoneData zoneData;
            if (data.TryGetDataPiece((DpiConfigId)CustomTimeZoneDataDpiAdapter.GetReadMessage(port, isVirtual), out piece)
               && CustomTimeZoneDataDpiAdapter.TryParseData(piece.Data.ToArray(), ref offset, out zoneData).IsSuccess())
            {
               Manager.CustomTimeZoneData.SetDataOrDefault((DpiTimeZoneData?)zoneData, SetLiveDataOptions.None, utcTimeStamp, updater);
            }
            else
            {
               AddRead(toRead, Manager.CustomTimeZoneData);
            }
         }

         foreach (IDpiTimerItem timer in Manager.Timers)
         {
            offset = 0;
            DpiClockOptionsEnableOptions options;
            if (data.TryGetDataPiece((DpiConfigId)TimerClockOptionsEnableDpiAdapter.GetReadMessage(port, isVirtual, timer.TimerInstance), out piece)
               && TimerClockOptionsEnableDpiAdapter.TryParseData(piece.Data.ToArray(), ref offset, out options).IsSuccess())
            {
               timer.ClockOptionsEnable.SetDataOrDefault((DpiClockOptionsEnableOptions?)options, SetLiveDataOptions.None, utcTimeStamp, updater);
            }
            else
            {
               AddRead(toRead, timer.ClockOptionsEnable);
            }
         }

         if (toRead.Count > 0)
         {
            toRead.PartialReadAllRetry(token, Manager.Connection, updater);
         }
      }

      private static void AddRead<T>(List<Tuple<IReadable, string>> toRead, IWritableData<T> value)
      {
         if (value.ReadSource.IsNotNull())
         {
            toRead.Add(new Tuple<IReadable, string>(value.ReadSource, value.UploadingLine()));
         }
      }

      public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
      {
         var result = new List<DpiConfigDataPieceDownload>();
         if (!Manager.IsSupported)
         {
            return result;
         }
         byte port = Manager.Port.Number;
         bool isVirtual = Manager.IsVirtualDevice;

         // A time zone kept outside the configuration blocks is written by Download instead.
         if (Manager.IsTimeZonesSupported && !Manager.DownloadTimezoneOutsideOfConfigBlocks)
         {
            Add(result, requiredData, includeDefaultData, (DpiConfigId)ActiveTimeZoneIDDpiAdapter.GetReadMessage(port, isVirtual),
               Manager.ActiveTimeZoneID, ActiveTimeZoneIDDpiAdapter.GetBytes);
            Add(result, requiredData, includeDefaultData, (DpiConfigId)CustomTimeZoneDataDpiAdapter.GetReadMessage(port, isVirtual),
               Manager.CustomTimeZoneData, CustomTimeZoneDataDpiAdapter.GetBytes);
         }
         foreach (IDpiTimerItem timer in Manager.Timers)
         {
            Add(result, requiredData, includeDefaultData, (DpiConfigId)TimerClockOptionsEnableDpiAdapter.GetReadMessage(port, isVirtual, timer.TimerInstance),
               timer.ClockOptionsEnable, TimerClockOptionsEnableDpiAdapter.GetBytes);
         }
         return result;
      }

      private static void Add<T>(List<DpiConfigDataPieceDownload> result, DpiConfigParsedData requiredData, bool includeDefaultData,
         DpiConfigId id, IWritableData<T> item, Func<T, byte[]> getBytes)
      {
         Datum<T> value = item.Data;
         if (includeDefaultData || !EqualityComparer<T>.Default.Equals(value.Value, item.Default.Value) || requiredData.Contains(id))
         {
            result.Add(new DpiConfigDataPieceDownload(id, getBytes(value.Value), item.WritingLine(), item.ErrorWritingHeader(),
               item.ErrorWritingMessage(value.String)));
         }
      }

      public uint GetDownloadRatio(IDataManager target, RecordInfo data)
      {
         var manager = (IDpiTimeClass)target;
         return manager.IsSupported ? (uint)(2 + manager.Timers.Count) : 0U;
      }

      public void Download(TaskToken token, IDataManager target, RecordInfo data)
      {
         var timeData = (TimeLiveData)data;
         var manager = (IDpiTimeClass)target;

         // Null values were cleared by RemoveIdenticalInformation and are not written.
         if (timeData.ActiveTimeZoneID.HasValue)
         {
            manager.ActiveTimeZoneID.WriteSource.WriteRetry(token, timeData.ActiveTimeZoneID.Value);
         }
         if (timeData.CustomTimeZoneData.HasValue)
         {
            manager.CustomTimeZoneData.WriteSource.WriteRetry(token, timeData.CustomTimeZoneData.Value);
         }
         token.Progress.Report(0.5);
         for (int i = 0; i < manager.Timers.Count && i < timeData.TimerValues.Count; i++)
         {
            var options = timeData.TimerValues[i].ClockOptionsEnable;
            if (options.HasValue)
            {
               manager.Timers[i].ClockOptionsEnable.WriteSource.WriteRetry(token, options.Value);
            }
         }
         token.Progress.Report(1.0);
      }
   }
}
