/*
 * Returns the member name from a lambda such as x => x.Name.
 */
using System;
using System.Linq.Expressions;

namespace ZalveLia.Workbench.Wpf
{
    public static class ObservableObjectLinq
    {

        /// <summary>
        /// source only lets T be inferred; its value is not read.
        /// </summary>
        public static string GetPropertyName<T, R>(this T source,
                Expression<Func<T, R>> expr)
        {
            // A body that is not a direct member access throws InvalidCastException.
            var body = (MemberExpression)expr.Body;
            return body.Member.Name;
        }

        public static string GetPropertyName<T, R>(
                Expression<Func<T, R>> expr)
        {
            var body = (MemberExpression)expr.Body;
            return body.Member.Name;
        }
    }
}
