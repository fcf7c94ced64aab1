/*
 * Builds LINQ expression trees of the form T => bool, or T => int for constants, so that tests on
 * one item type can be combined and still passed to anything that consumes expression trees.
 * Constant lambdas start a chain. Every binary combinator goes through MakeBinary, which rebinds
 * the second lambda's parameter to the first lambda's parameter before joining the two bodies.
 * Each result is again a one-parameter lambda, so calls nest freely, e.g. And(Or(a, b), c).
 */
using System;
using System.Linq.Expressions;

namespace LORLEVEX.Utilities.Search
{
    public static class PredicateBuilder
    {
        /// <summary>
        /// A neutral start for a chain of And calls, since true &amp;&amp; x behaves like x;
        /// False&lt;T&gt; does the same for a chain of Or calls.
        /// </summary>
        public static Expression<Func<T, bool>> True<T>()
        {
            return a => true;
        }

        public static Expression<Func<T, bool>> False<T>()
        {
            return a => false;
        }

        /// <summary>
        /// Same shape as True/False but for a value known only at run time; the parameter is named
        /// "val" and the body never uses it.
        /// </summary>
        public static Expression<Func<T, bool>> Boolean<T>(bool value)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "val");
            var exp = Expression.Constant(value, typeof(bool));
            var lambda = Expression.Lambda<Func<T, bool>>(exp, parameter);

            return lambda;
        }

        /// <summary>
        /// An integer constant lambda for one side of the int comparisons below, e.g. GreaterThan(x
        /// =&gt; x.Count, Int32&lt;T&gt;(3)) yields x =&gt; x.Count &gt; 3.
        /// </summary>
        public static Expression<Func<T, int>> Int32<T>(int value)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "val");
            var exp = Expression.Constant(value, typeof(int));
            var lambda = Expression.Lambda<Func<T, int>>(exp, parameter);

            return lambda;
        }

        /// <summary>
        /// OrElse and AndAlso short-circuit, so in the compiled delegate the second test runs only
        /// when the first does not already decide the result.
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(Expression<Func<T, bool>> expressionA, Expression<Func<T, bool>> expressionB)
        {
            return MakeBinary<T, bool, bool>(ExpressionType.OrElse, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> And<T>(Expression<Func<T, bool>> expressionA, Expression<Func<T, bool>> expressionB)
        {
            return MakeBinary<T, bool, bool>(ExpressionType.AndAlso, expressionA, expressionB);
        }

        /// <summary>
        /// Compares two boolean tests on the same item, so Equal acts as exclusive NOR and NotEqual
        /// as exclusive OR of the two tests.
        /// </summary>
        public static Expression<Func<T, bool>> Equal<T>(Expression<Func<T, bool>> expressionA, Expression<Func<T, bool>> expressionB)
        {
            return MakeBinary<T, bool, bool>(ExpressionType.Equal, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> NotEqual<T>(Expression<Func<T, bool>> expressionA, Expression<Func<T, bool>> expressionB)
        {
            return MakeBinary<T, bool, bool>(ExpressionType.NotEqual, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> Equal<T>(Expression<Func<T, int>> expressionA, Expression<Func<T, int>> expressionB)
        {
            return MakeBinary<T, int, bool>(ExpressionType.Equal, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> NotEqual<T>(Expression<Func<T, int>> expressionA, Expression<Func<T, int>> expressionB)
        {
            return MakeBinary<T, int, bool>(ExpressionType.NotEqual, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> LessThan<T>(Expression<Func<T, int>> expressionA, Expression<Func<T, int>> expressionB)
        {
            return MakeBinary<T, int, bool>(ExpressionType.LessThan, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> LessThanOrEqual<T>(Expression<Func<T, int>> expressionA, Expression<Func<T, int>> expressionB)
        {
            return MakeBinary<T, int, bool>(ExpressionType.LessThanOrEqual, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> GreaterThan<T>(Expression<Func<T, int>> expressionA, Expression<Func<T, int>> expressionB)
        {
            return MakeBinary<T, int, bool>(ExpressionType.GreaterThan, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> GreaterThanOrEqual<T>(Expression<Func<T, int>> expressionA, Expression<Func<T, int>> expressionB)
        {
            return MakeBinary<T, int, bool>(ExpressionType.GreaterThanOrEqual, expressionA, expressionB);
        }

        /// <summary>
        /// Expression.MakeBinary chooses the equality operator for TVal when the tree is built and
        /// throws InvalidOperationException if none applies.
        /// </summary>
        public static Expression<Func<T, bool>> Equal<T, TVal>(Expression<Func<T, TVal>> expressionA, Expression<Func<T, TVal>> expressionB)
        {
            return MakeBinary<T, TVal, bool>(ExpressionType.Equal, expressionA, expressionB);
        }

        public static Expression<Func<T, bool>> NotEqual<T, TVal>(Expression<Func<T, TVal>> expressionA, Expression<Func<T, TVal>> expressionB)
        {
            return MakeBinary<T, TVal, bool>(ExpressionType.NotEqual, expressionA, expressionB);
        }

        /// <summary>
        /// Only expressionA's parameter survives into the result. Example: And(x =&gt; x &gt; 1, y
        /// =&gt; y &lt; 5) gives x =&gt; x &gt; 1 &amp;&amp; x &lt; 5.
        /// </summary>
        private static Expression<Func<T, TTypeRet>> MakeBinary<T, TMethodRet, TTypeRet>(ExpressionType expressionType, Expression<Func<T, TMethodRet>> expressionA, Expression<Func<T, TMethodRet>> expressionB)
        {
            // Without this rewrite the joined body would still reference y, a parameter the new
            // lambda does not declare, and compiling it would throw.
            Expression bExpr = new ReplaceExpressionVisitor(expressionB.Parameters[0], expressionA.Parameters[0]).Visit(expressionB.Body);
            Expression aExpr = Expression.MakeBinary(expressionType, expressionA.Body, bExpr);
            return Expression.Lambda<Func<T, TTypeRet>>(aExpr, expressionA.Parameters);
        }

        /// <summary>
        /// Replaces one exact node with another. Matching is by reference, so a different parameter
        /// with the same name and type is left alone.
        /// </summary>
        private class ReplaceExpressionVisitor : ExpressionVisitor
        {
            private readonly Expression m_originalValue;
            private readonly Expression m_replaceValue;

            public ReplaceExpressionVisitor(Expression originalValue, Expression replaceValue)
            {
                m_originalValue = originalValue;
                m_replaceValue = replaceValue;
            }

            public override Expression Visit(Expression node)
            {
                if (ReferenceEquals(node, m_originalValue))
                {
                    node = m_replaceValue;
                }

                // Passing the node on to base.Visit lets the visitor reach the children of nodes
                // that did not match.
                return base.Visit(node);
            }
        }
    }
}
