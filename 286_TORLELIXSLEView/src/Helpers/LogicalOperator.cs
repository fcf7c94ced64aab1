/*
 * Declares a two-member enumeration that picks Or or And as a logical operator.
 */
using TORLELIX.SLE.Globalization;
using System.Windows.Markup;

namespace TORLELIX.SLE.View.Helpers
{
    public enum LogicalOperator
    {
        Or,
        And
    }
}
