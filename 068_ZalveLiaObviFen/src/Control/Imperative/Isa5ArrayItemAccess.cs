/*
 * Resolves an array subscript expression against a left-hand array variable and checks it. On each
 * reference update, the subscript text is split at its commas and each part is parsed into an
 * expression held in Statements. Nested element accesses then refresh their own references.
 * Finally, a volatile proxy variable typed as the array's element type is built to stand for the
 * item. Validation requires one subscript per array dimension and compares literal unsigned
 * subscripts against each dimension's bounds.
 */
namespace ZalveLia.ObviFen.Control.Imperative
{
	using Acf.Core.Authoring;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;
	using ZalveLia.ObviFen.Control;

	public class Isa5ArrayItemAccess : Isa5VariableAccess, IAcfArrayItemAccess
	{
		/// <summary>
		/// The array-side access, set through Left. Its Variable and DataType feed both proxy
		/// creation and index validation.
		/// </summary>
		private IAcfVariableAccess _leftAccess;

		protected override void UpdateVariableReference(IAcfSymbolicElementTable symbolsTable, string expressionText)
		{
			// Subscripts are rebuilt first so that the loop below sees the current expressions.
			// The proxy is created last, after every reference is current.
			UpdateSubAccesses(symbolsTable, expressionText);

			// Update every expression statements, variables references can change between validations *EVEN IN LITERAL* !!!!
			foreach (var expressionStatement in Statements.OfType<IAcfElementAccess>())
			{
				expressionStatement.UpdateReferences(symbolsTable);
			}

			// Is response for injecting the variable in the context
			Variable = TryCreateAllocatedVariable(expressionText);
		}

		protected override void UpdateSubAccesses(IAcfSymbolicElementTable symbolsTable, string expressionText)
		{
			// ParseSubscriptList returns a deferred query, so the parsing actually runs inside
			// AddRange, after the old sub-accesses have been cleared.
			var subscripts = ParseSubscriptList(symbolsTable, expressionText);
			ResetSubAccesses();
			Statements.AddRange(subscripts);
		}

		protected override bool IsLiteral()
		{
			return false;
		}

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			ValidateIndexes(results);
		}

		private IEnumerable<IAcfExpression> ParseSubscriptList(IAcfSymbolicElementTable symbolsTable, string subscriptList)
		{
			IEnumerable<string> subscripts = SplitCommas(subscriptList);
			var parser = (Isa5ExpressionParser)CreatePart(typeof(Isa5ExpressionParser));
			PostInitializeChild(parser);
			return subscripts.Select(subscript => parser.ParseExpression(symbolsTable, subscript));
		}

		/// <summary>
		/// Cuts the text at each comma reported by the expression parser, with -1 taken to mean no
		/// further comma. For "i,j+1", a comma at 1 gives "i", the scan resumes at 2, and the rest
		/// gives "j+1". An empty string still yields one empty part. A trailing comma adds no empty
		/// last part because the loop stops once the index reaches the length.
		/// </summary>
		private static IEnumerable<string> SplitCommas(string expression)
		{
			var splits = new List<string>();
			int expressionIndex = 0;

			do
			{
				var indexOfComma = Isa5ExpressionParser.IndexOfComma(expressionIndex, expression);

				var length = indexOfComma == -1 ? expression.Length - expressionIndex : indexOfComma - expressionIndex;
				splits.Add(expression.Substring(expressionIndex, length));
				expressionIndex += length;
				// Steps past the comma itself.
				expressionIndex++;
			} while (expressionIndex < expression.Length);

			return splits;
		}

		/// <summary>
		/// Returns the literal's value only when it is an elementary value whose standard type is
		/// ULInt. Any other literal yields null, so its index is not range-checked.
		/// </summary>
		private static IAcfElementaryValue TryGetIndexAsInteger(IAcfLiteralAccess literalAccess)
		{
			if (literalAccess.Value == null)
			{
				return null;
			}

			var eltValue = literalAccess.Value as IAcfElementaryValue;

			if (eltValue == null)
			{
				return null;
			}

			if (eltValue.DataType == null)
			{
				return null;
			}

			if (eltValue.DataType.StandardDataType != AcfStandardDataType.ULInt)
			{
				return null;
			}

			return eltValue;
		}

		private IAcfVariable TryCreateAllocatedVariable(string name)
		{
			if (!IsValidLeftVariableDataType())
			{
				return null;
			}

			var arrayType = (IAcfArrayType)_leftAccess.Variable.DataType;

			// Notifications are suspended while the proxy is built and configured.
			using (CreateNotificationSuspendToken())
			{
				// The proxy is named after the subscript text in brackets, so "i,j" gives "[i,j]".
				// It takes the element type and copies kind, access rights and status from the
				// array variable, which becomes its parent.
				var proxy = new Isa5VolatileVariable
				            {
					            Name = string.Format("[{0}]", name), 
					            DataType = arrayType.ElementDataType,
								Kind = _leftAccess.Variable.Kind,
								AccessRights = _leftAccess.Variable.AccessRights
				            };
				proxy.SetStatus(_leftAccess.Variable.Status);
				proxy.Parent = _leftAccess.Variable;
				return proxy.GetProxy();
			}
		}

		private void ValidateIndexes(ICollection<IAcfValidationResult> results)
		{
			// A wrong dimension count or a left side that is not an array gives a single error and
			// skips the bounds check.
			if (!IsValidArrayItem())
			{
				results.Add(new AcfValidationResult(this, Globalization.Validation.InvalidArrayItem, false));
				return;
			}

			var arrayType = (IAcfArrayType)Left.DataType;

			// Only subscripts that are literals with a ULInt value are checked. Each one outside
			// its dimension's inclusive Lower..Upper range adds its own error, so with bounds
			// 1..10 both 0 and 11 are reported while 10 passes.
			for (int i = 0; i < arrayType.ArrayDimensions.Count; i++)
			{
				var subExpression = Statements[i] as IAcfLiteralAccess;

				if (subExpression == null)
				{
					continue;
				}

				var subscript = TryGetIndexAsInteger(subExpression);

				if (subscript == null)
				{
					continue;
				}

				var dimension = arrayType.ArrayDimensions[i];

				if (dimension == null)
				{
					continue;
				}

				if (subscript.LintValue < dimension.Lower || subscript.LintValue > dimension.Upper)
				{
					results.Add(new AcfValidationResult(this, Globalization.Validation.ArrayIndexOutOfRange, false));
				}
			}
		}

		private bool IsValidLeftVariable()
		{
			return _leftAccess != null && _leftAccess.Variable != null;
		}

		private bool IsValidLeftVariableDataType()
		{
			return IsValidLeftVariable() && _leftAccess.Variable.DataType != null && _leftAccess.Variable.DataType.StandardDataType == AcfStandardDataType.Array;
		}

		private bool IsValidArrayItem()
		{
			if (!IsValidLeftVariableDataType())
			{
				return false;
			}

			var arrayType = (IAcfArrayType)Left.DataType;
			
			// The number of subscripts must equal the number of dimensions; a two-dimensional
			// array needs exactly two.
			if (arrayType.ArrayDimensions.Count != Statements.Count)
			{
				return false;						
			}

			return true;
		}

		#region Members for IAcfArrayElementAccess

		public IAcfExpression Left
		{
			get { return _leftAccess; }
			// The setter casts, so any value assigned must be an IAcfVariableAccess.
			set { _leftAccess = (IAcfVariableAccess)value; }
		}
		#endregion
	}
}
