/*
 * Gives an assignment's direction and symbol. NotAppliable is the enum's zero value, so it is the
 * default of an unset field.
 */
namespace ZalveLia.Workbench.Aam.CrossReference {
    using System;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;


    [Serializable]
    public enum WbAssignmentDirection {
        NotAppliable,
        ReadingFrom,
        WritingTo
    }

    public interface IWbCrossReferenceInfoAssignment {
        WbAssignmentDirection Direction { get; }

        IAcfSymbolicElement AssignSymbol { get; }
    }
}
