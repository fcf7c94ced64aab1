/*
 * Finds and rewrites references to a renamed element inside expression trees.
 * GetAllReferencingExpression walks an element through its Left and Right expressions. It matches
 * variable accesses through HasVariableAccessToSymbolicElement, compares POU call instance names
 * directly, and groups each hit under its enclosing POU. GetUpdatedReference then builds the new
 * reference text for one matched access, flattening its nested statements and keeping field names
 * as they are. IsNewElement stands apart: it tells whether an element still has an empty or
 * default generated name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Framework.AutoRenamePackage
{
    internal static class RenameUtility
    {
        /// <summary>
        /// True for a blank name, for exactly the default name, or for the default name plus an
        /// integer suffix when the parent also holds a variable or defined word named exactly the
        /// default name. Example with default "Var": "Var" gives true, "VarX" gives false, and
        /// "Var3" gives true only if a sibling named "Var" exists.
        /// </summary>
        public static bool IsNewElement(IAcfSymbolicElement symbolicElement, string pDefaultNewElementName)
        {
            if (string.IsNullOrWhiteSpace(symbolicElement.Name))
            {
                return true;
            }

            if (!symbolicElement.Name.StartsWith(pDefaultNewElementName))
            {
                return false;
            }

            string elementNumberString = symbolicElement.Name.Substring(pDefaultNewElementName.Count());

            if (string.IsNullOrWhiteSpace(elementNumberString))
            {
                return true;
            }

            int elementNumber;
            if (!int.TryParse(elementNumberString, out elementNumber))
            {
                return false;
            }

            // The parent may provide variables, defined words, both or neither; with neither, a
            // numbered name gives false.
            var varProvider = symbolicElement.Parent as IAcfVariableCollectionProvider;
            if (varProvider != null)
            {
                if (varProvider.Variables.FirstOrDefault(x => x.Name == pDefaultNewElementName) != null)
                {
                    return true;
                }
            }

            var wordProvider = symbolicElement.Parent as IAcfDefinedWordCollectionProvider;
            if (wordProvider != null)
            {
                if (wordProvider.DefinedWords.FirstOrDefault(x => x.Name == pDefaultNewElementName) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Climbs parents while they are variable accesses and stops below an argument, so the
        /// outermost access of a nested reference is returned; null gives null.
        /// </summary>
        private static IAcfVariableAccess GetRootVariableAccess(IAcfVariableAccess variableAccess)
        {
            if (variableAccess == null)
            {
                return null;
            }

            var parent = variableAccess.Parent as IAcfVariableAccess;
            if (parent == null || parent is IAcfArgument)
            {
                return variableAccess;
            }

            return GetRootVariableAccess(parent);
        }

        /// <summary>
        /// Recursion follows only Left and Right expressions. The caller supplies result, so hits
        /// from several calls collect in the same dictionary.
        /// </summary>
        public static void GetAllReferencingExpression(IAcfElement element, string oldName, bool getRootReference, Dictionary<IAcfPou, List<IAcfExpression>> result)
        {
            if (element == null)
            {
                return;
            }

            var variableAccess = element as IAcfVariableAccess;
            if (variableAccess != null)
            {
                if (HasVariableAccessToSymbolicElement(variableAccess, oldName))
                {
                    var acfPou = AcfUtil.GetParentOfType<IAcfPou>(variableAccess);

                    if (!result.ContainsKey(acfPou))
                    {
                        result[acfPou] = new List<IAcfExpression>();
                    }

                    // The match may be a nested access; with getRootReference the outermost access
                    // is stored instead, so its whole reference text can be rewritten.
                    if (getRootReference)
                    {
                        variableAccess = GetRootVariableAccess(variableAccess);
                    }

                    result[acfPou].Add(variableAccess);
                }
            }

            var pouCall = element as IAcfPouCall;
            if (pouCall != null)
            {
                // Instance names are compared directly, ignoring case, without the field rules
                // used for variable accesses.
                if (string.Compare(pouCall.InstanceName, oldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var acfPou = AcfUtil.GetParentOfType<IAcfPou>(pouCall);

                    if (!result.ContainsKey(acfPou))
                    {
                        result[acfPou] = new List<IAcfExpression>();
                    }

                    result[acfPou].Add(pouCall);
                }
            }

            var leftExpressionProvider = element as IAcfLeftExpressionProvider;
            if (leftExpressionProvider != null)
            {
                GetAllReferencingExpression(leftExpressionProvider.Left, oldName, getRootReference, result);
            }

            var rightExpressionProvider = element as IAcfRightExpressionProvider;
            if (rightExpressionProvider != null)
            {
                GetAllReferencingExpression(rightExpressionProvider.Right, oldName, getRootReference, result);
            }
        }

        /// <summary>
        /// Returns the reference text with each renamable part equal to oldName (ignoring case)
        /// replaced by newName; any expression that is not a variable access is rejected.
        /// </summary>
        public static string GetUpdatedReference(IAcfExpression expression, string oldName, string newName)
        {
            var variableAccess = expression as IAcfVariableAccess;
            if (variableAccess == null)
            {
                throw new ArgumentException("Unexpected type:" + expression.GetType());
            }

            if (variableAccess.Statements.Count == 0)
            {
                if (string.Equals(variableAccess.Reference, oldName, StringComparison.OrdinalIgnoreCase))
                {
                    return newName;
                }
                return variableAccess.Reference;
            }

            // Each leaf's reference is searched forward from the end of the previous match, so the
            // flattened list must follow text order, and text between or after matches is copied
            // unchanged. Example: "oldVar.x" yielding an access "oldVar" and a field access "x"
            // appends newName and moves index to 6, then copies "." and keeps "x", giving
            // "newVar.x".
            StringBuilder result = new StringBuilder();
            string reference = variableAccess.Reference;
            int index = 0;
            foreach (var acfExpression in BuildFlatListOfExpressions(variableAccess))
            {
                var acfVariableAccess = acfExpression as IAcfVariableAccess;
                // A literal leaf stands for its parent access, so the parent's reference text is
                // matched instead.
                if (acfVariableAccess == null && acfExpression is IAcfLiteralAccess)
                {
                    acfVariableAccess = acfExpression.Parent as IAcfVariableAccess;
                }

                if (acfVariableAccess != null)
                {
                    int idx = reference.IndexOf(acfVariableAccess.Reference, index, StringComparison.OrdinalIgnoreCase);
                    // A leaf not found after index leaves index unchanged, so any text it has is
                    // copied with the surrounding gap.
                    if (idx >= 0)
                    {
                        if (idx > index)
                        {
                            result.Append(reference.Substring(index, idx - index));
                        }
                        index = idx + acfVariableAccess.Reference.Length;

                        if (IsVariableNameRenameAllowed(acfVariableAccess))
                        {
                            result.Append(string.Equals(acfVariableAccess.Reference, oldName, StringComparison.OrdinalIgnoreCase) ? newName : acfVariableAccess.Reference);
                        }
                        else
                        {
                            result.Append(acfVariableAccess.Reference);
                        }
                    }
                }
            }

            if (index < reference.Length)
            {
                result.Append(reference.Substring(index));
            }

            return result.ToString();
        }

        /// <summary>
        /// Field accesses keep their name, bit field accesses can be renamed only if one of their
        /// statements is a variable access, and every other variable access can be renamed.
        /// </summary>
        private static bool IsVariableNameRenameAllowed(IAcfExpression expression)
        {
            var acfVariableAccess = expression as IAcfVariableAccess;
            if (acfVariableAccess == null)
            {
                return false;
            }

            if (acfVariableAccess is IAcfBitFieldAccess)
            {
                return acfVariableAccess.Statements.Any(statement => statement is IAcfVariableAccess);
            }

            return !(acfVariableAccess is IAcfFieldAccess);
        }

        /// <summary>
        /// Depth-first and order-preserving: containers with statements are replaced by their
        /// leaves, while empty containers and other expressions stay as leaves.
        /// </summary>
        private static IList<IAcfExpression> BuildFlatListOfExpressions(IAcfExpressionCollectionProvider acfExpressionCollectionProvider)
        {
            List<IAcfExpression> variableAccessList = new List<IAcfExpression>();
            foreach (IAcfExpression acfExpression in acfExpressionCollectionProvider.Statements)
            {
                var statementContainer = acfExpression as IAcfExpressionCollectionProvider;
                if (statementContainer != null && statementContainer.Statements.Any())
                {
                    variableAccessList.AddRange(BuildFlatListOfExpressions(statementContainer));
                }
                else
                {
                    variableAccessList.Add(acfExpression);
                }
            }

            return variableAccessList;
        }

        /// <summary>
        /// Matches this access, or else the chain reached through each first statement. A field
        /// access that matches by name counts only when its resolved variable exists and does not
        /// sit inside another variable.
        /// </summary>
        private static bool HasVariableAccessToSymbolicElement(IAcfVariableAccess variableAccess, string oldName)
        {
            if (variableAccess == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(variableAccess.Reference))
            {
                return false;
            }

            if (string.Compare(variableAccess.Reference, oldName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                var acfFieldAccess = variableAccess as IAcfFieldAccess;
                if (acfFieldAccess == null)
                {
                    return true;
                }

                if (variableAccess.Variable != null && variableAccess.Variable.Parent as IAcfVariable == null)
                {
                    return true;
                }
            }

            // Only the first statement is followed; a missing statement or one that is not a
            // variable access ends the search with false.
            return HasVariableAccessToSymbolicElement(variableAccess.Statements.FirstOrDefault() as IAcfVariableAccess, oldName);
        }
    }
}
