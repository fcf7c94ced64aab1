namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// IEC 61131-3 kind of a POU, as stored in the POU tables (RefPOUtype): 2 is a function.
    /// </summary>
    public enum AcfPouIecType
    {
        Function = 2
    }
}
