/*
 * Classifies .NET numeric types as integer, unsigned or arithmetic, gives the range of each
 * integer type as Decimal, and parses strings into numeric types. The static constructor looks up
 * each arithmetic type's public static TryParse(string, out T) once and caches it. The generic
 * TryParse invokes the cached method by reflection, and IntegerTryParse builds on that to accept
 * any value that fits Int64 or UInt64. A type that does not match an expected type is reported
 * with TypeMismatchException, whose message adds detail to type names until they can be told
 * apart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// This static class provides helper methods related to .Net Types.
    /// </summary>
    public static class Types
    {
        /// <summary>
        /// The backing arrays stay private; the public properties below hand out clones so callers
        /// cannot change the lists these checks rely on.
        /// </summary>
        private static readonly Type[] _integerTypes =
        {
            typeof(Int32),
            typeof(UInt32),
            typeof(Int16),
            typeof(UInt16),
            typeof(Int64),
            typeof(UInt64),
            typeof(Byte),
            typeof(SByte)
        };

        private static readonly Type[] _unsignedTypes =
        {
            typeof(UInt32),
            typeof(UInt16),
            typeof(UInt64),
            typeof(Byte)
        };

        private static readonly Type[] _arithmeticTypes =
        {
            typeof(Int32),
            typeof(UInt32),
            typeof(Int16),
            typeof(UInt16),
            typeof(Int64),
            typeof(UInt64),
            typeof(Byte),
            typeof(SByte),
            typeof(Single),
            typeof(Double),
            typeof(Decimal)
        };

        /// <summary>
        /// Keyed by the same eight types as the integer list, so GetMinValue's lookup succeeds for
        /// every type that passes IsInteger. Decimal holds every integer type's bounds exactly.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:Do not declare read only mutable reference types", Justification = "Field type is immutable.")]
        public static readonly Dictionary<Type, Decimal> IntegerMinValues = new Dictionary<Type, Decimal>
        {
            {typeof(Int32), Int32.MinValue},
            {typeof(UInt32), UInt32.MinValue},
            {typeof(Int16), Int16.MinValue},
            {typeof(UInt16), UInt16.MinValue},
            {typeof(Int64), Int64.MinValue},
            {typeof(UInt64), UInt64.MinValue},
            {typeof(Byte), Byte.MinValue},
            {typeof(SByte), SByte.MinValue}
        };

        /// <summary>
        /// The lowest bound among all integer types, taken from Int64. IntegerMaxValue below is the
        /// highest, taken from UInt64, so together they span every value IntegerTryParse can
        /// return.
        /// </summary>
        public const Decimal IntegerMinValue = Int64.MinValue;

        [SuppressMessage("Microsoft.Security", "CA2104:Do not declare read only mutable reference types", Justification = "Field type is immutable.")]
        public static readonly Dictionary<Type, Decimal> IntegerMaxValues = new Dictionary<Type, Decimal>
        {
            {typeof(Int32), Int32.MaxValue},
            {typeof(UInt32), UInt32.MaxValue},
            {typeof(Int16), Int16.MaxValue},
            {typeof(UInt16), UInt16.MaxValue},
            {typeof(Int64), Int64.MaxValue},
            {typeof(UInt64), UInt64.MaxValue},
            {typeof(Byte), Byte.MaxValue},
            {typeof(SByte), SByte.MaxValue}
        };

        public const Decimal IntegerMaxValue = UInt64.MaxValue;

        /// <summary>
        /// Filled once by the static constructor and only read afterwards; its keys define which
        /// types the generic TryParse accepts.
        /// </summary>
        private static Dictionary<Type, MethodInfo> TryParseMethods = new Dictionary<Type, MethodInfo>();

        static Types()
        {
            foreach(Type type in ArithmeticTypes)
            {
                // Asks for the exact overload taking a string and a by-ref of the type itself, so
                // overloads that take a culture or number style are not picked. A type lacking
                // this overload is left out of the cache.
                MethodInfo tryParseMethod =
                    type.GetMethod(
                        "TryParse",
                        BindingFlags.Public | BindingFlags.Static,
                        null,
                        new Type[] { typeof(string), type.MakeByRefType() },
                        null);
                if(tryParseMethod != null)
                {
                    TryParseMethods.Add(type, tryParseMethod);
                }
            }
        }


        public static Type[] IntegerTypes
        {
            // Returns a new copy on every call, so IsInteger and the other checks allocate an
            // array each time.
            get { return (Type[])_integerTypes.Clone(); }
        }

        public static Type[] UnsignedTypes
        {
            get { return (Type[])_unsignedTypes.Clone(); }
        }

        public static Type[] ArithmeticTypes
        {
            get { return (Type[])_arithmeticTypes.Clone(); }
        }

        public static Boolean IsInteger(this Type type)
        {
            return IntegerTypes.Contains(type);
        }

        public static Boolean IsUnsigned(this Type type)
        {
            return UnsignedTypes.Contains(type);
        }

        public static Boolean IsArithmetic(this Type type)
        {
            return ArithmeticTypes.Contains(type);
        }

        public static Decimal GetMinValue<TInteger>()
            where TInteger : struct,
                             IComparable,
                             IComparable<TInteger>,
                             IConvertible,
                             IEquatable<TInteger>,
                             IFormattable
        {
            Type integerType = typeof(TInteger);
            if(!IsInteger(integerType))
            {
                // Types that meet the struct and interface constraints but are not integers, such
                // as Double or Decimal, are rejected here.
                throw new TypeMismatchException(integerType, IntegerTypes);
            }

            return IntegerMinValues[integerType];
        }

        public static Decimal GetMaxValue<TInteger>()
            where TInteger : struct,
                             IComparable,
                             IComparable<TInteger>,
                             IConvertible,
                             IEquatable<TInteger>,
                             IFormattable
        {
            Type integerType = typeof(TInteger);
            if(!IsInteger(integerType))
            {
                throw new TypeMismatchException(integerType, IntegerTypes);
            }

            return IntegerMaxValues[integerType];
        }

        public static Boolean IsInteger(this Decimal number)
        {
            // True when there is no fractional part: 4.0m passes, 4.5m does not.
            return (number == Decimal.Truncate(number));
        }

        public static Boolean IntegerTryParse(this String s, out Decimal result)
        {
            Boolean isInteger = false;
            result = default(Decimal);
            {
                Int64 intResult;
                // Int64 is tried first so negative numbers succeed. UInt64 gets a turn only when
                // that fails, which catches values from 9223372036854775808 up to
                // 18446744073709551615. "-5" gives -5, while "-5.5" or "abc" fail both and return
                // false with result 0.
                if(TryParse(s, out intResult))
                {
                    isInteger = true;
                    result = (Decimal)intResult;
                }
                else
                {
                    UInt64 uintResult;
                    if(TryParse(s, out uintResult))
                    {
                        isInteger = true;
                        result = (Decimal)uintResult;
                    }
                }
            }

            return isInteger;
        }

        public static Boolean TryParse<T>(this String s, out T result)
            where T : struct,
                      IComparable,
                      IComparable<T>,
                      IConvertible,
                      IEquatable<T>,
                      IFormattable
        {
            var resultType = typeof(T);
            if(!TryParseMethods.ContainsKey(resultType))
            {
                // Only types cached by the static constructor are allowed; any other struct
                // meeting the constraints, such as DateTime, throws instead of returning false.
                throw new TypeMismatchException(resultType, TryParseMethods.Keys);
            }

            result = default(T);

            // The out argument travels in the array: reflection writes the parsed value back into
            // slot 1, which is read only when the call reports success.
            var parameters = new Object[] { s, result };
            var success = (Boolean)TryParseMethods[resultType].Invoke(null, parameters);
            if(success)
            {
                result = (T)parameters[1];
            }

            return success;
        }

        public static Boolean IsNullable(this Type type)
        {
            // True for Nullable<> itself and for any closed form such as int?; a null type gives
            // false.
            return type != null &&
                   type.IsGenericType &&
                   type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }

    public class TypeMismatchException : ApplicationException
    {
        public TypeMismatchException(Type type)
            : base(MakeMessage(type, (IEnumerable<Type>)null))
        {
        }

        public TypeMismatchException(Type type, Type expectedType)
            : base(MakeMessage(type, expectedType))
        {
        }

        public TypeMismatchException(Type type, IEnumerable<Type> expectedTypes)
            : base(MakeMessage(type, expectedTypes))
        {
        }

        private static String MakeMessage(Type type, Type expectedType)
        {
            // Names are made more specific only while they still look the same. Two types called
            // Item in different namespaces are shown by full name, and types with equal full names
            // from different assemblies are shown by assembly-qualified name.
            string typeName = type.Name;
            string expectedTypeName = expectedType.Name;
            if(typeName == expectedTypeName)
            {
                typeName = type.FullName;
                expectedTypeName = expectedType.FullName;
                if(typeName == expectedTypeName)
                {
                    typeName = type.AssemblyQualifiedName;
                    expectedTypeName = expectedType.AssemblyQualifiedName;
                }
            }
            return String.Format(
                "Type '{0}' does not match expected Type '{1}'.",
                typeName,
                expectedTypeName);
        }

        private static String MakeMessage(Type type, IEnumerable<Type> expectedTypes)
        {
            String message = String.Empty;
            var typeName = type.Name;
            // An absent or empty expected list gives the generic wording; otherwise the expected
            // types are listed by short name, for example "(Int32, UInt32, Int16)".
            if(expectedTypes == null ||
               expectedTypes.Count() == 0)
            {
                message = String.Format(
                    "Type '{0}' does not match the expected Type.",
                    typeName);
            }
            else
            {
                var expectedTypeNames = String.Join(", ", expectedTypes.Select(t => t.Name).ToArray());
                message = String.Format(
                    "Type '{0}' is not one of the expected types: ({1})",
                    typeName,
                    expectedTypeNames);
            }
            return message;
        }
    }
}
