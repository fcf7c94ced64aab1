using System;
using System.Linq.Expressions;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Names a property from a lambda such as () => this.DeviceName, so property change
    /// notifications need no string literals.
    /// </summary>
    public static class ExpressionHelper
    {
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var member = property.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not name a property.", "property");
            }
            return member.Member.Name;
        }
    }
}
