/*
 * Declares the enumerations shared across the model core. The main ones are the RecordTypes bit
 * sets, which choose the kinds of record an operation covers, and ReadableUpdateStep, which holds
 * a pending read's queue and response state.
 */
using System;

namespace LORLEVEX.Model.Core
{
    public enum CallbackData
    {
        AllReturned = 1,
        OnlyChanged = 2
    }

    [Flags]
    public enum CanWriteType
    {
        IsOnline = 1 << 0,
        GroupApply = 1 << 1
    }

    [Flags]
    public enum GetLiveDataOptions : uint
    {
        None = 0,
        SaveDefaultDataAlso = 1 << 0
    }

    public enum ModuleIdType : ulong
    {
        Undefined = 0,
        CIP = 1,
        RaStandardDrive = 3,
        /// <summary>
        /// DraroVio has the same value, 3, as RaStandardDrive, so the two names compare equal.
        /// </summary>
        DraroVio = RaStandardDrive,
        RAXml = 4
    }

    public enum NodeClassification
    {
        Drives = 0,
        CipEds = 1,
        RAXml = 2,
        Unknown = 3
    }

    [Flags]
    internal enum ReadableUpdateStep : uint
    {
        NoOp = 0,
        InCriticalQueue = 1 << 0,
        InHighPriorityQueue = 1 << 1,
        InNormalPriorityQueue = 1 << 2,
        InLowPriorityQueue = 1 << 3,
        /// <summary>
        /// The read state sits in the top two bits, apart from the four queue bits; the 1u literal
        /// keeps 1 &lt;&lt; 31 inside the uint range.
        /// </summary>
        ReadyToRead = 1u << 30,
        ResponsePending = 1u << 31
    }

    [Flags]
    public enum RecordTypes
    {
        None = 0,
        ConfigNvsData = 1 << 0,
        ConfigMetadata = 1 << 1,
        VolatileData = 1 << 2,
        AllConfig = ConfigNvsData | ConfigMetadata,
        AllLiveData = AllConfig | VolatileData,
        // The name/description add-in keeps its data with the configuration metadata.
        StaticData = ConfigMetadata,
        // The language store of the standard drives keeps its records with the database records.
        DeviceLanguage = Database,
        Database = 1 << 8,
        CustomDatabase = 1 << 12,
        /// <summary>
        /// AllData works out to 0x1107: bits 0 to 2 for the live data, plus bits 8 and 12.
        /// </summary>
        AllData = AllLiveData | Database | CustomDatabase
    }
}
