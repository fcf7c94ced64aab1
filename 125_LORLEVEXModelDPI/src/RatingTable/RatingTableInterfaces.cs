/**
 * RatingTableInterface.cs
 *
 * Provides:
 *      - IDpiRatingTableClass, IRatingData
 *      - IDpiActiveRatingText, IDpiActiveCatalogNumberText, IDpiActiveDescriptiveText
 *      - IDpiRatingManagement
 *      - Enums: DutyMode, VoltageMode, RatingOptionBitmask
 *
 **/
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.RatingTable
{
    /// <summary>
    /// RatingTable Enums
    /// </summary>
    public enum VoltageMode : byte{LowVoltage=0x00,
                                    /// <summary>
                                    /// The values are the raw codes used on the wire, so they must
                                    /// not be renumbered.
                                    /// </summary>
                                    HighVoltage=0x01 };
    /// <summary>
    /// The codes run 0 to 3 and fit in two bits.
    /// </summary>
    public enum DutyMode    : byte{NormalDuty=0x00,
                                    HeavyDuty=0x01,
                                    LightDuty=0x02,
                                    Reserved=0x03};
    /// <summary>
    /// Bit flags over one byte; the four DutySelect bits form a field of their own.
    /// </summary>
    [Flags]
    public enum RatingOptionBitMask : byte
    {
        /// <summary>
        /// No option bits set.
        /// </summary>
        None                    = 0x00,
        VoltageMode             = (1 << 0), // Bit 0
        DutyMode                = (1 << 1), // Bit 1
        DutySelect0             = (1 << 2), // Bit 2
        DutySelect1             = (1 << 3), // Bit 3
        DutySelect2             = (1 << 4), // Bit 4
        DutySelect3             = (1 << 5), // Bit 5
        /// <summary>
        /// Mask covering bits 2 to 5, which is 0x3C; shift right by 2 to get the field as 0 to 15,
        /// so 0x14 gives 5.
        /// </summary>
        NewDutySelectMask       = DutySelect0 | DutySelect1 | DutySelect2 | DutySelect3
    }

    /// <summary>
    /// RatingTable Interfaces
    /// </summary>
    [Guid("E7DDE3AC-5A80-4da9-8A9F-5F991F0B81B9")]
    public interface IDpiRatingTableClass : IDpiModuleData
    {
        ///<summary>
        /// A "root" interface class that branches into the Selections and Management below.
        /// Ths root class carries the RatingTable Model definition with it.
        /// All other objects that need the xml model use GetParent<>() .
        /// these 2 classes were merged into 1 class long ago, and it was decided to keep this design,
        /// cause it seams to be working.
        ///</summary>
        IDpiActiveRatingText ActiveRatingText { get; }
        /// <summary>
        /// Like ActiveRatingText, this is a changing string that can be trended.
        /// </summary>
        IDpiActiveCatalogNumberText ActiveCatalogNumberText { get; }
        IDpiActiveDescriptiveText ActiveDescriptiveText { get; }
        /// <summary>
        /// Rating table model carried by this root class; other objects reach it through their
        /// parent.
        /// </summary>
        RatingTableInfo RatingTableXml { get; } //temporary storage

        /// <summary>
        /// Read-only option bits; see RatingOptionBitMask for the bit layout.
        /// </summary>
        RatingOptionBitMask RatingOptionBitMask { get;}

        /// <summary>
        /// Changes are collected in the updater and stamped with the given UTC time.
        /// </summary>
        void SetLiveData(RatingTableLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);

        RatingTableCatalogData CatalogData { get; set; }      //added for cleanliness
        RatingTableDefinitionData DefinitionData { get; set; } //added for cleanliness
        RatingTableLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
        void LoadLanguage(RatingTableLanguageData langData);

        /// <summary>
        /// Refreshes the active rating texts from a full rating selection and records the changes
        /// in the updater.
        /// </summary>
        void UpdateRatingTextAttributes(FullRatingData data, UpdatedDataSet updater);

        /// <summary>
        /// RatingManagement holds the selection to write, while RatingManagementActual reads the
        /// values now in force through the caching proxy reader.
        /// </summary>
        IDpiRatingManagement RatingManagement { get; }
        IDpiRatingManagement RatingManagementActual { get; }

        /// <summary>
        /// Result value that gates the rating table parameters; it is settable so the block can be
        /// set and cleared.
        /// </summary>
        Result BlockRatingTableParameters { get; set; }
        bool CompareClassNotParameters { get; set; }
        /// <summary>
        /// Returns a new list on each call, so callers may change it freely.
        /// </summary>
        List<Parameters.IDpiParameterItem> GetRatingTableParameters();
    } // IDpiRatingTableClass


    /// <summary>
    /// Reads the full set of Management Value writes them on activation via the Dataset
    /// -Selection Attributes off of RatingSelectionChoice object.
    /// These change dynamically based on context and will process Async for parameters and remote module.
    /// Use: 1-2 to 1-N depending on context of FSP/Drive
    /// Owner: IDpiRatingTableClass
    /// </summary>
    public interface IDpiRatingManagement : IWritableData<FullRatingData>
    {
        /// <summary>
        /// Owning rating table class, whose model and active values feed the selection methods
        /// below.
        /// </summary>
        IDpiRatingTableClass Manager { get; }

        /// <summary>
        /// Supplies the choice based on the Active values contained in the class.
        /// 0
        /// </summary>
        // fsp 9.3 support
        System.Threading.Tasks.Task<System.Collections.Generic.List<RatingSelectionData>> GetRatingsForConfig();
        // Synchronous call
        System.Collections.Generic.List<RatingSelectionData> GetRatingsForConfig(TaskToken token);

        /// <summary>
        /// Supplies the choice based on the supplied selection for "WriteData" (RatingData property)
        /// </summary>
        System.Threading.Tasks.Task<System.Collections.Generic.List<DutySelectionData >> GetDutyModesForRating();
        // Synchronous
        System.Collections.Generic.List<DutySelectionData> GetDutyModesForRating(TaskToken token);

        /// <summary>
        /// Supplies the choice based on the supplied selection for "WriteData" (RatingData property)
        /// </summary>
        System.Threading.Tasks.Task<System.Collections.Generic.List<SpecialTypeSelectionData>> GetSpecialTypesForDutyMode();
        // Synchronous
        System.Collections.Generic.List<SpecialTypeSelectionData> GetSpecialTypesForDutyMode(TaskToken token); 
    } // IDpiRatingManagement

    /// <summary>
    /// Fires to indicate catalog info has been cleared.
    /// Use: 1-(1-N)
    /// Owner: IDpiRatingTableClass
    /// </summary>
    public interface IDpiActiveRatingText : IChangingData<string>, ITrendData
    {
        /// <summary>
        /// Trendable string holding the active rating text.
        /// </summary>
        IDpiRatingTableClass Manager { get; }
    } // IDpiActiveRatingText
    public interface IDpiActiveCatalogNumberText : IChangingData<string>, ITrendData
    {
        IDpiRatingTableClass Manager { get; }
    } // IDpiActiveCatalogNumberText
    public interface IDpiActiveDescriptiveText : IChangingData<string>, ITrendData
    {
        IDpiRatingTableClass Manager { get; }
    } // IDpiActiveDescriptiveText


    /// <summary>
    /// Change Factory Interface for IReadSourceFactory
    /// </summary>
    public interface IReadSourceFactory
    {
        /// <summary>
        /// The writer and reader for one management value are built separately, and both must be
        /// given the same owner.
        /// </summary>
        IWritable<FullRatingData> GetRatingManagementWriter(IDpiRatingManagement owner);
        IReadable GetRatingManagementReader(IDpiRatingManagement owner);
        // Added for the "Actual" Interface.  caching, not refreshable
        IReadable GetRatingManagementProxyReader(IDpiRatingManagement owner, UInt16 voltageClassParameter,
                                                    UInt16 dutyModeParameter);
    } // IReadSourceFactory

    /// <summary>
    /// Holder for one full rating selection.
    /// </summary>
    public interface IRatingData
    {
        FullRatingData RatingData { get; set; }
    } // IRatingData
} // RatingTable namespace
