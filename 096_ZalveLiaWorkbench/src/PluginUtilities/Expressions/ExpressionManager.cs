using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;

namespace ZalveLia.Workbench.PluginUtilities.Expressions
{
    /// <summary>
    /// Parse Utility
    /// </summary>
    public class ExpressionManager
    {
        #region methods

        /// <summary>
        /// Gets the <see cref="IAcfVariableAccess"/> parsed from string 
        /// takes into consideration only the first level of variable <see cref="IAcfSymbolicElement"/>.
        /// </summary>
        /// <param name="contextProvider">The context provider to search from</param>
        /// <param name="expressionString">The name of the variable to get from the context</param>
        /// <returns>The variable access see if found
        /// otherwise null</returns>
        public static IAcfVariableAccess NewVariableAccessFromContext(IAcfElement contextProvider, string expressionString)
        {
            IAcfVariableAccess variableAccess = null;
            IAcfSymbolicElement foundVariable = GetTopLevelContexFromExpressionString(contextProvider, expressionString);
            
            if (foundVariable != null)
            {
                variableAccess = ExpressionFactory.NewVariableAccess(foundVariable, expressionString);
            }
            
            return variableAccess;
        }

        /// <summary>
        /// Construct the expression and parse it
        /// </summary>
        /// <param name="contextPou">The pou container</param>
        /// <param name="provider">The parent</param>
        /// <param name="expressionString">The expression string</param>
        /// <returns>The variable access see if found
        /// otherwise null</returns>
        public static IAcfVariableAccess NewVariableAccessForInstance(IAcfElement contextPou, IAcfVariable provider, string expressionString)
        {
            IAcfVariableAccess foundVariable = null;

            if (provider != null)
            {
                // The instance path is built from the variable up, and expressionString is added
                // after a dot only if it is non-empty. For example, provider "x" inside "fb1" with
                // "a" gives "fb1.x.a".
                string fullInstanceString = string.IsNullOrEmpty(expressionString)
                    ? ConstructMonitoringInstanceString(provider)
                    : ConstructMonitoringInstanceString(provider) + "." + expressionString;

                IAcfSymbolicElement topLevelElement = GetTopLevelContexFromExpressionString(contextPou, fullInstanceString);
                // topLevelElement may be null. NewVariableAccess then returns null instead of
                // throwing.
                foundVariable = ExpressionFactory.NewVariableAccess(topLevelElement, fullInstanceString);           
            }

            return foundVariable;
        }

        /// <summary>
        /// Construct a String used for monitoring
        /// </summary>
        /// <param name="acfVariable">The variable</param>
        /// <returns>The string constructed</returns>
        public static string ConstructMonitoringInstanceString(IAcfVariable acfVariable)
        {
            if (acfVariable == null)
            {
                throw new ArgumentNullException();
            }
            
            string textToRetrieve = acfVariable.Name;

            IAcfVariable acfParent = acfVariable.Parent as IAcfVariable;
            // Parent names are added in front while the parent is a variable that is not a POU, so
            // the path stops at the POU.
            while (acfParent != null && !(acfParent is IAcfPou))
            {
                textToRetrieve = acfParent.Name + "." + textToRetrieve;
                acfParent = acfParent.Parent as IAcfVariable;
            }

            return textToRetrieve;
        }

        /// <summary>
        /// Get the top level context from the expression string
        /// Takes into consideration only the declared variable see <see cref="IAcfSymbolicElement"/>.
        /// </summary>
        /// <param name="contextPou">The given pou container</param>
        /// <param name="expressionString">The expression string</param>
        /// <returns>The symbolic element used to create new expression</returns>
        public static IAcfSymbolicElement GetTopLevelContexFromExpressionString(IAcfElement contextPou, string expressionString)
        {
            IAcfSymbolicElement symbolicElement = null;

            if (!string.IsNullOrEmpty(expressionString))
            {
                // Search for the variable element
                // Get the first symbol of the expression. E.g. :"var1.aligna[var2]" gets "var1".
                string searchText = Regex.Match(expressionString, @"[^\[.\s]+").Value;
                symbolicElement = GetSymbolicElementFromString(contextPou, searchText);
            }

            return symbolicElement;
        }

        /// <summary>
        /// Check if the expression is valid
        /// </summary>
        /// <param name="expression">The expression to check</param>
        /// <param name="contextPou">The container</param>
        /// <returns>True if the expressio is valid, false otherwise</returns>
        public static bool IsValidExpression(string expression, IAcfElement contextPou)
        {
            return GetCurrentSelectedExpression(expression, contextPou) != null;
        }

        /// <summary>
        /// Get the <see cref="IAcfVariable" /> declaration from string.
        /// It takes into consideration only the variable declared in the context <see cref="IAcfElement"/> as parameter
        /// </summary>
        /// <param name="contextPou">The current pou container</param>
        /// <param name="currentWordText">The variable string to search</param>
        /// <returns>The symbolic element found otherwise null</returns>
        private static IAcfSymbolicElement GetSymbolicElementFromString(IAcfElement contextPou, string currentWordText)
        {
            // Get the symbolic table
            IAcfSymbolicElementTable contextSymbolicElementTable = contextPou.CreateSymbolicElementTable();

            // Search for the referenced element
            return contextSymbolicElementTable.Find<IAcfSymbolicElement>(currentWordText);
        }

        /// <summary>
        /// Create a expression from a pou relative to a pou
        /// </summary>
        /// <param name="pouReference">The reference</param>
        /// <returns>The expression</returns>
        public static IAcfExpression NewPouCallFromSymbolicElement(IAcfPou pouReference)
        {
            return ExpressionFactory.NewPouCall(pouReference);
        }

        /// <summary>
        /// Get the expression to insert
        /// </summary>
        /// <param name="expressionString">The selected expression string</param>
        /// <param name="contextPou">The container</param>
        /// <returns>The expression</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static IAcfExpression GetCurrentSelectedExpression(string expressionString, IAcfElement contextPou)
        {
            IAcfSymbolicElement symbolicElement = GetTopLevelContexFromExpressionString(contextPou, expressionString);

            try
            {
                return ExpressionFactory.ReferenceExpression(symbolicElement, expressionString);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (Exception exception)
            {
                Utilities.ReportLocalError(null, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, exception.Message, exception, string.Empty);
            }

            return null;
        }

        /// <summary>
        /// Construct the complete string to retrieve.
        /// </summary>
        /// <param name="acfVariable">The IAcfVariable to retrieve.</param>
        /// <returns>The composite reference of the variable.</returns>
        public static string MakeCompositeReference(IAcfVariable acfVariable)
        {
            string compositeReference = "";

            if (acfVariable == null)
            {
                return compositeReference;
            }

            IAcfVariable parent = acfVariable.Parent as IAcfVariable;
            if (parent != null && !(parent is IAcfPou))
            {
                // A parent with no name gives an empty reference, not a partial path.
                if (parent.Name != null)
                {
                    IAcfArrayType arrayType = parent.DataType as IAcfArrayType;
                    // Parents with array dimensions are joined without a dot, because an element
                    // name is expected to carry its own index text, as in "arr" + "[1]".
                    if (arrayType != null && arrayType.ArrayDimensions.Count > 0)
                    {
                        compositeReference = MakeCompositeReference(parent) + acfVariable.Name;
                    }
                    else
                    {
                        compositeReference = MakeCompositeReference(parent) + "." + acfVariable.Name;
                    }
                }
            }
            else
            {
                compositeReference = acfVariable.Name;
            }

            return compositeReference;
        }

        #endregion
    }
}
