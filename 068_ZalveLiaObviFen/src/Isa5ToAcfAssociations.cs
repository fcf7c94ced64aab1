/*
 * Static lookup tables that translate integer codes into the ACF enums for access rights, data
 * type kinds, POU categories and kinds, languages and variable kinds, plus a table from elementary
 * type names to standard data types. The tables are only read by key here, and several map
 * different codes to the same value, so they cannot all be reversed. A code absent from a table
 * has no mapping: reading it through the indexer throws KeyNotFoundException, so callers that may
 * meet unknown codes need TryGetValue or ContainsKey.
 */
using System;
using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.DataAccess;

namespace ZalveLia.ObviFen
{
    public static class Isa5ToAcfAssociations
    {
        #region Variables and Parameters
        /// <summary>
        /// Maps each access code to read and write rights; codes outside 1 to 3 have no entry.
        /// </summary>
        public static readonly Dictionary<Int32, AcfReadWriteAccess> Attributes = new Dictionary<int, AcfReadWriteAccess>
        {
            {1, AcfReadWriteAccess.ReadWrite},
            {2, AcfReadWriteAccess.ReadOnly},
            {3, AcfReadWriteAccess.WriteOnly}
        };

        /// <summary>
        /// Codes 2 and 3 have no entry, so looking them up with the indexer throws; only 1, 4, 5
        /// and 6 resolve.
        /// </summary>
        public static readonly Dictionary<Int32, AcfStandardDataType> DataTypes = new Dictionary<int, AcfStandardDataType>
        {
            { 1, AcfStandardDataType.AnyElementary },
            { 4, AcfStandardDataType.Array }, // ARRAY
            { 5, AcfStandardDataType.Structure }, // STRUCTURE
            { 6, AcfStandardDataType.AnyDefinedType } // STRING
        };

        /// <summary>
        /// Keys use the default string comparer, which is case-sensitive: "BOOL" matches but "bool"
        /// does not, and names not listed have no elementary mapping.
        /// </summary>
        public static readonly Dictionary<String, AcfStandardDataType> ElementaryDataTypes = new Dictionary<String, AcfStandardDataType>
        {
            { "BOOL", AcfStandardDataType.Boolean },
            { "SINT", AcfStandardDataType.SInt },
            { "DINT", AcfStandardDataType.DInt },
            { "REAL", AcfStandardDataType.Real },           
            { "TIME", AcfStandardDataType.Time },
            { "STRING", AcfStandardDataType.String },
            { "LREAL", AcfStandardDataType.LReal },
            { "INT", AcfStandardDataType.Int },
            { "LINT", AcfStandardDataType.LInt },
            { "USINT", AcfStandardDataType.USInt },
            { "UINT", AcfStandardDataType.UInt },
            { "UDINT", AcfStandardDataType.UDInt },
            { "ULINT", AcfStandardDataType.ULInt },
            { "DATE", AcfStandardDataType.Date },
            { "BYTE", AcfStandardDataType.Byte },
            { "WORD", AcfStandardDataType.Word },
            { "DWORD", AcfStandardDataType.DWord },
            { "LWORD", AcfStandardDataType.LWord },
            { "SAFEBOOL", AcfStandardDataType.SafeBool },
        };

        /// <summary>
        /// Five codes with one category each; every value is distinct, so this table can be
        /// reversed.
        /// </summary>
        public static readonly Dictionary<Int32, AcfPouCategory> FunctionLocalizations = new Dictionary<int, AcfPouCategory>
        {
            { 1, AcfPouCategory.Block }, // Limited to 1 instance
            { 2, AcfPouCategory.Function }, // No internal storage
            { 3, AcfPouCategory.FunctionBlock }, // Internal storage and multi-instance possible
            { 4, AcfPouCategory.MultiInstanceFunction }, // Several instances but no internal storage
            { 5, AcfPouCategory.Program }, // Program
        };

        /// <summary>
        /// Codes 1 and 6 both give FBD, so an FBD value cannot be turned back into a single code.
        /// </summary>
        public static readonly Dictionary<Int32, AcfLanguageContainerKind> Languages = new Dictionary<int, AcfLanguageContainerKind>
        {
            { 1, AcfLanguageContainerKind.FBD }, // CFC
            { 2, AcfLanguageContainerKind.IL }, // IL
            { 3, AcfLanguageContainerKind.LD }, // LD
            { 4, AcfLanguageContainerKind.SFC }, // SFC
            { 5, AcfLanguageContainerKind.ST }, // ST
            { 6, AcfLanguageContainerKind.FBD }, // FBD
            { 7, AcfLanguageContainerKind.FC } // GRAFCET
        };

        /// <summary>
        /// Codes 1 and 2 both give InOut, so InOut cannot be mapped back to one code; the listing
        /// order has no effect on lookup.
        /// </summary>
        public static readonly Dictionary<Int32, AcfVariableKind> ParameterDirections = new Dictionary<int, AcfVariableKind>
        {
            {1, AcfVariableKind.InOut},
            {3, AcfVariableKind.Input },
            {4, AcfVariableKind.Var},
            {5, AcfVariableKind.FunctionOutput},
            {6, AcfVariableKind.VarTemp},
            {2, AcfVariableKind.InOut}
        };

        /// <summary>
        /// Keyed by a pair of legacy codes; every pair whose first value is 4 (a channel's I/O variable)
        /// yields VarDirectlyRepresented whatever the second value is, and pairs not listed have no mapping.
        /// </summary>
        public static readonly Dictionary<KeyValuePair<Int32,Int32>, AcfVariableKind> VariableTypeModifierDirections = new Dictionary<KeyValuePair<int, int>, AcfVariableKind>
        {
            {new KeyValuePair<int,int>(1,3), AcfVariableKind.Var},
            {new KeyValuePair<int,int>(1,1), AcfVariableKind.InOut},
            {new KeyValuePair<int,int>(1,2), AcfVariableKind.Input},
            {new KeyValuePair<int,int>(4,3), AcfVariableKind.VarDirectlyRepresented},
            {new KeyValuePair<int,int>(4,1), AcfVariableKind.VarDirectlyRepresented},
            {new KeyValuePair<int,int>(4,2), AcfVariableKind.VarDirectlyRepresented},
            {new KeyValuePair<int,int>(2,3), AcfVariableKind.Var},
            {new KeyValuePair<int,int>(3,3), AcfVariableKind.Var},
        };

        /// <summary>
        /// Keyed by the Isa5PouType codes. Codes 3 (FUNCTION_BLOCK) and 4 (CONVERSION) both map to
        /// FunctionBlock, so this mapping cannot be reversed uniquely.
        /// </summary>
        public static readonly Dictionary<Int32, AcfPouKind> Iec61131PouTypes = new Dictionary<int, AcfPouKind>
        {
            {1, AcfPouKind.Program},    // PROGRAM
            {2, AcfPouKind.Function},   // FUNCTION
            {3, AcfPouKind.FunctionBlock},      // FUNCTION_BLOCK
            {5, AcfPouKind.ServiceInterface}, // OPERATOR
            {4, AcfPouKind.FunctionBlock}, // CONVERSION
        };

        /// <summary>
        /// Keys are pairs of codes compared by value, so a freshly built Tuple.Create(3, 1) still
        /// finds its entry; (3, 1) and (3, 6) both give CompositeFunctionBlock, and a pair such as
        /// (1, 1) has no mapping.
        /// </summary>
        public static readonly Dictionary<Tuple<Int32, Int32>, AcfPouKind> Iec61499PouTypes = new Dictionary<Tuple<int, int>, AcfPouKind>
        {
            { Tuple.Create(1, 5), AcfPouKind.BasicFunctionBlock},
            { Tuple.Create(3, 5), AcfPouKind.ServiceInterface},
            { Tuple.Create(3, 1), AcfPouKind.CompositeFunctionBlock},
            { Tuple.Create(3, 6), AcfPouKind.CompositeFunctionBlock},
        };
        #endregion
    }
}
