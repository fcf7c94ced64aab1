using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// A collection of validation results.
    /// </summary>
    public class Isa5ValidationResultCollection : AcfValidationResultCollection
    {
    }
}
