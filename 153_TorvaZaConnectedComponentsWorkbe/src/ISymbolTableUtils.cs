using System;
using System.Collections.Generic;
using ZalveLia.Acf.Control;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enum of possible numeric values assigned to the opaque variable VAResolverErrorFlag.
    /// </summary>
    public enum VAResolverErrorFlag : ushort
    {
        NO_ERROR = 0,
        CANNOT_GET_RESOURCE_FROM_HABPRO,
        CANNOT_GET_HANDLE,
        UNRESOLVED_VARIABLE_ADDRESS,
        SYMBOL_TABLE_NOT_FOUND,
        RESOURCE_NOT_FOUND
    }

    /// <summary>
    /// These are bit flags, so several classes can be combined with OR; for example IO is Inputs |
    /// Outputs = 0x0006, and All is 0x1FFF.
    /// </summary>
    public enum SymbolTableClasses : ushort
    {
        Globals = 0x0001,
        Inputs = 0x0002,
        Outputs = 0x0004,
        SystemVariables = 0x0008,
        MotionVariables = 0x0010,
        IO = ( Inputs | Outputs ),
        All = 0x1FFF
    }

    /// <summary>
    /// Each member is a bit position from 0 to 3, not a mask; SymbolTableBitsValue shifts 1 by
    /// these positions to build masks.
    /// </summary>
    public enum SymbolTableBitsField : ushort
    {
        CIP_RW,
        CIP_RO,
        LCD_RW,
        LCD_RO
    }

    /// <summary>
    /// A numerical value assigned as bits flags based on an access type.
    /// </summary>
    public enum SymbolTableBitsValue : ushort
    {
        /// <summary>
        /// The values are cumulative masks: CIP_RW alone gives 1, CIP_RW with CIP_RO gives 3,
        /// CIP_RW with LCD_RW gives 5, and all four bits give 15.
        /// </summary>
        CIP_RW_NON_LCD = (1 << (int)SymbolTableBitsField.CIP_RW),
        CIP_RO_NON_LCD = (1 << (int)SymbolTableBitsField.CIP_RW | 1 << (int)SymbolTableBitsField.CIP_RO),
        CIP_RW_LCD     = (1 << (int)SymbolTableBitsField.CIP_RW | 1 << (int)SymbolTableBitsField.LCD_RW),
        CIP_RO_LCD     = (1 << (int)SymbolTableBitsField.CIP_RW | 1 << (int)SymbolTableBitsField.CIP_RO | 1 << (int)SymbolTableBitsField.LCD_RW | 1 << (int)SymbolTableBitsField.LCD_RO)
    }

    /// <summary>
    /// Interface describes methods and properties for access symbol table 
    /// and performing symbol table utility tasks. 
    /// </summary>
    public interface ISymbolTableUtils : IDisposable
    {
        bool SymbolTableExist(string projectPath);

        /// <summary>
        /// VAResolverGetVA has to be called between VAResolverBegin and VAResolverEnd, and End
        /// should be called even after a failed lookup.
        /// </summary>
        VAResolverErrorFlag VAResolverBegin();

        /// <summary>
        /// On NO_ERROR, returnVa holds the resolved address; for any other flag its value should
        /// not be used.
        /// </summary>
        VAResolverErrorFlag VAResolverGetVA(string variableAccessName, ref uint returnVa);

        void VAResolverEnd();

        void RemoveAllLCDVariables();

        /// <summary>
        /// hasChanges tells the caller whether the symbol table was changed; removedVariables lists
        /// the names of the variables that were affected.
        /// </summary>
        void RemoveCIPForNonLCDVariables(out System.Collections.Generic.List<string> removedVariables, out bool hasChanges);

        int ValidateLCDVariables(out System.Collections.Generic.List<string> removedVariables);

        /// <summary>
        /// The classes argument is a mask, for example SymbolTableClasses.IO returns both inputs
        /// and outputs.
        /// </summary>
        IEnumerable<IAcfVariable> GetSymbolTableVariable(SymbolTableClasses classes);
    }
}
