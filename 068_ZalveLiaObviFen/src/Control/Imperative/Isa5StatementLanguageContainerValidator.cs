/*
 * Validates a statement container by delegating to each expression's own validator and collecting
 * every result into the shared list. The source is read as an expression-collection provider
 * first, falling back to a plain expression list; any other source adds nothing.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative {
  public class Isa5StatementLanguageContainerValidator : Isa5Validator {
    #region Isa5Validator

    protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results) {
      var provider = source as IAcfExpressionCollectionProvider;
      if ( provider != null) {
        ValidateExpressions( provider.Statements, results );
      } else {
        var expressions = source as IList<IAcfExpression>;
        if (expressions != null) {
          ValidateExpressions( expressions, results );
        }
      }
    }

    #endregion

    private static void ValidateExpressions(IList<IAcfExpression> expressions,
                                            ICollection<IAcfValidationResult> results) {
      // Results are added in the order of the expressions.
      foreach (var expression in expressions)
        expression.Validator.Validate(expression, results);
    }
  }
}
