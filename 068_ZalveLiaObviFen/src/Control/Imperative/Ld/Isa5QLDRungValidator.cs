/*
 * Single shared validator for ladder rungs. It runs the base checks, then reports rung
 * documentation longer than 255 characters as a validation result.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Ld {
  public class Isa5QLDRungValidator : Isa5Validator {
    static Isa5QLDRungValidator() {
      Singleton = new Isa5QLDRungValidator();
    }

    #region Singleton

    public static Isa5QLDRungValidator Singleton { get; private set; }

    #endregion

    #region Isa5Validator

    protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results) {
      // Base validation runs for any source, even when it is not an Isa5QLDRung.
      base.ValidateSourceCore(source, results);
      var isa5QLDRung = (source as Isa5QLDRung);
      if(isa5QLDRung == null) {
        return;
      }
      ValidateRungComment(isa5QLDRung, results);
    }

    #endregion

    private static void ValidateRungComment(Isa5QLDRung rung, ICollection<IAcfValidationResult> results) {
      if(rung == null || results == null) {
        return;
      }
      // Null documentation, or documentation of up to 255 characters, passes; a 300-character
      // comment adds one result whose message is formatted with 255 and 300.
      if (rung.Documentation == null || rung.Documentation.Length <= 255) {
        return;
      }
      string message = string.Format(Validation.InvalidRungCommentTextLenght, 255, rung.Documentation.Length);
      results.Add(new Isa5ValidationResult(rung, message, false));
    }
  }
}
