namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A data type of the IEC standard (BOOL, INT, REAL...).
    /// </summary>
    public interface IAcfElementaryType : IAcfDataType
    {
        AcfStandardDataType StandardDataType { get; set; }
    }
}
