/*
 * Validates a POU body with the base validator, then runs a POU validator on the POU that owns it.
 * One overload takes the POU from the source's parent and the other from the given context. When
 * that element is not an IIsa5Pou, only the base checks are added to the results.
 */
namespace ZalveLia.ObviFen.Core.Authoring
{
    using System.Collections.Generic;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Control;

    public class Isa5PouBodyValidator : Isa5Validator
    {
        private readonly Isa5PouValidator _pouValidator = new Isa5PouValidator();

        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSourceCore(source, results);

            var pou = source.Parent as IIsa5Pou;
            if (pou == null)
            {
                return;
            }

            this._pouValidator.Validate(pou, results);
        }

        protected override void ValidateSourceCore(IAcfElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSourceCore(source, context, results);

            var pou = context as IIsa5Pou;
            if (pou == null)
            {
                return;
            }

            this._pouValidator.Validate(pou, results);
        }
    }
}
