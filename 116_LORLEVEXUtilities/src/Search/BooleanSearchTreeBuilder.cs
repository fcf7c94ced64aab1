/*
 * Builds a compiled predicate over TData from a parsed Boolean search. Each identifier becomes a
 * call to a comparison delegate that returns int?, each term tests that result against zero, and
 * And/Or conditions join terms with short-circuit operators. Every node refers to the single
 * shared parameter x, so GenerateFinalRet can wrap the finished tree in a lambda over that same
 * parameter and compile it. Identifier nodes are cached per filter and user text, so a repeated
 * identifier reuses one call node.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace LORLEVEX.Utilities.Search
{
	/// <summary>
	/// Implementation of <see cref="ISearchTreeBuilder{TTerm, TIdentifier, TCondition, TRet}"/>
	/// using <see cref="Expression"/> as the implementation type for the term, identifier and condition.
	/// </summary>
	public class BooleanSearchTreeBuilder<TData> : ISearchTreeBuilder<Expression, Expression, Expression, Func<TData, bool>>
	{
		/// <summary>
		/// The provider maps a filter and the user's text to a comparison whose zero result counts
		/// as a match.
		/// </summary>
		public BooleanSearchTreeBuilder(Func<FilterItem, string, Func<TData, int?>> compareProvider)
		{
			m_compareProvider = compareProvider;
		}

		#region ISearchTreeBuilder<Expression,Expression,Expression,Func<TData,bool>> Members

		public Expression ParseIdentifier(FilterItem filter, string userText)
		{
			var tupleParse = new Tuple<FilterItem, string>(filter, userText);

			Expression ret;
			if (!m_parseToCompareDictionary.TryGetValue(tupleParse, out ret))
			{
				var comparison = m_compareProvider(filter, userText);
				// A delegate bound to an instance has its method called on a constant holding that
				// instance, while a static delegate's method is called directly.
				if (comparison.Target != null)
				{
					ret = Expression.Call(Expression.Constant(comparison.Target), comparison.Method, m_parameter);
				}
				else
				{
					ret = Expression.Call(comparison.Method, m_parameter);
				}

				m_parseToCompareDictionary[tupleParse] = ret;
			}
			
			return ret;
		}

		public Expression ParseNotTerm(Expression identifier)
		{
			// This is a lifted comparison, so a null comparison result counts as not equal, and
			// the negated term matches it.
			return Expression.MakeBinary(ExpressionType.NotEqual, identifier, Expression.Constant(0, typeof(int?)));
		}

		public Expression ParseTerm(Expression identifier)
		{
			return Expression.MakeBinary(ExpressionType.Equal, identifier, Expression.Constant(0, typeof(int?)));
		}

		public Expression ParseRangeTerm(Expression minimum, Expression maximum)
		{
			var minExpression = Expression.MakeBinary(ExpressionType.GreaterThanOrEqual, minimum, Expression.Constant(0, typeof(int?)));
			var maxExpression = Expression.MakeBinary(ExpressionType.LessThanOrEqual, maximum, Expression.Constant(0, typeof(int?)));

			return Expression.MakeBinary(ExpressionType.AndAlso, minExpression, maxExpression);
		}

		public Expression ParseAndCondition(Expression first, Expression second)
		{
			return Expression.MakeBinary(ExpressionType.AndAlso, first, second);
		}

		public Expression ParseOrCondition(Expression first, Expression second)
		{
			return Expression.MakeBinary(ExpressionType.OrElse, first, second);
		}

		public Expression ParseCondition(Expression term)
		{
			return term;
		}

		public Func<TData, bool> GenerateFinalRet(Expression condition)
		{
			if (null == condition)
			{
				// An empty search yields a predicate that rejects every item.
				return (a) => false;
			}

			return Expression.Lambda<Func<TData, bool>>(condition, m_parameter).Compile();
		}

		#endregion

		readonly ParameterExpression m_parameter = Expression.Parameter(typeof(TData), "x");
		Func<FilterItem, string, Func<TData, int?>> m_compareProvider;
		Dictionary<Tuple<FilterItem, string>, Expression> m_parseToCompareDictionary = new Dictionary<Tuple<FilterItem, string>, Expression>();
	}
}
