using System;
using System.Linq.Expressions;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Names of members read from lambda expressions, so that property change notifications
    /// and argument names follow renames.
    /// </summary>
    public static class MethodInfo<T>
    {
        /// <summary>
        /// The name of the property or field that the expression reads, as in () => Title.
        /// </summary>
        public static string PropertyName<TResult>(Expression<Func<TResult>> expression)
        {
            return MemberName(expression.Body);
        }

        /// <summary>
        /// The name of the property or field of T that the expression reads, as in x => x.Title.
        /// </summary>
        public static string PropertyName<TResult>(Expression<Func<T, TResult>> expression)
        {
            return MemberName(expression.Body);
        }

        private static string MemberName(Expression body)
        {
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not read a property or field.", nameof(body));
            }
            return member.Member.Name;
        }
    }
}
