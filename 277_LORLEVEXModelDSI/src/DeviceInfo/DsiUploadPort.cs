/*
 * Uploads a DSI port's data from the device through registered upload adapters, either one adapter
 * found by its Guid or all adapters in UploadAdapters. A full upload pauses trending on the
 * connection, reads the NVS CRC and ADC configuration signature, splits the task token among
 * adapters by their load ratios, then reads the CRC and signature again. They are marked valid
 * only if NVS data was requested, no error was ignored, and both values match across the upload.
 * BeginRead runs the ILongReadable Read on a long task and reports through a callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
  internal class DsiUploadPort: IDsiUploadPort
  {
    #region Private Members

    /// <summary>
    /// Bundles the task token and requested record types so they travel together through
    /// PerformUpload and UploadCrcAdc.
    /// </summary>
    private class UploadData
    {
      public TaskToken Token { get; set; }

      public RecordTypes RecordTypes { get; set; }
    }

    #endregion

    #region IStdDriveUploadPort Members

    private IDsiDeviceInfoClass m_owner;
    /// <summary>
    /// Adapters used by the full upload; the Guid-keyed dictionary below serves single-item reads.
    /// </summary>
    private ISet<IUploadAdapter> m_uploadSet = new BlockingSet<IUploadAdapter>();
    private IConcurrentOrderedDictionary<Guid, IUploadAdapter> m_allUploadAdapters = new BlockingOrderedDictionary<Guid, IUploadAdapter>();

    public DsiUploadPort(IDsiDeviceInfoClass owner)
    {
      m_owner = owner;
    }

    public IDsiDeviceInfoClass Manager
    {
      [DebuggerStepThrough]
      get
      {
        return m_owner;
      }
    }

    IStdDriveDeviceInfoClass IStdDriveUploadPort.Manager
    {
      [DebuggerStepThrough]
      get
      {
        return Manager;
      }
    }

    public IConcurrentOrderedDictionary<Guid, IUploadAdapter> AllUploadAdapters
    {
      [DebuggerStepThrough]
      get
      {
        return m_allUploadAdapters;
      }
    }

    #endregion

    #region IDsiUploadPort Members
        
    public void Read(TaskToken token, Guid moduleDataToUpload, RecordTypes recordTypes)
    {
      //Find adapter for this item
      IUploadAdapter adapter;
      // An unregistered Guid throws before anything is read.
      if(!AllUploadAdapters.TryGetValue(moduleDataToUpload, out adapter))
      {
        throw new ArgumentException("no adapters for item to download");
      }

      //Upload the item
      adapter.UploadPiecemeal(token, recordTypes);
    }

    public void Read(TaskToken token, RecordTypes recordType)
    {
      var uploadData = new UploadData {Token = token, RecordTypes = recordType};

      PerformUpload(uploadData);
    }

    public ISet<IUploadAdapter> UploadAdapters
    {
      [DebuggerStepThrough]
      get
      {
        return m_uploadSet;
      }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Consists of version checks.")]
    private void PerformUpload(UploadData uploadData)
    {
      uploadData.Token.Progress.Report(string.Format(CultureInfo.CurrentCulture,
                                          Resources.UploadPortX,Manager.PortNumber, ((IStdDriveDeviceInfoClass)Manager).DeviceDescription));

      // Trending on the connection stays paused until the using block ends, whether the upload
      // completes or throws.
      using(TrendManager.GetTrendPause(((IDataManager)m_owner).Connection))
      {      
        // Takes a snapshot so the loop works on a fixed list of adapters.
        var adapters = UploadAdapters.ToList();

        var allRatios = new List<uint>();
        var ratioAdapters = new List<IUploadAdapter>();
        uint? crc = null;
        uint? crcEnd = null;
        Guid? adc = null;
        Guid? adcEnd = null;

        UploadCrcAdc(uploadData, out crc, out adc);
        
        //Read all the data
        foreach(var adapter in adapters)
        {
          uint? newRatio = adapter.GetUploadPiecemealLoadRatio(uploadData.RecordTypes);
          // Adapters that return no ratio are left out of the split and are not uploaded at all.
          if(newRatio.HasValue)
          {
            allRatios.Add(newRatio.Value);
            ratioAdapters.Add(adapter);
          }
        }

        // The split tokens come back in ratio order, so tokens[i] belongs to ratioAdapters[i].
        var tokens = uploadData.Token.Split(allRatios);
        for(var i = 0; i < ratioAdapters.Count; i++)
        {
          ratioAdapters[i].UploadPiecemeal(tokens[i], uploadData.RecordTypes);
        }

        //Update crc according to crc on the device after being read
        UploadCrcAdc(uploadData, out crcEnd, out adcEnd);
                
        // Nullable equality counts two nulls as equal, so an unsupported CRC or signature does not
        // stop the other being marked valid.
        if(uploadData.RecordTypes.HasFlag(RecordTypes.ConfigNvsData) && !uploadData.Token.WasErrorIgnored && crc == crcEnd && adc == adcEnd)
        {
          var currentTime = DateTime.UtcNow;
          using(var updater = new UpdatedDataSet(Manager.Node))
          {        
            if(crcEnd.HasValue)
            {
              m_owner.NVSCRC.UpdateIsValid(true, currentTime, updater);
            }

            // An empty Guid signature is not marked valid even when it was unchanged.
            if(adcEnd.HasValue && adcEnd.Value != Guid.Empty)
            {
              Manager.AdcConfigSignature.UpdateIsValid(true, currentTime, updater);
            }
          }
        }
      }
    }
    
    private void UploadCrcAdc(UploadData uploadData, out uint? crc, out Guid? adc)
    {
      crc = null;
      adc = null;
            
      if(m_owner.NVSCRC.IsSupported)
      {
        // Each value stays null when its property is unsupported; the signature also needs
        // CanRead.
        crc = m_owner.NVSCRC.ReadRetry(uploadData.Token, false).Value.Value;
      }

      if(Manager.AdcConfigSignature.CanRead && Manager.AdcConfigSignature.IsSupported)
      {
        adc = Manager.AdcConfigSignature.ReadRetry(uploadData.Token, false).Value.Value;
      }
    }
        
    #endregion
    #region ILongReadable Members

    public void Read(TaskToken token, UpdatedDataSet updater)
    {
      var uploadData = new UploadData {Token = token, RecordTypes = RecordTypes.ConfigNvsData | RecordTypes.ConfigNvsData};

      PerformUpload(uploadData);
    }

    public uint MessageRatio
    {
      get
      {
        // Reports 1000 when the node treats the owner's module as a drive, otherwise 200.
        if(Manager.Node.IsDrive(Manager.Owner.ModuleId))
        {
          return 1000;
        }
        else
        {
          return 200;
        }
      }
    }

    [DebuggerStepThrough]
    public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
    {
      // A null callback throws before any task starts.
      if(callback.IsNull())
        throw new ArgumentNullException("callback");

      using(var token = new TaskToken())
      {
        // The token is disposed only after the callback has run, and the response is time-stamped
        // in UTC.
        var result = await LongTask.StartAction((t, d) => Read(t, d), token, updater).AsResult(false);
        callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
      }
    }
    #endregion
  }
}
