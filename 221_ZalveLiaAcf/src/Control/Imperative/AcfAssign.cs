/*
 * An assignment takes its value from its right operand and falls back to the base value when no
 * right operand is set. Validation reports an error for a missing left operand; otherwise it runs
 * the left operand's own validator.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents an assignment statement.
	/// </summary>
	public class AcfAssign :
		AcfBinary,
		IAcfAssign
	{
		protected override IAcfValue GetValueCore()
		{
			IAcfExpression right = this.Right;
			if (right != null)
			{
				return right.Value;
			}

			return base.GetValueCore();
		}

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			base.FillWithErrorsCore(results);

			// Check presence of Left part
			if (Left == null)
			{
				results.Add(new AcfValidationResult(this, ZalveLia.Acf.Globalization.Imperative.ExpectingVariableName, false));
				return;
			}
			else
			{ // Check Left validity
				// A left operand without a validator adds no results.
				if (Left.Validator != null)
					Left.Validator.Validate(Left, results);
			}
		}
	}
}
