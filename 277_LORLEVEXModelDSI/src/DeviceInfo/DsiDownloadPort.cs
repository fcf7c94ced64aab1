/*
 * Downloads offline configuration to a DSI device port by turning pieces from registered download
 * adapters into DPI set messages and sending them one at a time over the manager's node. Write
 * either downloads one adapter's data, found by its Guid, or gathers pieces from every adapter in
 * DownloadAdapters; both routes go through PerformDownload, which reports progress per piece.
 * CipDownload wraps a full download: it compares the offline and online ADC configuration
 * signatures, and only when they differ does it open a CIP messaging connection, lock the port,
 * write, store the signature, refresh the NVS CRC and reset the port if needed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.DPI.DeviceInfo;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
  internal class DsiDownloadPort: IDsiDownloadPort  
  {
    /// <summary>
    /// Held as the concrete class, but each use casts it to an interface such as IDsiModuleData,
    /// IDataManager or IStdDriveDeviceInfoClass to reach the node, connection, catalog data and
    /// signatures.
    /// </summary>
    private DsiDeviceInfoClass m_manager;

    public DsiDownloadPort(DsiDeviceInfoClass owner)
    {
      m_manager = owner;
    }

    public IDsiDeviceInfoClass Manager
    {
      [DebuggerStepThrough]
      get
      {
        return m_manager;
      }
    }

    /// <summary>
    /// Adapters whose pieces are collected, in enumeration order, for a full download with no item
    /// Guid.
    /// </summary>
    private ISet<IDownloadAdapter> m_downloadSet = new BlockingSet<IDownloadAdapter>();
    /// <summary>
    /// Adapters keyed by the Guid of the module data they download, used only by the single-item
    /// Write overload.
    /// </summary>
    private IConcurrentOrderedDictionary<Guid, IDownloadAdapter> m_allDownloadAdapters = new BlockingOrderedDictionary<Guid, IDownloadAdapter>();

    #region IStdDriveDownloadPort Members

    IStdDriveDeviceInfoClass IStdDriveDownloadPort.Manager
    {
      [DebuggerStepThrough]
      get
      {
        return m_manager;
      }
    }

    public ISet<IDownloadAdapter> DownloadAdapters
    {
      [DebuggerStepThrough]
      get
      {
        return m_downloadSet;
      }
    }

    public IConcurrentOrderedDictionary<Guid, IDownloadAdapter> AllDownloadAdapters
    {
      [DebuggerStepThrough]
      get
      {
        return m_allDownloadAdapters;
      }
    }

    /// <summary>
    /// Writes the day to device info.
    /// </summary>
    /// <param name="token">The token.</param>
    public void Write(TaskToken token, Guid moduleDataToDownload)
    {
      //Find adapter for this item
      IDownloadAdapter adapter;
      // An unregistered Guid throws at once, before any progress is reported or anything is sent.
      if(!AllDownloadAdapters.TryGetValue(moduleDataToDownload, out adapter))
      {
        throw new ArgumentException("no adapters for item to download");
      }

      //Get the download list
      var downloadData = adapter.GetDownloadData(true);
      if(downloadData.IsNullOrEmpty())
      {
        // With nothing to send, progress is completed here so the caller's task still finishes at
        // 100%.
        token.Progress.Report(1);
        return;
      }
      // The pieces are passed in, so PerformDownload skips collecting them from DownloadAdapters.
      PerformDownload(token, false, downloadData);
    }

    public void Write(TaskToken token)
    {
      // A null piece list makes PerformDownload gather pieces from every registered adapter.
      PerformDownload(token, false, null);
      // Completes progress even when no adapter returned any pieces and the write loop never ran.
      token.Progress.Report(1);
    }

    #endregion
    

    private void PerformDownload(TaskToken token, bool resetDefaults, List<DpiConfigDataPieceDownload> pieces)
    {
      token.Progress.Report(string.Format(CultureInfo.CurrentCulture,
                                          Resources.DownloadDeviceInfo, ((IStdDriveDeviceInfoClass)Manager).DeviceDescription));

      var catalogData = ((IDsiModuleData)Manager).DeviceInfo.CatalogData;
      // A catalog flag that overrides the resetDefaults argument, so no reset is sent to devices
      // whose catalog excludes it.
      var skipResetDefaults = catalogData.ExcludeResetToDefaults;

      if(skipResetDefaults)
      {
        resetDefaults = false;
      }
        
      if(resetDefaults)
      {        
        // ThrowIfEnding stops the download here when the reset result ends the task, so no piece
        // is written over a failed reset.
        var result = Manager.ResetToDefaults.SynchronousWrite(true);
        
        //Abort if reset to defaults failed
        token.ThrowIfEnding(result);
      }

      //Write to device
      if(pieces.IsNullOrEmpty())
      {
        // After a reset, includeDefaultData is false; without one it is true, so adapters return
        // their default-valued data as well.
        pieces = GetDownloadDataPieces(!resetDefaults);
      }

      for(int i = 0; i < pieces.Count; i++)
      {
        // Each piece is written through the token, which receives WritePiece's Result, one message
        // at a time in list order.
        token.TryResult(this.WritePiece, pieces[i]);
        
        // Progress rises by equal steps per piece; with 4 pieces it reports 0.25, 0.5, 0.75 and 1.
        token.Progress.Report((double)(i + 1) / pieces.Count);
      }
    }

    private List<DpiConfigDataPieceDownload> GetDownloadDataPieces(bool includeDefaultData)
    {
      var toRet = new List<DpiConfigDataPieceDownload>();
      List<DpiConfigDataPieceDownload> pieces;

      foreach(var dataItem in DownloadAdapters)
      {
        pieces = dataItem.GetDownloadData(includeDefaultData);
        
        // Adapters that return null add nothing rather than causing an error.
        if(pieces.IsNotNull())
          toRet.AddRange(pieces);
      }

      return toRet;
    }

    /// <summary>
    /// Writes the piece.
    /// </summary>
    /// <param name="piece">The piece.</param>
    /// <returns></returns>
    private Result WritePiece(DpiConfigDataPieceDownload piece)
    {
      //Create message
      DpiMessage message = GetAsMessage(piece);

      //Send message to device
      OnlineResponseMessage response = ((IDsiModuleData)Manager).Node.SendGeneric(message);

      if(piece.WriteCallback.IsNotNull())
      {
        // A piece with its own callback decides the result from the raw response, so the base DPI
        // interpretation and error prefix below are skipped for it.
        return piece.WriteCallback(piece, response);
      }

      //Interpret any write result
      var index = 0;
      // Parsing starts at offset 0 of the response and uses the manager's connection.
      var result = DsiCommTranslator.InterpretBaseDpi(response, ref index, ((IDataManager)Manager).Connection);
      if(!result.IsSuccess())
      {
        // Adds the piece's own error text to a failed result so the failure shows which piece it
        // came from.
        result.PrependInfo(piece.PrependErrorInfo);
      }

      return result ;            
    }

    private DpiMessage GetAsMessage(DpiConfigDataPiece data)
    {
      // Every piece becomes a low-priority DPI set request addressed by the piece's class,
      // instance and attribute numbers, routed along a path built from the port number.
      var msg = new DpiMessage
                {
                  ClassNumber = data.Location.ClassNumber, 
                  InstanceNumber = data.Location.InstanceNumber,
                  AttributeNumber = data.Location.AttributeNumber,
                  Path = DpiParsing.GetMessagePath(Manager.PortNumber),
                  Priority = MessagePriority.Low,
                  ServiceData = data.Data.ToArray(),
                  ServiceType = DpiService.DpiSet
                };

      return msg;
    }

    #region IDsiDownloadPort Members

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Consists of signature checks.")]
    public void CipDownload(TaskToken token)
    {
      //Check adc signature
      var offlineAdcSig = ((IChangingData<AdcConfigSigValue>)((IStdDriveDeviceInfoClass)Manager).AdcConfigSignature).Data.Value;
      // The offline value is captured above before this read, and the property is read again in
      // the check below, so the comparison uses whatever it holds after this call.
      bool onlineSigRead = DpiDownloadPort.ReadAdcConfigSigValue((IStdDriveDeviceInfoClass)Manager);

      // A download is skipped only if the signature was read from the drive and the offline
      // signature is valid and equal to it.
      if(onlineSigRead && offlineAdcSig.IsValid && offlineAdcSig.Value == ((IChangingData<AdcConfigSigValue>)((IStdDriveDeviceInfoClass)Manager).AdcConfigSignature).Data.Value.Value)
      {
        if(Logger.Instance.IsDebugEnabled)
        {
          Logger.Instance.DebugFormat(CultureInfo.InvariantCulture,
            "Signatures Match -- skipping download on port {0}", new object[] { Manager.PortNumber });
        }

        // The matching-signature path finishes progress without any write and without resetting
        // the port.
        token.Progress.Report(1);

        //Nothing downloaded so ARC Signature has not changed
        DpiDownloadPort.SetSignatureToValid((IStdDriveDeviceInfoClass)Manager);
      }
      else
      {
        if(Logger.Instance.IsDebugEnabled)
        {
          if(!offlineAdcSig.IsValid)
          {
            Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Offline port {0} has an INVALID signature", new object[] { Manager.PortNumber });
          }
          else if(!((IChangingData<AdcConfigSigValue>)((IStdDriveDeviceInfoClass)Manager).AdcConfigSignature).Data.Value.IsValid)
          {
            Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Online port {0} has a INVALID signature", new object[] { Manager.PortNumber });
          }
          else
          {
            Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Online and Offline port {0} have valid signatures, but they do not match", new object[] { Manager.PortNumber });
          }
        }

        ICipConnectedMessaging cipMsging = null;
        var isLocked = false;

        // The connection is attempted before writing; if it fails, the download below still runs,
        // but no lock is taken and no signature or CRC is stored.
        var messagingResponse = DpiDownloadPort.MakeCipMessagingConnection(token, ((IDataManager)Manager).Connection, Manager.PortNumber);

        try
        {
          if(messagingResponse.Result.IsSuccess())
          {
            cipMsging = messagingResponse.Data;

            // Locking is tried only on a successful connection, and isLocked records whether the
            // finally block has to unlock.
            isLocked = DpiDownloadPort.LockSemaphore(token, ((IDataManager)Manager).Connection, Manager.PortNumber, ushort.MaxValue);
          }

          // The write goes through the manager's DownloadPort, reporting progress per piece as in
          // PerformDownload.
          Manager.DownloadPort.Write(token);

          // The new signature and CRC are stored only when messaging was available and no error
          // was ignored during the write, so a partial download does not mark the device's
          // signature valid.
          if(messagingResponse.Result.IsSuccess() && !token.WasErrorIgnored)
          {
            //Set signature
            DpiDownloadPort.SetAdcSignature(token, ((IDataManager)Manager).Connection, Manager.PortNumber, offlineAdcSig);

            //Copy offline to online here
            DpiDownloadPort.ReadAdcConfigSigValue((IStdDriveDeviceInfoClass)Manager);

            DpiDownloadPort.SetSignatureToValid((IStdDriveDeviceInfoClass)Manager);

            //Set and read NVS CRC
            ReadNvsCrcAndSetToValid(Manager);
          }

          token.Progress.Report(1);
        }
        finally
        {
          // Cleanup runs even when the write throws: the lock is released only if it was taken,
          // then the connection is closed, blocking until the disconnect completes.
          if(cipMsging.IsNotNull())
          {
            if(isLocked)
            {
              DpiDownloadPort.UnlockSemaphore(token, ((IDataManager)Manager).Connection, Manager.PortNumber);
            }

            if(Logger.Instance.IsDebugEnabled)
            {
              Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Disconnecting CIP Messaging connection to port {0}", new object[] { Manager.PortNumber });
            }

            cipMsging.DisconnectAsync().Wait();

            cipMsging = null;
          }
        }

        token.Progress.Report(Resources.ResetDeviceDescription);

        // Runs only on the download path and after the connection has been closed, using a child
        // token of the main token.
        StdDriveHelper.ResetPortIfNeeded(token.GetZeroChild(), (IStdDriveDeviceInfoClass)Manager);
      }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Consists of version checks.")]
    private static void ReadNvsCrcAndSetToValid(IDsiDeviceInfoClass deviceInfo)
    {
      // Ports without NVS CRC support, or a failed read, leave the CRC validity unchanged.
      if(deviceInfo.NVSCRC.IsSupported)
      {
          var readResponse = deviceInfo.NVSCRC.SynchronousRead();
          
          if(readResponse.Result.IsSuccess())
          {
            using(var updater = new UpdatedDataSet(deviceInfo.Node))
            {
              // Marks the freshly read CRC valid with a UTC time stamp inside an update set tied
              // to the device's node.
              deviceInfo.NVSCRC.UpdateIsValid(true, DateTime.UtcNow, updater);
            }
          }
        
      }
    }
    #endregion
  }
}
