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
        CompositeFunction = 18
    }
}
