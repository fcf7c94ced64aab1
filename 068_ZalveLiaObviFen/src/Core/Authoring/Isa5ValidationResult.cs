using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Aam;
using ZalveLia.ObviFen.Viewpoints.Dictionary;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// Validation result for elements of this tool. It passes everything to AcfValidationResult
    /// unchanged and adds no state of its own.
    /// </summary>
    public class Isa5ValidationResult : AcfValidationResult
    {
        public Isa5ValidationResult(IAcfElement source, string message, bool isValid)
            : base(source, message, isValid)
        {

        }

        /// <summary>
        /// The name of the property at fault is handed to the base type, which stores it as the tag.
        /// </summary>
        public Isa5ValidationResult(IAcfElement source, string message, bool isValid, string propertyName)
            : base(source, message, propertyName, isValid)
        {

        }
    }
}
