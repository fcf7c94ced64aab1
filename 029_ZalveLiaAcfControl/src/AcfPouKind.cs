namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Kind of program unit. Each member has an explicit value, so reordering keeps numbers stable.
    /// </summary>
    public enum AcfPouKind
    {
        Program = 0,

        Function = 1,

        FunctionBlock = 2,

        BasicFunctionBlock = 3,

        CompositeFunctionBlock = 4,

        ServiceInterface = 5,

        SubApplication = 6,

        Adapter = 7,

        Operator = 8,

        Application = 9,

        // A plain program unit, as 248 tells the programs of a collection (Kind Pou, Category
        // Program); no file gives its value, so the next free one is taken.
        Pou = 10,
        // An inline unit, as 144 tests a variable's POU; no file gives its value, so the next
        // free one is taken.
        Inline = 11,
        // The kinds below are those that the workbench's block selector and library (096) test; no
        // file gives their values, so the next free ones are taken.
        Undefined = 12,
        Thread = 13,
        Configuration = 14,
        Resource = 15,
        Alarm = 16,
        Composite = 17,
        CompositeFunction = 18,
        // An SFC action POU (068's language containers) has no kind above, so the next free value is taken.
        SFCAction = 19,
        // Alias and PFC POUs (068's POU checks) have no kind above, so the next free values are taken.
        Alias = 20,
        Pfc = 21,
        // An SFC program holds sub function blocks like a function block (068), so it is a kind of its own.
        SfcProgram = 22,
        // Procedures and classes (068's online sessions and targets) have no kind above, so the next free
        // values are taken.
        Procedure = 23,
        Class = 24,
        // Kinds 068 tells apart in its library (property blocks, IEC 61499 applications); no file gives their
        // values, so values no other name has are taken.
        Property = 100,
        IEC61499Application = 101,
        // Kinds 068's XML import tests: an IEC 61499 program and a dispatching POU of a resource; no file gives
        // their values, so values no other name has are taken.
        Program1499 = 102,
        Dispatching = 103,
        // The frame's program kind, subroutines and methods (068's STF frame generator and body documents) have
        // no counterpart, so values no other name has are taken.
        AProgram = 200,
        ASubroutine = 201,
        AMethod = 202,
        // A global variable list, which the instruction library (284) leaves out of its lists; no file gives its
        // value, so a value no other name has is taken.
        GVL = 203
    }
}
