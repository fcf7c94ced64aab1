/*
 * Validates an SFC language container after the base checks by requiring exactly one initial step
 * and then validating each of its statements. A source that is not such a container gets only the
 * base checks.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcLanguageContainerValidator : Isa5Validator
  {
    public static Isa5SfcLanguageContainerValidator Singleton = new Isa5SfcLanguageContainerValidator();

    protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
    {
      base.ValidateSourceCore(source, results);

      var container = source as Isa5SfcLanguageContainer;
      if (container == null)
        return;

      // Both zero and two or more initial steps yield NoSingleInitialSfcStep.
      bool isOnlyOneInitialStep = container.SfcStatements.OfType<IAcfStep>().Count(step => step.IsInitial) == 1;
      if (!isOnlyOneInitialStep)
        results.Add(new Isa5ValidationResult(container, Validation.NoSingleInitialSfcStep, false));

      // Each statement uses its own validator and adds to the same results list. The cast throws
      // for a statement that is not an IAcfVerifiablePart.
      foreach (IAcfSfcElement statement in container.SfcStatements)
        ((IAcfVerifiablePart) statement).Validator.Validate(statement, results);
    }
  }
}
