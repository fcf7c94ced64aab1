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
        Socket,

        // The names below are those that the MicroLogix converter (210) reads from its instruction
        // mapping file and writes into the CCW project XML by name; no file gives their values, so
        // the next free ones are taken.
        Input,
        Output,
        InOut,
        InVar,
        OutVar,
        Global,
        DeviceVar,
        InputWithEnableOut,
        OutputWithEnableOut,
        // The kinds below are those that the dictionary viewpoints (144) and the variable property
        // descriptors (082) test; no file gives their values, so the next free ones are taken.
        Local,
        Temp,
        Constant,
        Message,
        Public,
        DirectlyRepresented,
        FunctionOutput,
        RetainBmc,
        SystemVariable,
        Circuit,
        ImplicitLocalVariable,
        LO,
        WI,
        // The names below are those that the workbench (096) tests and sets. The extensible inputs
        // of an operator (i1..iN) are one kind under three names (InputArgument, InputDerived,
        // VariableInputEdge); no file gives its value, so the next free one is taken. The others
        // are the kinds above under 096's names.
        InputArgument,
        InputVariable = VarInput,
        OutputVariable = VarOutput,
        InputEvent = EventInput,
        OutputEvent = EventOutput,
        Variable = Var,
        External = VarExternal,
        LocalConstant = Constant,
        InputDerived = InputArgument,
        VariableInputEdge = InputArgument
    }
}
