using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using Validation = ZalveLia.ObviFen.Globalization.Validation;
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// Validates ZalveLia5's symbolic elements (SFC step and SFC transition) 
    /// </summary>
    public class Isa5SfcSymbolicElementValidator : Isa5SymbolicElementValidator
    {
        /// <summary>
        /// While true, both the SFC duplicate-name check and the variable duplicate-name check add
        /// no results.
        /// </summary>
        public bool IsValidationSuspended;

        /// <summary>
        /// Validates the symbol source.
        /// </summary>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="source">The source.</param>
        /// <param name="context">The context.</param>
        /// <param name="results">The results.</param>
        protected override void ValidateSymbolicSource(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            ValidateNamePattern(sourceName, source, results);
            ValidateDuplicatedName(sourceName, source, context, results);
        }

        /// <summary>
        /// Validates the duplicated name.
        /// </summary>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="source">The source.</param>
        /// <param name="context">The context.</param>
        /// <param name="results">The results.</param>
        protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // Only elements whose parent holds SFC statements are checked for duplicate names; any
            // other parent skips the check.
            var provider = source.Parent as IAcfSfcStatementCollectionProvider;

            if (null == provider || IsValidationSuspended)
                return;

            // The base lookup yields nothing, so this reports only when a subclass supplies the
            // duplicate search.
            if (GetDuplicateSymbolicElements(provider, source, sourceName).Any())
                results.Add(new Isa5ValidationResult(source, string.Format(Validation.DuplicateSfcElementName, sourceName), false, "Name"));
        }

        protected void ValidateVariableDuplicatedName(string sourceName, IAcfSymbolicElement source, ICollection<IAcfValidationResult> results)
        {
            if (IsValidationSuspended)
                return;

            // The search walks from the element itself up through every ancestor, so a match in
            // any enclosing variable list counts as a clash.
            if (GetScopeVariables(source, sourceName).Any(variable => !ReferenceEquals(variable, source)))
                results.Add(new Isa5ValidationResult(source, Validation.DuplicatedVariableName, false, "Name"));
        }

        /// <summary>
        /// Gets the duplicate symbolic elements.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="source">The source.</param>
        /// <param name="sourceName">Name of the source.</param>
        /// <returns></returns>
        protected virtual IEnumerable<IAcfSfcElement> GetDuplicateSymbolicElements(IAcfSfcStatementCollectionProvider provider, IAcfSymbolicElement source, string sourceName)
        {
            return Enumerable.Empty<IAcfSfcElement>();
        }

        protected IEnumerable<IAcfSfcElement> GetDuplicateSymbolicStepTransitions(IAcfSfcStatementCollectionProvider provider, IAcfSymbolicElement source, string sourceName)
        {
            // Steps and transitions share one namespace, so a step named like a transition is
            // flagged too. Names are compared case-insensitively, and the element itself is
            // excluded by reference so it never matches itself.
            return provider.SfcStatements.Where(statement =>
            {
                if (statement is IAcfStep || statement is IAcfTransition)
                    if (!ReferenceEquals(statement, source))
                        return sourceName.Equals(statement.Name, StringComparison.OrdinalIgnoreCase);

                return false;
            });
        }

        #region Validation

        /// <summary>
        /// Validates the comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public static void ValidateComment(string comment)
        {
            // Comments cannot contain these markers; any one of them rejects the whole comment. A
            // null comment throws on Contains.
            if (new[] { "#info", "#end_info", "(*", "*)" }.Any(comment.Contains))
                throw Isa5ExceptionBuilder.InvalidCommentException();
        }

        /// <summary>
        /// Gets the scope variables.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns></returns>
        protected IEnumerable<IAcfVariable> GetScopeVariables(IAcfElement scope, string variableName)
        {
            return GetScopeVariables(scope).Where(variable => variable.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets the scope variables.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <returns></returns>
        protected IEnumerable<IAcfVariable> GetScopeVariables(IAcfElement scope)
        {
            // The result is built lazily with Concat, so the variable lists are read when the
            // caller enumerates, not here.
            var result = Enumerable.Empty<IAcfVariable>();

            do
            {
                if (scope is IAcfVariableCollectionProvider)
                    result = result.Concat(((IAcfVariableCollectionProvider)scope).Variables);

                // The walk ends at the root, whose Parent is null; a null scope passed in throws
                // on the first Parent access.
                scope = scope.Parent; // travel up the tree

            } while (null != scope);

            return result;
        }
        #endregion
    }
}
