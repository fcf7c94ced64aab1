/*
 * Declares the contracts for clock and time-zone data in a DPI module. The class object exposes a
 * time command, the active time-zone ID, custom time-zone data, the known zones, a predefined
 * timer and further timers, and it exchanges definition, live and language data. Clock option and
 * status bits link to their timer as Owner and to the class as Manager. TryGetDpiTimeZone maps a
 * TimeZoneInfo onto a DpiTimeZone through an out parameter.
 */
namespace LORLEVEX.Model.DPI.Time {
   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.Runtime.InteropServices;
   using Model.Core;
   using Model.StdDrive;

   /***************************************************************
    *
    * Time Interface - TE02 DPI Model
    *
    ***************************************************************/
  
   [GuidAttribute("0A050C6E-412B-4850-AB04-C6DF7713C40A")]
   public interface IDpiTimeClass : IDpiModuleData {
      IDpiTimeCommandWriteValue TimeCommandWrite { get; }
      IDpiActiveTimeZoneID ActiveTimeZoneID { get; }
      IDpiCustomTimeZoneDataValue CustomTimeZoneData { get; }
      ReadOnlyCollection<DpiTimeZone> TimeZones { get; }
      bool IsTimeZonesSupported { get; }
      bool DownloadTimezoneOutsideOfConfigBlocks { get; }
      IDpiTimerItem PredefinedTimer { get; }
      IReadOnlyList<IDpiTimerItem> Timers { get; }
      TimeDefinitionData DefinitionData { get; set; }
      void SetLiveData(TimeLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
      TimeLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
      void SetLanguageData(TimeLanguageData langData);
      /// <summary>
      /// The result is a bool? and not a bool, so callers have to handle null as well as true and
      /// false.
      /// </summary>
      bool? TryGetDpiTimeZone(TimeZoneInfo timeZoneInfo, out DpiTimeZone dpiTimeZone);
   } // IDpiTimeClass

   /// <summary>
   /// The active zone is a writable UInt16 ID, while the clock status bits are read-only.
   /// </summary>
   public interface IDpiActiveTimeZoneID : IWritableData<UInt16>, ITrendData {
      IDpiTimeClass Manager { get; }
   } // IDpiActiveTimeZoneID

   public interface IDpiClockOptionsEnableBits : IWritableData<DpiClockOptionsEnableOptions>, ITrendData {
      IDpiTimerItem Owner { get; }
      IDpiTimeClass Manager { get; }
   } // IDpiClockOptionsEnableBits

   public interface IDpiClockStatusBits : IChangingData<DpiClockStatusOptions>, ITrendData {
      IDpiTimerItem Owner { get; }
      IDpiTimeClass Manager { get; }
   } // IDpiClockStatusBits

   /// <summary>
   /// Time ServiceObject Enums
   /// </summary>
   public enum DpiTimeService : byte {
      NOP = 0x00,
      ClearAllTimers = 0x01
   };

   /// <summary>
   /// Clock capabilities
   /// </summary>
   [Flags]
   public enum DpiClockOptions : int {
      None = 0,
      PTPSlave_Capable = (1 << 0),
      PTPMaster_Capable = (1 << 1),
      NTPMaster_Capable = (1 << 2)
   };

   /// <summary>
   /// Enabled clock options
   /// </summary>
   [Flags]
   public enum DpiClockOptionsEnableOptions : int {
      None = 0,
      EnablePTPSlave = (1 << 0),
      EnablePTPMaster = (1 << 1),
      EnableNTPSlave = (1 << 2)
   };

   /// <summary>
   /// Clock status
   /// </summary>
   [Flags]
   public enum DpiClockStatusOptions : int {
      None = 0,
      IsSynchronized = (1 << 0),
      BatteryLow = (1 << 1)
   };

   /// <summary>
   /// Timer descriptor
   /// </summary>
   [Flags]
   public enum DpiTimerDescriptorOptions : short {
      /// <summary>
      /// A descriptor with no bits set reads as NoneElapsedTimeClock.
      /// </summary>
      NoneElapsedTimeClock = 0,
      ValidData = (1 << 0),
      RealTimeClock = (1 << 1),
      ValidSystemTimeData = (1 << 2),
      SystemTimeClock = (1 << 3)
   };

   /// <summary>
   /// The values skip 2, so casting a raw 2 gives an unnamed DpiTimerType.
   /// </summary>
   public enum DpiTimerType : ushort {
      ElapsedTime = 0,
      RealTimeClock = 1,
      SystemTime = 3,
      Unknown = 4
   };
} // LORLEVEX.Model.DPI.Time
