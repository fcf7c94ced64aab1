namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// Scope and access codes of the project tables: RefTypeAccess 1 marks an exported (output)
    /// type or defined word, 2 a read-only one, 3 read/write without check; RefScope 2 is a POU's
    /// local (private) scope; RefParDirection 3 is a function's output parameter. A missing access
    /// counts as public.
    /// </summary>
    public enum AcfSymbolScope
    {
        Public = 0,
        Output = 1,
        Private = 2,
        ReadWriteAccess = 3
    }
}
