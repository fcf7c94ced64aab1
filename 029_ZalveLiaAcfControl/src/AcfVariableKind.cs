namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Declaration section a variable belongs to.
    /// </summary>
    public enum AcfVariableKind
    {
        Var,
        VarAccessPath,
        VarTemp,
        VarGlobal,
        VarConfig,
        VarExternal,
        VarInput,
        VarOutput,
        VarInOut,
        VarDirectlyRepresented,
        EventInput,
        EventOutput,
        Plug,
        Socket
    }
}
