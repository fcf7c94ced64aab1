using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	/// <summary>
	///   Represents an access to a variable. </summary>
	///
	public class Isa5QLDVariableAccess : Isa5VariableAccess, IAcfExpressionIdProvider
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="Isa5QLDVariableAccess"/> class with the specified expression.
		/// </summary>
		/// 
		/// <param name="expression">
		///   The expression. </param>
		public Isa5QLDVariableAccess(string expression)
			: base(expression)
		{ }

		/// <summary>
		///   Initializes a new instance of the <see cref="Isa5QLDVariableAccess"/> class. </summary>
		///
		public Isa5QLDVariableAccess() 
		{ }

		/// <summary>
		///   Gets the expression id. </summary>
		///
		/// <remarks>
		///   This id must be unique in the parent POU. </remarks>
		///
		public override IAcfId ExpressionId
		{
			// A new identifier is built on each read, so it reflects the current position of the
			// element.
			get
			{
				return new Isa5QLDExpressionId(this);
			}
		}
	}

	/// <summary>
	///   Represents the expression bodies of an imperative. </summary>
	///
	[Serializable]
	public class Isa5QLDExpressionId : IAcfId
	{
		/// <summary>
		/// Positions are collected leaf first and reversed at the end, so the string reads from
		/// outermost to innermost.
		/// </summary>
		private List<string> _expressionIds = new List<string>();

		/// <summary>
		///   Initializes a new instance of the <see cref="Isa5QLDExpressionId"/> class. </summary>
		///
		public Isa5QLDExpressionId(IAcfElement acfElement)
		{
			CalculateExpressionId(acfElement);
		}

		/// <summary>
		///   Retieves the expression id of an QLD element. </summary>
		/// 
		/// <param name="expression">
		///   The expression to compute the id from. </param>
		/// 
		protected virtual void CalculateExpressionId(IAcfElement expression)
		{
			IAcfElement element = expression;
			IAcfElement parent = expression.Parent;

			// Walks up to the first language container; elements without a text location add
			// nothing.
			while ((element != null) && (parent != null))
			{
				if (element is IAcfLanguageContainer)
				{
					break;
				}

				string position = FindPosition(element);

				if (!string.IsNullOrEmpty(position))
				{
					_expressionIds.Add(position);
				}

				element = parent;

				// Special case for pou calls in call
				if ((element is IAcfPouCall) && (element.Parent is IAcfPouCall))
				{
					parent = element.Parent;
					element = parent;

					while (parent is IAcfPouCall)
					{
						parent = parent.Parent;
					}
					continue;
				}

				parent = element.Parent;
			}

			_expressionIds.Reverse();
		}

		private static string FindPosition(IAcfElement acfElement)
		{
			if (            ((acfElement is IAcfExpression)
				            && (!(acfElement is IAcfSubBranch))
				            && (!(acfElement is IAcfBranch)))
				|| (acfElement is IAcfRung))
			{
				// A rung that is not an expression makes this null, and reading TextBufferLocation
				// then throws.
				var expression = acfElement as IAcfExpression;
				if (expression.TextBufferLocation != null)
				{
					// Column comes before line, e.g. "[4,12]".
					return string.Format("[{0},{1}]", expression.TextBufferLocation.TextBufferColumn, expression.TextBufferLocation.TextBufferLine);
				}
			}

			// Some elements have to be skipped
			return null;
		}

		/// <summary>
		///   Gets serialized ZalveLia 5 path form of the identifier. </summary>
		///
		/// <returns>
		///   The identifier as a <see cref="String"/>. </returns>
		///
		public string Serialize()
		{
			return this.ToString();
		}

		/// <summary>
		///   Retrieves the identifier as an <see cref="Int64"/>. </summary>
		/// 
		/// <returns>
		///   An <see cref="Int64"/> that contains a value converted from the numeric value of identifier. </returns>
		/// 
		public long ToInt64()
		{
			throw new NotSupportedException();
		}
			
		/// <summary>
		///   Returns the expression body. </summary>
		///
		public override string ToString()
		{
			// Yields an empty string when no positions were found, e.g. "[1,3],[4,12]" for two
			// levels.
			return string.Join(",", (from i in this._expressionIds
									 select i).ToArray());
		}
	}
}
