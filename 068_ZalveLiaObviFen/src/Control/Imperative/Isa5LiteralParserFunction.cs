using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Imperative
{
    /// <summary>
    /// Delegate used to access the correct method corresponding
    /// to the data type of the literal to set.
    /// </summary>
    /// <param name="symbolTable">The symbol table (access the compound constant values)</param>
    /// <param name="textValue">The value to set as a string</param>
    /// <returns>An AcfValue built according to the specified string</returns>
    public delegate IAcfValue Isa5LiteralParserFunction(IAcfSymbolicElementTable symbolTable, string textValue);
}
