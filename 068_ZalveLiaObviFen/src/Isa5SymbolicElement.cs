/*
 * Builds a name that starts with a given prefix and does not repeat the highest number already
 * used by names starting with that prefix.
 */
namespace ZalveLia.ObviFen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using ZalveLia.Acf;

    public class Isa5SymbolicElement
    {
        public static string MakeUniqueName(
            IEnumerable<IAcfSymbolicElement> symbolicElementCollection,
            string newSymbolicElementPrefix,
            string numberPattern)
        {
            // The prefix test ignores case, so "var1" counts against the prefix "Var".
            var prefixMatchedSymbolicElements =
                symbolicElementCollection.Where(
                    @var => @var.Name.StartsWith(newSymbolicElementPrefix, StringComparison.OrdinalIgnoreCase));

            if (!prefixMatchedSymbolicElements.Any())
            {
                return newSymbolicElementPrefix;
            }

            var numbersFromPrefixMatchedSymbolicElementNames = from symbolicElement in prefixMatchedSymbolicElements
                                                               let match = Regex.Match(symbolicElement.Name, numberPattern)
                                                               let nameNumber = match.Success ? Convert.ToInt32(match.Result("${number}")) : 1
                                                               select nameNumber;

            var maxNumber = numbersFromPrefixMatchedSymbolicElementNames.Max();
            // checked makes a max of int.MaxValue throw OverflowException instead of wrapping to a
            // negative suffix.
            return newSymbolicElementPrefix + checked(maxNumber + 1);
        }
    }
}
