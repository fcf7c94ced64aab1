namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Order matters: the magnitude table is indexed by these implicit values. Add new members only
    /// at the end and extend the table too.
    /// </summary>
    public enum AcfStandardDataType
    {
        Any,
        AnyDerived,
        AnyElementary,
        AnyBit,
        Bool,
        BoolREdge,
        BoolFEdge,
        Byte,
        Word,
        DWord,
        LWord,
        AnyString,
        String,
        WString,
        AnyDate,
        Date,
        DT,
        /// <summary>
        /// Alias of DT, so it shares DT's value and takes no table slot.
        /// </summary>
        DateTime = DT,
        Tod,
        /// <summary>
        /// Alias of Tod, with no separate value.
        /// </summary>
        TimeOfDay = Tod,
        AnyMagnitude,
        Time,
        AnyNum,
        AnyReal,
        Real,
        LReal,
        AnyInt,
        SInt,
        Int,
        Dint,
        Lint,
        USInt,
        UInt,
        UDInt,
        ULInt,
        AnyArray,
        AnyStructure,
        AnyDefinedType,
        AnyEnum,
        AnyRange,
        AnyPouInstance,
        SafeBool,
        // The types below come after SafeBool so that the positions above keep their values.
        Unknown,
        Bit,
        IBool,
        BitIndicator,
        Structure,
        // 103's export of user data types names it so.
        Union,
        Dictionary,
        List,
        Array,
        // Read by the dictionary viewpoints (144); no file gives their values, so the next free
        // ones are taken.
        FunctionBlock,
        Undefined,
        // The names below are those that the workbench (096) reads. No file gives the values of
        // the first ones (Double is tested beside LReal), so the next free ones are taken; the
        // last ones are the types above under its names.
        BigStructure,
        I2W,
        LTime,
        Event,
        Double,
        Boolean = Bool,
        DInt = Dint,
        LInt = Lint,
        DateAndTime = DT,
        // Types the ObviFen language containers (068) test that have no counterpart above, so the
        // next free values are taken.
        Direct = Double + 1,
        Void,
        MulReal,
        D_O,
        // Types the ObviFen online sessions (068) read: they stand beside types above in its value
        // conversion switch, so they take the next free values.
        UnsignedShortInt = D_O + 1,
        UnsignedInt,
        UnsignedDoubleInt,
        LongInt,
        SReal,
        Float,
        Value,
        Cycle,
        Simple,
        TBOOLEAN,
        // A time in 10 ms steps: 068's I/O channels give it a letter of its own beside Time (next free value).
        T10Msec = TBOOLEAN + 1,
  }
}
