namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Location prefix of a directly represented variable. Its values are explicit, not positional.
    /// </summary>
    public enum AcfDirectVariableLocation
    {
        I = 73,

        Q = 81,

        M = 77,
        // The output location (%Q) under the name 096 uses.
        Output = Q,
        // No location (0), for a wiring that is not a direct address (068).
        Unspecified = 0
    }
}
