namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Collections.Generic;
    using ZalveLia.Acf.Control;
    using ZalveLia.ObviFen.Globalization;

    /// <summary>
    /// This class supports the variable exception building logic
    /// </summary>
    internal class Isa5VariableExceptionBuilder
    {
        /// <summary>
        /// Creates a new invalid type modifier exception.
        /// </summary>
        internal static Exception InvalidTypeModifierException()
        {
            return new InvalidOperationException("The type modifier is invalid.");
        }

        /// <summary>
        /// Creates a new invalid datatype exception.
        /// </summary>
        ///
        /// <param name="dataType">
        /// The invalid dataType.
        /// </param>
        ///
        /// <returns>
        /// Returns a new invalid datatype exception.
        /// </returns>
        internal static Exception InvalidDataTypeException(IAcfDataType dataType)
        {
            // The message does not name the given type; dataType is not used.
            return new ArgumentException(Validation.InvalidDataTypeException);
        }

        /// <summary>
        /// Creates a new invalid datatype exception.
        /// </summary>
        /// 
        /// <param name="supportedDatatypes">List of valid data types.</param>
        /// 
        /// <returns>
        /// Returns a new invalid datatype exception.
        /// </returns>
        internal static Exception InvalidDataTypeException(IList<IAcfDataType> supportedDatatypes)
        {
            string types = string.Empty;
            foreach (IAcfDataType datatype in supportedDatatypes)
            {
                // Null entries are skipped; for types A and B the list reads "A, B" and the
                // message ends with a period.
                if (datatype != null)
                {
                    if (!string.IsNullOrEmpty(types))
                    {
                        types += ", ";
                    }
                    types += datatype.Name;
                }
            }

            return new ArgumentException(Validation.InvalidDataTypeException + "\r\n" +
                Validation.InvalidDataTypeExplanation + types + ".");
        }

        /// <summary>
        /// Exception call in case the wired variable changes data type.
        /// </summary>
        /// 
        /// <returns>
        /// Return a new InvalidOperationException stating the wired variable can't change its data type.
        /// </returns>
        internal static Exception WiredVariableCannotChangeDataType()
        {
            return new InvalidOperationException("The data type of the wired variable cannot be changed.");
        }
    }
}
