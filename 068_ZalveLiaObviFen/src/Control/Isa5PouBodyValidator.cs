/*
 * Validates a POU body by running the inherited Isa5Validator checks and then passing each of its
 * language containers to that container's own Validator; all of them append to the same results
 * collection. Containers are visited only when the body reports them initialized, so an
 * uninitialized body gets just the base checks.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5PouBodyValidator : Isa5Validator
    {
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSourceCore(source, results);

            var pouBody = (Isa5PouBody)source;
            if (pouBody.IsLanguageContainersInitialized())
                ValidateLanguageContainers(pouBody.LangageContainers, results);
        }

        private void ValidateLanguageContainers(IAcfCollection<IAcfLanguageContainer> languageContainers, ICollection<IAcfValidationResult> results)
        {
            foreach (IAcfLanguageContainer languageContainer in languageContainers)
                languageContainer.Validator.Validate(languageContainer, results);
        }
    }
}
