/*
 * Decides whether an argument may be added to or removed from a POU call's argument list. A call
 * whose called POU or its name is missing allows any addition and any input removal. Otherwise,
 * only inputs of the names in a fixed, case-insensitive list may change. The count of inputs,
 * ignoring EN, must then stay between the minimum and maximum. Removing an output is allowed only
 * when no called POU is known. It also exposes those limits and the default i and o argument-name
 * prefixes.
 */
using System;
using System.Linq;
using ZalveLia.Acf.Control.Imperative;


namespace ZalveLia.Workbench.PluginUtilities
{
    public static class PouUtilities
    {
        /// <summary>
        /// Matched case-insensitively by CanEditPouInputArguments, so "and" or "Cat" qualify too.
        /// </summary>
        private static readonly string[] _pouNamesPermittedToModifyArgumentInputs = { "AND", "OR", "+", "*", "&", ">=1", "CAT" };


        #region Public/Internal methods

        public static bool IsAllowedToAddArgumentToPouExpression(IAcfPouCall pou, bool isOutput)
        {
            if (pou == null)
            {
                throw new ArgumentNullException("pou");
            }

            // No way to know argument difinitions.
            if (pou.CalledPou == null || String.IsNullOrEmpty(pou.CalledPouName))
            {
                return true;
            }

            if (isOutput)
            {
                return false; // Outputs cannot be modified.
            }

            if (!CanEditPouInputArguments(pou.CalledPouName))
            {
                return false;
            }

            // Example: an AND call with EN and three other inputs counts 3, which is below 127, so
            // another input may be added; at 127 the answer turns false.
            int inputCount = GetArgumentInputCount(pou);
            return inputCount < _maxInputCount;
        }

        public static bool IsAllowedToRemoveArgumentFromPouExpression(IAcfPouCall pouCall, IAcfArgument argumentToRemove)
        {
            if (pouCall == null || argumentToRemove == null)
            {
                throw new ArgumentNullException("argumentToRemove");
            }

            if (argumentToRemove.IsInput)
            {
                return IsAllowedToRemoveArgumentInputsFromPouExpression(pouCall);
            }

            // No way to know argument difinitions.
            return pouCall.CalledPou == null; // Outputs should no be removed when definfion is gave.
        }

        private static bool IsAllowedToRemoveArgumentInputsFromPouExpression(IAcfPouCall pou)
        {
            // No way to know argument difinitions.
            if (pou.CalledPou == null || String.IsNullOrEmpty(pou.CalledPouName))
            {
                return true; 
            }

            if (!CanEditPouInputArguments(pou.CalledPouName))
            {
                return false;
            }

            int inputCount = GetArgumentInputCount(pou);
            // Example: an OR call with exactly two non-EN inputs gives 2, which is not above 2, so
            // no input may be removed; with three inputs one may be.
            return inputCount > _minInputCount;
        }

        private static int GetArgumentInputCount(IAcfPouCall pou)
        {
            int inputCount = 0;
            foreach (IAcfArgument argument in pou.Arguments)
            {
                if (argument.IsInput)
                {
                    // An input with no reference is counted. One whose reference is EN in any
                    // case, e.g. "en", is skipped, so the enable input never counts toward the
                    // limits.
                    if (String.IsNullOrEmpty(argument.Reference) ||
                        !argument.Reference.Equals("EN", StringComparison.OrdinalIgnoreCase))
                    {
                        // Ignore EN.
                        ++inputCount;
                    }
                }
            }
            return inputCount;
        }

        public static bool CanEditPouInputArguments(string pouName)
        {
            if (pouName == null)
            {
                throw new ArgumentNullException("pouName");
            }

            // An empty name matches nothing and returns false; only null throws.
            return _pouNamesPermittedToModifyArgumentInputs
                .Any(permittedPou => permittedPou.Equals(pouName, StringComparison.OrdinalIgnoreCase));
        }

        public static int MinInputCount
        {
            get { return _minInputCount; }
        }

        public static int MaxInputCount
        {
            get { return _maxInputCount; }
        }

        public static string DefaultInputArgumentPrefix
        {
            get { return GetArgumentPrefix(false); }
        }

        public static string DefaultOutputArgumentPrefix
        {
            get { return GetArgumentPrefix(true); }
        }

        private static string GetArgumentPrefix(bool isOutput)
        {
            return isOutput ? _defaultOutArgPrefix : _defaultInArgPrefix;
        }

        #endregion

        #region Attributes

        private static string _defaultInArgPrefix = "i";
        private static string _defaultOutArgPrefix = "o";

        private static readonly int _minInputCount = 2; // Should have at leat 2 input arguments.

        private static readonly int _maxInputCount = 127;

        #endregion

    }
}
