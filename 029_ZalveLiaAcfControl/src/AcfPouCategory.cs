namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Origin category of a program unit definition.
    /// </summary>
    public enum AcfPouCategory
    {
        Standard,
        DeviceSpecific,
        UserDefined,
        External,
        System,
        // A program (248, 144, 068); no file gives its value, so the next one is taken.
        Program,
        // The categories below are those that the workbench's block selector and library (096) test;
        // no file gives their values, so the next free ones are taken.
        None,
        FunctionBlock,
        Sequential,
        ZalveLia,
        // Categories the ObviFen model (068) gives its POUs (single-instance blocks, functions, multi-instance
        // functions, constants), no file giving their values, so the next free ones are taken.
        Function = ZalveLia + 1,
        Block,
        MultiInstanceFunction,
        Constant,
        // A POU with a body of code, as the ObviFen monitoring (068) tests it; next free value.
        Body,
        // Categories 068 gives its functions and resources: C-coded POUs and conversion functions have no value in
        // any file, so the next free ones are taken.
        CPou,
        Conversion,
        // Categories 068's import session and POU viewpoint test (programs and function blocks, resource POUs);
        // no file gives their values, so the next free ones are taken.
        ProgramFunctionBlock = Conversion + 1,
        Resource,
        // Categories 068's data box and POU collection test (POUs with a structured body, functional POUs);
        // no file gives their values, so values no other name has are taken.
        StructuredBodied = 200,
        Functional = 201,
    }
}
