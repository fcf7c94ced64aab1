/*
 * Adds to the base validation one check for SFC jumps: a jump whose Step is null gets a result
 * with the InvalidSfcJumpAssignation message. Any other source gets only the base checks. A shared
 * Singleton instance is exposed.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcJumpValidator : Isa5Validator
  {
    public static Isa5SfcJumpValidator Singleton = new Isa5SfcJumpValidator();

    #region Overrides of Isa5Validator

    protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
    {
      base.ValidateSourceCore(source, results);

      var sfcJump = source as Isa5SfcJump;
      if (sfcJump == null)
        return;

      ValidateJumpAssignation(sfcJump, results);
    }

    #endregion

    private static void ValidateJumpAssignation(IAcfSfcJump jump, ICollection<IAcfValidationResult> results)
    {
      if (jump.Step != null)
        return;

      results.Add(new Isa5ValidationResult(jump, Validation.InvalidSfcJumpAssignation, false));
    }
  }
}
