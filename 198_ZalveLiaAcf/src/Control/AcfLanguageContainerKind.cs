using System.ComponentModel;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Represents the language supported by workbench...
    /// </summary>
    [TypeConverter(typeof(AcfLocalizedEnumConverter))]
    public enum AcfLanguageContainerKind
    {
        /// <summary>
        /// Later members count up from zero: ST is 1, IEC61499 is 10. Inserting a member renumbers
        /// those after it.
        /// </summary>
        Custom = 0,
        ST,
        IL,
        LD,
        FBD,
        SAMA,
        SFC,
        ECC,
        FC,
        C89,
        IEC61499,
        // The name the workbench (096) uses.
        Sfc = SFC,
        // Kinds of 068 that have no standard counterpart (next free values).
        None = 11,
        Text,
        Boolean,
        STF,
        Isa5UserFullDefinedSfc,
        FbdCustom,
        ExtendedLadderDiagram,
        Mlge,
        Set,
        Step,
        Sfc4020,
        SingleJump4020,
        MultiStepActions4020,
        // The contact program editor, whose rungs the instruction library (284) orders and pins apart
        // (next free value).
        ContactProgram
    }
}
