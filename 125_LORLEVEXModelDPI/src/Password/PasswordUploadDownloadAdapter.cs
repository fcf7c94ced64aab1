using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// An adapter for Uploading and Downloading datum of the password add-in.
   /// </summary>
   internal class PasswordUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
   {
      /// <summary>
      /// Gets the manager.
      /// </summary>
      /// <value>The manager.</value>
      public IDpiPasswordClass Manager { get; private set; }

      /// <summary>
      /// Initializes a new instance of the <see cref="PasswordUploadDownloadAdapter"/> class.
      /// </summary>
      /// <param name="owner">The owner.</param>
      public PasswordUploadDownloadAdapter(IDpiPasswordClass owner)
      {
         Manager = owner;
      }

      /// <summary>
      /// Gets the upload load ratio.
      /// </summary>
      /// <param name="token">The token.</param>
      /// <param name="recordTypes">The record types.</param>
      /// <param name="blocksWillBeProvided">An optical value that indicates if the blocks will be provided by other upload adapters.</param>
      /// <returns>An approximate number of units usable for reporting.</returns>
      public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
      {
         if (!Manager.IsSupported)
         {
            return 0U;
         }
         // Each password item counts as one unit of upload work.
         return (uint)(0 + Manager.Items.Count);
      }

      /// <summary>
      /// Uploads the specified record types.
      /// </summary>
      /// <param name="token">The token.</param>
      /// <param name="recordTypes">The record types.</param>
      /// <param name="data">The currently available data track values.</param>
      /// <param name="utcTimeStamp">The UTC time stamp that all the retrieved values should match.  This is in UTC time.</param>
      /// <param name="updater">The updated data set.</param>      
      public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
      {
         if (!Manager.IsSupported)
         {
            return;
         }
         // The record is marked Live before items are added, because only live data is prepared
         // below.
         PasswordLiveData value = new PasswordLiveData() { RecordType = RecordTypes.ConfigNvsData };
         List<Tuple<IReadable, string>> toRead = new List<Tuple<IReadable, string>>();

         if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
         {
            PrepPasswords(data, value, toRead);
         }

         // An empty record is not pushed to the manager. Passwords that still need reading are
         // read afterwards.
         if (recordTypes.HasFlag(RecordTypes.ConfigNvsData) && (!value.Equals(new PasswordLiveData())))
         {
            Manager.SetLiveData(value, SetLiveDataOptions.None, utcTimeStamp, updater);
         }

         if (toRead.Count > 0)
         {
            // Values missing from the parsed configuration are read from the device one at a time,
            // with retry.
            toRead.PartialReadAllRetry(token, Manager.Connection, updater);
         }
      }

      /// <summary>
      /// Preps the passwords.
      /// </summary>
      /// <param name="data">The parsed data.</param>
      /// <param name="liveData">The live data.</param>
      /// <param name="toRead">To read.</param>
      private void PrepPasswords(DpiConfigParsedData data, PasswordLiveData liveData, List<Tuple<IReadable, string>> toRead)
      {
         for (int i = 0; i < Manager.Items.Count; i++)
         {
            IDpiPasswordItem item = Manager.Items[i];
            // The read message is cast to its config id. That id is the key for finding this item
            // in the parsed configuration.
            DpiConfigId id = (DpiConfigId)PasswordValueDpiAdapter.GetReadMessage(Manager.Port.Number, Manager.IsVirtualDevice, item.Instance);
            DpiConfigDataPiece piece;
            if (data.TryGetDataPiece(id, out piece))
            {
               PasswordLiveItemData value = new PasswordLiveItemData();

               int offset = 0;
               ushort invalue;
               // If the data cannot be parsed, an exception is thrown and the upload stops.
               PasswordValueDpiAdapter.TryParseData(piece.Data.ToArray(), ref offset, out invalue).ThrowIfNotSuccess();

               value.Password = invalue;
               liveData.Passwords.Add(value);
            }
            else
            {
               var toUpload = Manager.Items[i].Value;
               // An empty entry keeps this item's slot in liveData, so later slots stay aligned.
               liveData.Passwords.Add(new PasswordLiveItemData());
               // An item with no read source is not read.
               if (toUpload.ReadSource.IsNotNull())
               {
                  toRead.Add(new Tuple<IReadable, string>(toUpload.ReadSource, toUpload.UploadingLine()));
               }
            }
         }
      }

      /// <summary>
      /// Gets the data which must be downloaded.
      /// </summary>      
      /// <param name="requiredData">Any required data which must be included.</param>
      /// <param name="includeDefaultData">if set to <c>true</c> [include default datum].</param>
      /// <returns>A list of the data pieces which will be download.</returns>
      public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
      {
         var result = new List<DpiConfigDataPieceDownload>();
         foreach (var item in Manager.Items)
         {
            DpiConfigId id = (DpiConfigId)PasswordValueDpiAdapter.GetReadMessage(Manager.Port.Number, Manager.IsVirtualDevice, item.Instance);

            Datum<ushort> itemValue = item.Value.Data;
            // An item is included if defaults are requested, if its value differs from the
            // default, or if its id is required.
            if (includeDefaultData || (itemValue.Value != item.Value.Default.Value) || requiredData.Contains(id))
            {
               // BitConverter uses the platform byte order for the ushort. On x86 this is
               // little-endian.
               byte[] data = BitConverter.GetBytes(itemValue.Value);
               result.Add(new DpiConfigDataPieceDownload(id, data, item.Value.WritingLine(), item.Value.ErrorWritingHeader(), item.Value.ErrorWritingMessage(itemValue.String)));
            }
         }
         return result;
      }

      #region IDownloadAdapter Members

      /// <summary>
      /// Gets the download ratio.
      /// </summary>
      /// <param name="target">The target.</param>
      /// <param name="data">The data.</param>
      /// <returns>The approximate ratio usable for reporting.</returns>
      public uint GetDownloadRatio(IDataManager target, RecordInfo data)
      {
         PasswordLiveData passData = (PasswordLiveData)data;
         IDpiPasswordClass manager = (IDpiPasswordClass)target;

         if (!manager.IsSupported)
         {
            return 0U;
         }

         // Each item counts as one unit of download progress.
         return (uint)manager.Items.Count;
      }

      /// <summary>
      /// Downloads the specified record to the device.
      /// </summary>
      /// <param name="token">The token.</param>
      /// <param name="target">The target.</param>
      /// <param name="data">The data.</param>
      public void Download(TaskToken token, IDataManager target, RecordInfo data)
      {
         PasswordLiveData passData = (PasswordLiveData)data;
         IDpiPasswordClass manager = (IDpiPasswordClass)target;

         // Indexing passData.Passwords with the manager's item count assumes there are at least as
         // many passwords as items. A shorter list throws.
         for (int i = 0; i < manager.Items.Count; i++)
         {
            // Null passwords are skipped, because RemoveIdenticalInformation clears values that
            // match.
            if (passData.Passwords[i].Password.IsNotNull())
            {
               manager.Items[i].Value.WriteSource.WriteRetry(token, passData.Passwords[i].Password.Value);
               // Progress is reported before the step completes, so each step reports i / count.
               // The final report below sets it to 1.
               token.Progress.Report((float)i / manager.Items.Count);
            }
         }

         token.Progress.Report(1.0);
      }

      #endregion
   }
}
