/*
 * Provides generic arithmetic, bitwise, comparison and conversion operations for any type argument
 * by building LINQ expression trees and compiling them into delegates. Each operation has a nested
 * generic helper class with a static delegate field. That field is created once, when the helper
 * is initialized for a closed type, so later calls only invoke the cached delegate. The public
 * methods forward straight to these fields. The "With" variants take a second operand of another
 * type, which GetBinaryExpression converts to the result type when no operator exists for the
 * mixed pair.
 */
using System;
using System.Linq.Expressions;

namespace LORLEVEX.Utilities
{
  public static class MathGeneric
  {
    private class HelperAbs<T>
    {
      /// <summary>
      /// Compares against default(T), which is zero for the numeric types, and negates only values
      /// below it: Abs(-3) gives 3 and Abs(4) gives 4. The negation is unchecked, so negating
      /// int.MinValue gives int.MinValue.
      /// </summary>
      public static Func<T, T> Abs = value =>
      {
        if (HelperLessThan<T>.LessThan(value, default(T)))
          return HelperNegate<T>.Negate(value);
        return value;
      };
    }
    private class HelperAdd<T>
    {
      /// <summary>
      /// Expression.Add is unchecked, so integer overflow wraps; for example, Add(int.MaxValue, 1)
      /// gives int.MinValue.
      /// </summary>
      public static Func<T, T, T> Add = GetBinaryExpression<T, T, T>(ExpressionType.Add);
    }
    private class HelperAddWith<T, TArg>
    {
      /// <summary>
      /// For AddWith&lt;double, int&gt;(1.5, 2), no double + int operator is defined, so
      /// GetBinaryExpression converts the int to double and returns 3.5.
      /// </summary>
      public static Func<T, TArg, T> AddWith = GetBinaryExpression<T, TArg, T>(ExpressionType.Add);
    }
    private class HelperAnd<T>
    {
      /// <summary>
      /// For integer types this is a bitwise AND; for bool it is a logical AND that evaluates both
      /// operands.
      /// </summary>
      public static Func<T, T, T> And = GetBinaryExpression<T, T, T>(ExpressionType.And);
    }
    private class HelperDecrement<T>
    {
      /// <summary>
      /// Returns the value minus one and leaves the argument itself unchanged; Increment works the
      /// same way with plus one.
      /// </summary>
      public static Func<T, T> Decrement = GetUnaryExpression<T>(ExpressionType.Decrement);
    }
    private class HelperDivide<T>
    {
      /// <summary>
      /// Integer division truncates toward zero, so Divide(7, 2) gives 3; an integer divisor of
      /// zero throws DivideByZeroException, while double division gives infinity or NaN.
      /// </summary>
      public static Func<T, T, T> Divide = GetBinaryExpression<T, T, T>(ExpressionType.Divide);
    }
    private class HelperDivideWith<T, TArg>
    {
      public static Func<T, TArg, T> DivideWith = GetBinaryExpression<T, TArg, T>(ExpressionType.Divide);
    }
    private class HelperEqual<T>
    {
      /// <summary>
      /// Uses the type's == operator from the expression tree, not IEquatable&lt;T&gt;.Equals.
      /// </summary>
      public static Func<T, T, bool> Equal = GetBinaryExpression<T, T, bool>(ExpressionType.Equal);
    }
    private class HelperExclusiveOr<T>
    {
      public static Func<T, T, T> ExclusiveOr = GetBinaryExpression<T, T, T>(ExpressionType.ExclusiveOr);
    }
    private class HelperGreaterThan<T>
    {
      public static Func<T, T, bool> GreaterThan = GetBinaryExpression<T, T, bool>(ExpressionType.GreaterThan);
    }
    private class HelperGreaterThanOrEqual<T>
    {
      public static Func<T, T, bool> GreaterThanOrEqual = GetBinaryExpression<T, T, bool>(ExpressionType.GreaterThanOrEqual);
    }
    private class HelperIncrement<T>
    {
      public static Func<T, T> Increment = GetUnaryExpression<T>(ExpressionType.Increment);
    }
    private class HelperLeftShift<T>
    {
      /// <summary>
      /// Both the value and the shift count have type T; the With form lets the count have its own
      /// type, as in LeftShiftWith&lt;long, int&gt;(1L, 3), which gives 8.
      /// </summary>
      public static Func<T, T, T> LeftShift = GetBinaryExpression<T, T, T>(ExpressionType.LeftShift);
    }
    private class HelperLeftShiftWith<T, TArg>
    {
      public static Func<T, TArg, T> LeftShiftWith = GetBinaryExpression<T, TArg, T>(ExpressionType.LeftShift);
    }
    private class HelperLessThan<T>
    {
      /// <summary>
      /// Abs also uses this delegate to decide whether to negate.
      /// </summary>
      public static Func<T, T, bool> LessThan = GetBinaryExpression<T, T, bool>(ExpressionType.LessThan);
    }
    private class HelperLessThanOrEqual<T>
    {
      public static Func<T, T, bool> LessThanOrEqual = GetBinaryExpression<T, T, bool>(ExpressionType.LessThanOrEqual);
    }
    private class HelperModulo<T>
    {
      /// <summary>
      /// Follows the C# % rule: the result takes the sign of the dividend, so Modulo(-7, 3) gives
      /// -1.
      /// </summary>
      public static Func<T, T, T> Modulo = GetBinaryExpression<T, T, T>(ExpressionType.Modulo);
    }
    private class HelperModuloWith<T, TArg>
    {
      public static Func<T, TArg, T> ModuloWith = GetBinaryExpression<T, TArg, T>(ExpressionType.Modulo);
    }
    private class HelperMultiply<T>
    {
      public static Func<T, T, T> Multiply = GetBinaryExpression<T, T, T>(ExpressionType.Multiply);
    }
    private class HelperMultiplyWith<T, TArg>
    {
      public static Func<T, TArg, T> MultiplyWith = GetBinaryExpression<T, TArg, T>(ExpressionType.Multiply);
    }
    private class HelperNegate<T>
    {
      public static Func<T, T> Negate = GetUnaryExpression<T>(ExpressionType.Negate);
    }
    private class HelperNot<T>
    {
      /// <summary>
      /// For integer types Expression.Not is a bitwise complement, the same as OnesComplement; for
      /// bool it is a logical negation.
      /// </summary>
      public static Func<T, T> Not = GetUnaryExpression<T>(ExpressionType.Not);
    }
    private class HelperNotEqual<T>
    {
      public static Func<T, T, bool> NotEqual = GetBinaryExpression<T, T, bool>(ExpressionType.NotEqual);
    }
    private class HelperOnesComplement<T>
    {
      public static Func<T, T> OnesComplement = GetUnaryExpression<T>(ExpressionType.OnesComplement);
    }
    private class HelperOr<T>
    {
      public static Func<T, T, T> Or = GetBinaryExpression<T, T, T>(ExpressionType.Or);
    }
    private class HelperPower<T>
    {
      /// <summary>
      /// For double operands the expression calls Math.Pow, so Power(2.0, 10.0) gives 1024.
      /// </summary>
      public static Func<T, T, T> Power = GetBinaryExpression<T, T, T>(ExpressionType.Power);
    }
    private class HelperPowerWith<T, TArg>
    {
      /// <summary>
      /// PowerWith&lt;double, int&gt;(2.0, 3) converts the int exponent to double before the call
      /// and gives 8.
      /// </summary>
      public static Func<T, TArg, T> PowerWith = GetBinaryExpression<T, TArg, T>(ExpressionType.Power);
    }
    private class HelperRightShift<T>
    {
      public static Func<T, T, T> RightShift = GetBinaryExpression<T, T, T>(ExpressionType.RightShift);
    }
    private class HelperRightShiftWith<T, TArg>
    {
      public static Func<T, TArg, T> RightShiftWith = GetBinaryExpression<T, TArg, T>(ExpressionType.RightShift);
    }
    private class HelperSubtract<T>
    {
      public static Func<T, T, T> Subtract = GetBinaryExpression<T, T, T>(ExpressionType.Subtract);
    }
    private class HelperSubtractWith<T, TArg>
    {
      public static Func<T, TArg, T> SubtractWith = GetBinaryExpression<T, TArg, T>(ExpressionType.Subtract);
    }
    private class HelperConvert<T, TRet>
    {
      /// <summary>
      /// Compiles an explicit cast that does not check for overflow; for example,
      /// Convert&lt;double, int&gt;(2.7) gives 2.
      /// </summary>
      public static Func<T, TRet> Convert = GetUnaryConvertExpression<T, TRet>();
    }

    /// <summary>
    /// The delegate comes from HelperAbs, which combines the cached LessThan and Negate delegates
    /// rather than compiling its own tree.
    /// </summary>
    public static T Abs<T>(T parameter) where T : IComparable<T>
    {
      return HelperAbs<T>.Abs(parameter);
    }
    public static T Add<T>(T first, T second)
    {
      return HelperAdd<T>.Add(first, second);
    }
    public static T AddWith<T, TArg>(T first, TArg second)
    {
      return HelperAddWith<T, TArg>.AddWith(first, second);
    }
    public static T And<T>(T first, T second)
    {
      return HelperAnd<T>.And(first, second);
    }
    public static T Decrement<T>(T parameter)
    {
      return HelperDecrement<T>.Decrement(parameter);
    }
    public static T Divide<T>(T first, T second)
    {
      return HelperDivide<T>.Divide(first, second);
    }
    public static T DivideWith<T, TArg>(T first, TArg second)
    {
      return HelperDivideWith<T, TArg>.DivideWith(first, second);
    }
    public static bool Equal<T>(T first, T second) where T : IEquatable<T>
    {
      return HelperEqual<T>.Equal(first, second);
    }
    public static T ExclusiveOr<T>(T first, T second)
    {
      return HelperExclusiveOr<T>.ExclusiveOr(first, second);
    }
    public static bool GreaterThan<T>(T first, T second) where T : IComparable<T>
    {
      return HelperGreaterThan<T>.GreaterThan(first, second);
    }
    public static bool GreaterThanOrEqual<T>(T first, T second) where T : IComparable<T>
    {
      return HelperGreaterThanOrEqual<T>.GreaterThanOrEqual(first, second);
    }
    public static T Increment<T>(T parameter)
    {
      return HelperIncrement<T>.Increment(parameter);
    }
    public static T LeftShift<T>(T first, T second)
    {
      return HelperLeftShift<T>.LeftShift(first, second);
    }
    public static T LeftShiftWith<T, TArg>(T first, TArg second)
    {
      return HelperLeftShiftWith<T, TArg>.LeftShiftWith(first, second);
    }
    public static bool LessThan<T>(T first, T second) where T : IComparable<T>
    {
      return HelperLessThan<T>.LessThan(first, second);
    }
    public static bool LessThanOrEqual<T>(T first, T second) where T : IComparable<T>
    {
      return HelperLessThanOrEqual<T>.LessThanOrEqual(first, second);
    }
    public static T Modulo<T>(T first, T second)
    {
      return HelperModulo<T>.Modulo(first, second);
    }
    public static T ModuloWith<T, TArg>(T first, TArg second)
    {
      return HelperModuloWith<T, TArg>.ModuloWith(first, second);
    }
    public static T Multiply<T>(T first, T second)
    {
      return HelperMultiply<T>.Multiply(first, second);
    }
    public static T MultiplyWith<T, TArg>(T first, TArg second)
    {
      return HelperMultiplyWith<T, TArg>.MultiplyWith(first, second);
    }
    public static T Negate<T>(T parameter)
    {
      return HelperNegate<T>.Negate(parameter);
    }
    public static T Not<T>(T parameter)
    {
      return HelperNot<T>.Not(parameter);
    }
    public static bool NotEqual<T>(T first, T second) where T : IEquatable<T>
    {
      return HelperNotEqual<T>.NotEqual(first, second);
    }
    public static T OnesComplement<T>(T parameter)
    {
      return HelperOnesComplement<T>.OnesComplement(parameter);
    }
    public static T Or<T>(T first, T second)
    {
      return HelperOr<T>.Or(first, second);
    }
    public static T Power<T>(T first, T second)
    {
      return HelperPower<T>.Power(first, second);
    }
    public static T PowerWith<T, TArg>(T first, TArg second)
    {
      return HelperPowerWith<T, TArg>.PowerWith(first, second);
    }
    public static T RightShift<T>(T first, T second)
    {
      return HelperRightShift<T>.RightShift(first, second);
    }
    public static T RightShiftWith<T, TArg>(T first, TArg second)
    {
      return HelperRightShiftWith<T, TArg>.RightShiftWith(first, second);
    }
    public static T Subtract<T>(T first, T second)
    {
      return HelperSubtract<T>.Subtract(first, second);
    }
    public static T SubtractWith<T, TArg>(T first, TArg second)
    {
      return HelperSubtractWith<T, TArg>.SubtractWith(first, second);
    }
    /// <summary>
    /// When no conversion exists between the two types, building the delegate fails while the
    /// helper is being initialized, so the first call throws.
    /// </summary>
    public static TRet Convert<T, TRet>(T value)
    {
      return HelperConvert<T, TRet>.Convert(value);
    }

    /// <summary>
    /// Builds and compiles a two-parameter lambda for the operator, trying the operand types as
    /// given first. If a type lacks the operator, the initializer of the static field that calls
    /// this throws, and the failure surfaces as TypeInitializationException on the first call for
    /// that type.
    /// </summary>
    private static Func<T1, T2, TResult> GetBinaryExpression<T1, T2, TResult>(ExpressionType expressionType)
    {
      ParameterExpression p1 = Expression.Parameter(typeof(T1), "p1");
      ParameterExpression p2 = Expression.Parameter(typeof(T2), "p2");
      BinaryExpression binaryExpression;
      try
      {
        binaryExpression = Expression.MakeBinary(expressionType, p1, p2);
      }
      catch (InvalidOperationException)
      {
        // When the operands already share a type, converting them would rebuild the same
        // expression, so the original error is rethrown.
        if (typeof(T1) == typeof(T2) || (typeof(T1) == typeof(TResult) && typeof(T2) == typeof(TResult)))
          throw;

        // Casts only the operand whose type differs from TResult. For MultiplyWith<decimal,
        // int>(2.5m, 4), the int becomes decimal and the result is 10.
        binaryExpression = Expression.MakeBinary(
          expressionType,
          typeof(T1) == typeof(TResult) ? (Expression)p1 : Expression.Convert(p1, typeof(TResult)),
          typeof(T2) == typeof(TResult) ? (Expression)p2 : Expression.Convert(p2, typeof(TResult)));
      }
      // Compiling is the expensive step, and it runs once per helper field per closed generic
      // type.
      Func<T1, T2, TResult> func = Expression.Lambda<Func<T1, T2, TResult>>(binaryExpression, new[] { p1, p2 }).Compile();
      return func;
    }

    private static Func<T, T> GetUnaryExpression<T>(ExpressionType expressionType)
    {
      ParameterExpression p1 = Expression.Parameter(typeof(T), "p1");
      // Both the operand and the result type are T, so this only suits operators that keep the
      // type, such as Negate, Not, Increment and Decrement.
      Func<T, T> func = Expression.Lambda<Func<T, T>>(
        Expression.MakeUnary(expressionType, p1, typeof(T)), new[] { p1 }).Compile();
      return func;
    }

    private static Func<T, TRet> GetUnaryConvertExpression<T, TRet>()
    {
      ParameterExpression p1 = Expression.Parameter(typeof(T), "p1");
      Func<T, TRet> func = Expression.Lambda<Func<T, TRet>>(
        Expression.Convert(p1, typeof(TRet)), new[] { p1 }).Compile();
      return func;
    }
  }
}
