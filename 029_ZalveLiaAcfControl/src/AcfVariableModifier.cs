namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Storage modifier applied to a variable.
    /// </summary>
    public enum AcfVariableModifier
    {
        NonRetain,
        Retain,
        Constant,
        // No modifier: 144 clears Retain and Constant with it.
        None = NonRetain
    }
}
