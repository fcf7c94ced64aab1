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
        VariableInputEdge = InputArgument,
        // Kinds the ObviFen language containers (068) test that have no counterpart above, so the
        // next free values are taken.
        Shared = InputArgument + 1,
        EnableOutput,
        BooleanSignal,
        None,
        // The retain, image and unknown kinds of 068's variables have no counterpart, so the next free values
        // are taken.
        Unknown = None + 1,
        ExternalRetainVariable,
        InternalRetainVariable,
        SavedVariable,
        RetainParameter,
        InputImage,
        OutputImage,
        Internal,
        ExternalOutput,
        // A user system variable and a volatile (monitoring-only) variable (068's online sessions) have no
        // counterpart, so the next free values are taken.
        UserSystem = ExternalOutput + 1,
        Volatile,
        // Kinds 068's function blocks and resources give variables (the events of a block, the parameters of a
        // local block, system variables); no file gives their values, so values no other name has are taken.
        EventInput3 = 100,
        EventOutput3 = 101,
        Parameter = 102,
        Structure = 103,
        // Kinds 068's XML import and viewpoints give: aliases, rising-edge triggers, internal inputs and binding connections have no counterpart, so
        // values no other name has are taken.
        Alias = 104,
        PTrig = 105,
        InternalIn = 106,
        InputConnection = 107,
        OutputConnection = 108,
        InputOutputConnection = 109,
        // EN and the I/O module variables (068's POU calls, FBD parser and POU collection) have no counterpart, so values no other name has are taken.
        EnabledInput = 200,
        HwModuleInput_OneBit = 201,
        HwModuleInput_MultipleBits = 202,
        HwModuleOutput = 203,
        // The variable that stands for a channel while no other is wired to it (068's I/O module variables and
        // symbols): a directly represented variable of the resource, which 068 keeps with its direct-variable type
        // modifier and reads back as VarDirectlyRepresented, the kind a channel's own wiring test looks for.
        Module = VarDirectlyRepresented,
        DirectVariable = VarDirectlyRepresented,
        // The I/O wiring editor's (366) wirable kind: a resource's own variable, which 068 gives as Var.
        GLOBAL = Var,
        // 103's export: an I/O address variable is a directly represented one; a resource's own
        // variable (user system variables, interrupts) has no counterpart, so a value no other name has.
        Resource = 251,
        // A variable kept out of the user's view (126's motion axis variables); no file gives its
        // value, so a value no other name has.
        Private = 252,
        // The I/O wiring editor (366) leaves out a variable of a library, and shows a variable whose type does
        // not fit its channel as not wired; neither has a counterpart, so values no other name has are taken.
        VariableLib = 253,
        Uncompatible = 254,
        // A label field of a structure, which the LCD display (184) leaves out of a variable's fields;
        // no file gives its value, so a value no other name has.
        Label = 259,
        // A kind that 285's plug-in module removal keeps on the resource: no channel's I/O variable and no variable
        // wired by the user has it, and no file gives its value, so a value no other name has.
        Channel = 260
    }
}
