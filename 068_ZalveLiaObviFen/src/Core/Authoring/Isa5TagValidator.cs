using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// Validates a tag (a variable group of a resource): its name, as for every symbolic element.
    /// </summary>
    public class Isa5TagValidator : Isa5SymbolicElementValidator
    {
    }
}
