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
        None = NonRetain,
        // A parameter passed by value, with no modifier: 096 sets it on new inputs and outputs.
        ByValue = NonRetain,
        // Static under 068's name: a block system variable keeps its value; no file gives it, so the next value is taken.
        Static = 3
    }
}
