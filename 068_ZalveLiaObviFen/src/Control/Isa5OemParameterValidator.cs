/*
 * Checks a text value against the format declared on an OEM parameter and records a failed
 * validation result with a localized message when the value does not fit. The public overload
 * builds a fresh result collection, runs the private check into it and then passes the collection
 * to the inherited helper. The private overload does the work: each format case tries a Convert
 * call and maps any exception it throws to a message. At most one failure is added at the end.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5OemParameterValidator : Isa5Validator
    {
        /// <summary>
        /// The collection is local, so results from earlier calls never carry over into this one.
        /// </summary>
        public static void ValidateValue(string value, IIsa5OemParameter oemParameter)
        {
            var results = new Collection<IAcfValidationResult>();
            ValidateValue(value, oemParameter, results);
            ThrowInvalidOperationExceptionOnFirstInvalidResult(results);
        }

        /// <summary>
        /// CA1031 is the code analysis rule against catching general exception types, which the
        /// catch-all System.Exception clauses below would raise.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private static void ValidateValue(string value, IIsa5OemParameter oemParameter, ICollection<IAcfValidationResult> results)
        {
            // Stays empty while no problem is found; only a non-empty message leads to a result at
            // the end.
            var error = "";
            // A null or empty value skips every format check, so it is accepted for all formats
            // and adds nothing.
            if (!string.IsNullOrEmpty(value))
            {
                switch (oemParameter.Format)
                {
                    case Isa5Format.Long:
                    case Isa5Format.LongHexa:
                        // The converted number is discarded; only whether Convert throws matters.
                        // Long parses signed decimal and LongHexa unsigned base 16, so "-5" passes
                        // as Long, "FFFFFFFF" passes as LongHexa, and "100000000" overflows
                        // LongHexa and gets the limit message with " UInt32".
                        try
                        {
                            if (oemParameter.Format == Isa5Format.Long)
                            {
                                System.Convert.ToInt32(value, 10);
                            }
                            else
                            {
                                System.Convert.ToUInt32(value, 16);
                            }
                        }
                        catch (System.ArgumentNullException)
                        {
                            error = Globalization.Validation.OEMParamLimit + 
                                (oemParameter.Format == Isa5Format.Long ? " Int32" : " UInt32");
                        }
                        catch (System.FormatException)
                        {
                            // Bad digits for the base give the format message; every other caught
                            // exception gives the limit message, each followed by the target type
                            // name.
                            error = Globalization.Validation.OEMParamNotValidFormat +
                                (oemParameter.Format == Isa5Format.Long ? " Int32" : " UInt32");
                        }
                        catch (System.OverflowException)
                        {
                            error = Globalization.Validation.OEMParamLimit +
                                (oemParameter.Format == Isa5Format.Long ? " Int32" : " UInt32");
                        }
                        catch (System.Exception)
                        {
                            error = Globalization.Validation.OEMParamLimit +
                                (oemParameter.Format == Isa5Format.Long ? " Int32" : " UInt32");
                        }
                        break;
                    case Isa5Format.Word:
                    case Isa5Format.WordHexa:
                        // Uses the same scheme at 16 bits: "40000" overflows Word and reports "
                        // Int16", while "9C40" fits WordHexa.
                        try
                        {
                            if (oemParameter.Format == Isa5Format.Word)
                            {
                                System.Convert.ToInt16(value, 10);
                            }
                            else
                            {
                                System.Convert.ToUInt16(value, 16);
                            }
                        }
                        catch (System.OverflowException)
                        {
                            error = Globalization.Validation.OEMParamLimit +
                                (oemParameter.Format == Isa5Format.Word ? " Int16" : " UInt16");
                        }
                        catch (System.FormatException)
                        {
                            error = Globalization.Validation.OEMParamNotValidFormat +
                                (oemParameter.Format == Isa5Format.Word ? " Int16" : " UInt16");
                        }
                        catch (System.Exception)
                        {
                            error = Globalization.Validation.OEMParamLimit +
                                (oemParameter.Format == Isa5Format.Word ? " Int16" : " UInt16");
                        }
                        break;
                    case Isa5Format.Boolean:
                        try
                        {
                            // Surrounding whitespace is ignored for 0 and 1, which are accepted at
                            // once; the break leaves the switch without calling Convert.
                            if (value.Trim() == "0" || value.Trim() == "1")
                            {
                                break;
                            }
                            // Any other text must be a Boolean literal such as "true" or "False";
                            // anything else throws FormatException and gets the format message.
                            System.Convert.ToBoolean(value);
                        }
                        catch (System.FormatException)
                        {
                            error = Globalization.Validation.OEMParamNotValidFormat + " Boolean";
                        }
                        break;
                    case Isa5Format.Character:
                        // Empty text was excluded above, so only two or more characters fail.
                        if (value.Length > 1)
                        {
                            error = Globalization.Validation.OEMParamInvalidChar;
                        }
                        break;
                    case Isa5Format.String:
                        // Up to 15 characters pass; a 16-character value fails.
                        if (value.Length > 15)
                        {
                            error = Globalization.Validation.OEMParamStringLength;
                        }
                        break;
                    case Isa5Format.Float:
                        try
                        {
                            // Parsing follows the current culture's number format.
                            System.Convert.ToSingle(value);
                        }
                        catch (System.ArgumentNullException)
                        {
                            error = Globalization.Validation.OEMParamLimit + " float";
                        }
                        catch (System.FormatException)
                        {
                            error = Globalization.Validation.OEMParamNotValidFormat + " float";
                        }
                        catch (System.OverflowException)
                        {
                            error = Globalization.Validation.OEMParamLimit + " float";
                        }
                        break;
                    default:
                        results.Add(new Isa5ValidationResult(oemParameter, error, false));
                        break;
                }
            }
            // Adds the single failed result, carrying whichever message a case chose above.
            if (!string.IsNullOrEmpty(error))
            {
                results.Add(new Isa5ValidationResult(oemParameter, error, false));
            }
        }
    }
}
