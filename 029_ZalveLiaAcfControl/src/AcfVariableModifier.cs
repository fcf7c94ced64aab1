namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Storage modifier applied to a variable.
    /// </summary>
    public enum AcfVariableModifier
    {
        NonRetain,
        Retain,
        Constant
    }
}
