/*
 * Declares the contracts for status events in a DPI module. A class object lists the event items,
 * carries definition data for events, faults and alarms, and accepts language data. Each item
 * exposes its name and instance, its parameter list, event and status texts, a recorded count, a
 * trip index, a queue of entries, two clear commands, a status value and flags for the clear
 * services it supports. Every value object links to its item as Owner and to the class as Manager.
 * The live adapter factory builds one reader or writer for each kind of value object.
 */
namespace LORLEVEX.Model.DPI.StatusEvent {
   using System;
   using System.Collections.Generic;
   using System.Runtime.InteropServices;
   using Model.Core;
   using Model.StdDrive;

   /***************************************************************
    *
    * Status Event Interfaces - TE02 DPI Model
    *
    ***************************************************************/
  
   [GuidAttribute("D4D2F9A8-0E7D-44C0-9CA4-88215EB96A71")]
   public interface IDpiStatusEventClass : IDpiModuleData {
      IReadOnlyList<IDpiStatusEventItem> Items { get; }
      StatusEventDefinitionData DefinitionData { get; set; }
      FaultsDefinitionData FaultsDefinitionData { get; set; }
      AlarmsDefinitionData AlarmsDefinitionData { get; set; }
      void SetLanguageData(StatusEventLanguageData languageData);
   } // IDpiStatusEventClass

   public interface IDpiStatusEventItem {
      IDpiStatusEventClass Manager { get; }
      string Name { get; }
      ushort Instance { get; }
      IReadOnlyList<ushort> EventParameterList { get; }
      /// <summary>
      /// EventText is looked up by a ushort key, while StatusText is a plain list read by position.
      /// </summary>
      IReadOnlyDictionary<ushort, string> EventText { get; }
      IReadOnlyList<string> StatusText { get; }
      IDpiEventRecordedCountValue RecordedEventCount { get; }
      IDpiEventTripIndexValue EventTripIndex { get; }
      /// <summary>
      /// Each entry carries its own ushort Index in addition to its position in this list.
      /// </summary>
      IReadOnlyList<IDpiEventEntryValue> EventQueue { get; } 
      IDpiEventClearCommand ClearEvent { get; }
      IDpiEventQueueClearCommand ClearEventQueue { get; }
      IDpiStatusValue Status { get; }
      /// <summary>
      /// None marks an item that has neither clear service flagged.
      /// </summary>
      StatusEventItemSupportBits SupportBits { get; }
   }

   public interface IDpiFaultsClass : IDpiModuleData {
      FaultsDefinitionData DefinitionData { get; set; }
   }

   public interface IDpiAlarmsClass : IDpiModuleData {
      AlarmsDefinitionData DefinitionData { get; set; }
   }

   public interface IDpiStatusValue : IChangingData<StatusInfo>, ITrendData {
      IDpiStatusEventItem Owner { get; }
      IDpiStatusEventClass Manager { get; }
   }

   public interface IDpiEventRecordedCountValue : IChangingData<UInt16>, ITrendData {
      IDpiStatusEventItem Owner { get; }
      IDpiStatusEventClass Manager { get; }
   }

   public interface IDpiEventTripIndexValue : IChangingData<UInt16>, ITrendData {
      IDpiStatusEventItem Owner { get; }
      IDpiStatusEventClass Manager { get; }
   }

   public interface IDpiEventEntryValue : IChangingData<EventInfo>, ITrendData {
      IDpiStatusEventItem Owner { get; }
      IDpiStatusEventClass Manager { get; }
      UInt16 Index { get; }
   }

   /// <summary>
   /// Both clear commands write a bool, and the factory returns an IWritable&lt;Boolean&gt; for
   /// each.
   /// </summary>
   public interface IDpiEventClearCommand: IWritableData<bool> {
      IDpiStatusEventItem Owner { get; }
      IDpiStatusEventClass Manager { get; }
   }

   public interface IDpiEventQueueClearCommand : IWritableData<bool> {
      IDpiStatusEventItem Owner { get; }
      IDpiStatusEventClass Manager { get; }
   }

   /// <summary>
   /// ServiceObject Enums
   /// </summary>
   public enum EventSeverity : byte {
      /// <summary>
      /// Severity grows with the value: Informative is 0, Alarm is 1 and Trip is 2.
      /// </summary>
      Informative = 0,
      Alarm=1,
      Trip =2
   };

   /// <summary>
   /// The services here are numbered 0 and 1. StatusEventItemSupportBits flags the services of the
   /// same names at bit positions 0 and 1, which are the values 1 and 2.
   /// </summary>
   public enum EventService : byte {
      ClearEvents=0,
      ClearEventQueue=1
   };

   /// <summary>
   /// Services supported by a status event item
   /// </summary>
   [Flags]
   public enum StatusEventItemSupportBits : ulong {
      /// <summary>
      /// The base type is ulong, but only the two low bits are defined.
      /// </summary>
      None = 0,
      SupportsClearEvents = (1 << 0),
      SupportsClearQueue = (1 << 1)
   };

   /// <summary>
   /// Change Factory Interface for IStatusEventDpiLiveAdapterFactory
   /// </summary>
   public interface IStatusEventDpiLiveAdapterFactory
   {
      IReadable GetEventRecordedCountReader(IDpiEventRecordedCountValue owner);
      IReadable GetEventTripIndexReader(IDpiEventTripIndexValue owner);
      IReadable GetEventEntryReader(IDpiEventEntryValue owner);
      IWritable<Boolean> GetEventClearCommandWriter(IDpiEventClearCommand owner);
      IWritable<Boolean> GetEventQueueClearCommandWriter(IDpiEventQueueClearCommand owner);
      IReadable GetStatusReader(IDpiStatusValue owner);
   } // IStatusEventDpiLiveAdapterFactory
} // LORLEVEX.Model.DPI.StatusEvent
