/*
 * Declares the live-data contracts for the process display feature of a DPI module. The class
 * object holds the display items, a process command, the scale factor bounds and the definition
 * data, and it moves live data in and out through SetLiveData and GetLiveData. Each item groups a
 * full-info record, a parameter instance number, a scaling factor and a custom text. Each of these
 * values points back to its item as Owner and to the class as Manager. The adapter factory
 * supplies writers only for the process command and the full-info record, the two values typed as
 * IWritableData.
 */
namespace LORLEVEX.Model.DPI.ProcessDisplay {
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Model.Core;
    using Model.StdDrive;
    using Utilities;

    /**************************************************************
     *
     * D2 DPI Process Display Interfaces
     * 
     **************************************************************/

    /**************************************************************
        *
        *  Enums
        * 
        *  INIT_DATA
        *      |
        *      |------------ NO_FUNCTION
        *      |                  |
        *      |                  |
        *      |------------ DEFAULT_INIT  
        *      |
        *      |
        *      |------------ TRANSFER_PDISPLAY_VALUES   //rev 3 only in iDPI
        * 
        **************************************************************/

    /// <summary>
    /// ProcessDisplay Enums
    /// </summary>
    public enum DpiProcessDisplayProcessCommand : byte {
        /// <summary>
        /// NoFunction is zero, so a default-initialized command value requests no function.
        /// </summary>
        NoFunction =0,
        DefaultInitialization =1,
        /// <summary>
        /// Stores the values the device holds (the next free number).
        /// </summary>
        Save =2
    } // DpiProcessDisplayProcessCommand

    /**************************************************************
    *
    *  Interfaces
    * 
    **************************************************************/
    /// <summary>
    ///  The class object; interface provided to access live data.
    /// </summary>
    [GuidAttribute("6385917D-9B57-4cd9-A44B-F1D56C77562A")]
    public interface IDpiProcessDisplayClass : IDpiModuleData {
        bool IsInternational { get; }
        /// <summary>
        /// The bounds are Int16, the same type as the value read through IScalingFactorValue.
        /// </summary>
        Int16 ScaleFactorMax { get; }
        Int16 ScaleFactorMin { get; }
        IDpiProcessCommand ProcessCommand { get; }
        /// <summary>
        /// Keys are bytes, the same type as each item's Instance.
        /// </summary>
        ReadOnlyDictionary<byte, IDpiProcessDisplayItem> ProcessDisplays { get; }
        
        ProcessDisplayDefinitionData DefinitionData { get; set; }
       /// <summary>
       /// SetLiveData and GetLiveData share the ProcessDisplayLiveData type, so a record read with
       /// GetLiveData can be passed back to SetLiveData.
       /// </summary>
       void SetLiveData(ProcessDisplayLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
       ProcessDisplayLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
    } // IDpiProcessDisplayClass

    /// <summary>
    /// Java adds - "Process Display Feature" 
    /// </summary>
    public interface IDpiProcessDisplayItem {
        IDpiProcessDisplayClass Manager { get; }
        /// <summary>
        /// FullAllInfo is writable, unlike the three values below it, which derive from
        /// IChangingData. Its factory method therefore returns a reader-writer and not a plain
        /// reader.
        /// </summary>
        IDpiProcessDisplayReadFull FullAllInfo { get; }
        IParameterInstanceNumber ParameterInstanceNumber { get; }
        IScalingFactorValue ScalingFactorValue { get; }
        ICustomTextString CustomTextString { get; }
        byte Instance { get; }      // OVERRIDE - API provided clip for standard class; Item Refactored
    } // IDpiProcessDisplayItem

    public interface IDpiProcessCommand : IWritableData<DpiProcessDisplayProcessCommand> { 
        IDpiProcessDisplayClass Manager { get; }
    } // IDpiProcessCommand

    public interface IDpiProcessDisplayReadFull : IWritableData<DpiProcessDisplayFullAllInfo> { 
        IDpiProcessDisplayItem Owner { get; }
        IDpiProcessDisplayClass Manager { get; }
    } // IDpiProcessDisplayReadFull

    /// <summary>
    /// The text, the scaling factor and the parameter number also implement ITrendData, which the
    /// process command and the full-info record do not.
    /// </summary>
    public interface ICustomTextString : IChangingData<String>, ITrendData { 
        IDpiProcessDisplayItem Owner { get; }
        IDpiProcessDisplayClass Manager { get; }
    } // ICustomTextString

    public interface IScalingFactorValue : IChangingData<Int16>, ITrendData { 
        IDpiProcessDisplayItem Owner { get; }
        IDpiProcessDisplayClass Manager { get; }
    } // IScalingFactorValue

    public interface IParameterInstanceNumber : IChangingData<UInt16>, ITrendData { 
        IDpiProcessDisplayItem Owner { get; }
        IDpiProcessDisplayClass Manager { get; }
    } // IParameterInstanceNumber

    /// <summary>
    /// Change Factory Interface for IProcessDisplayDpiLiveAdapterFactory
    /// </summary>
    public interface IProcessDisplayDpiLiveAdapterFactory {
        /// <summary>
        /// The command writer is typed on the process command enum, so it takes only NoFunction,
        /// DefaultInitialization or Save by name.
        /// </summary>
        IWritable<DpiProcessDisplayProcessCommand> GetProcessCommandWriter(IDpiProcessCommand owner);
        IWritable<DpiProcessDisplayFullAllInfo> GetProcessDisplayFullInfoReaderWriter(IDpiProcessDisplayReadFull owner);
    } // IProcessDisplayDpiLiveAdapterFactory

} // namespace LORLEVEX.Model.DPI.ProcessDisplay
