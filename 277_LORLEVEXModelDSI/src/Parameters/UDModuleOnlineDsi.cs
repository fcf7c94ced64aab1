/*
 * Declares the parameter type codes, the contract of a DSI module's parameter collection, and the
 * selector used to ask that collection for one piece of text about an item. The collection holds
 * items sorted by a ushort key. It moves live values in and out through SetLiveData and
 * GetLiveData, and it takes catalog, definition and language data from outside.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using System.Runtime.InteropServices;
using LORLEVEX.Model.DSI.ControlIo;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// The codes start at 1 and are stored as uint. Each code carries a localized display name
    /// looked up from a resource key.
    /// </summary>
    public enum DsiParameterType : uint
    {
        [LocalizedDisplayName(typeof(Properties.Resources), "ParameterType_UnsignedShort_DisplayName")]
        UnsignedShort = 1,
        [LocalizedDisplayName(typeof(Properties.Resources), "ParameterType_SignedShort_DisplayName")]
        SignedShort = 2,
        [LocalizedDisplayName(typeof(Properties.Resources), "ParameterType_ValueEnum_DisplayName")]
        ValueEnum = 3,
        [LocalizedDisplayName(typeof(Properties.Resources), "ParameterType_BitEnum_DisplayName")]
        BitEnum = 4,
        [LocalizedDisplayName(typeof(Properties.Resources), "ParameterType_Boolean_DisplayName")]
        Boolean = 5
    }

    /// <summary>The Dsi Parameters Interface.</summary>	
    [Guid("E7E0131F-E8B3-45C8-ABA4-2882AB5F5650")]
    public interface IDsiParametersClass : IDsiModuleData, IStdDriveParameterClass
    {
        /// <summary>
        /// Items are keyed by ushort and kept in key order.
        /// </summary>
        ReadOnlySortedList<ushort, IDsiParameterItem> Items { get; }
        bool HideHidden { get; }
        ParametersCatalogData CatalogData { get; set; }
        ParametersDefinitionData DefinitionData { get; set; }
        /// <summary>
        /// Live data goes in with options, a UTC timestamp and an update set, and GetLiveData
        /// returns it for the given record types.
        /// </summary>
        void SetLiveData(ParametersLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
        ParametersLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
        void LoadLanguage(ParametersLanguageData langData);
        IDsiControlIoClass ControlIO { get; }

        bool IsDiagnostics { get; }
        /// <summary>
        /// Returns the text for one item, with the DescriptionType member choosing which value or
        /// text is returned.
        /// </summary>
        string GetDescription(ushort item, DescriptionType type);
    }

    /// <summary>
    /// This enum is hidden from editor completion. Apart from Descriptor, Name, FullData and
    /// AnyData, its members come in internal and scaled pairs.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum DescriptionType
    {
        InternalDefault,
        InternalMaximum,
        InternalMinimum,
        InternalValue,
        Descriptor,
        Name,
        Units,
        ScaledDefault,
        ScaledMaximum,
        ScaledMinimum,
        ScaledValue,
        FullData,
        AnyData
    }
}
