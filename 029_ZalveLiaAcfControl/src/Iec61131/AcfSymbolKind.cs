namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// Kind of a symbol or parameter, as stored in RefVarInstance / RefParamInstance: 1 is a
    /// variable whose type is a data type (Definition_type), 4 a variable bound to an I/O channel.
    /// </summary>
    public enum AcfSymbolKind
    {
        Acf = 1,
        IoVariable = 4
    }
}
