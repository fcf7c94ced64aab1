using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Validates the name of a symbolic element (a library, configuration, resource, unit,
    /// variable, defined word, SFC element): an IEC 61131-3 identifier that is no reserved word,
    /// unique in its context (<see cref="ValidateDuplicatedName"/>, per element kind), and that
    /// names no data type and no defined word of the library. Results carry the tag "Name".
    /// </summary>
    public class Isa5SymbolicElementValidator : Isa5Validator, IAcfSymbolicElementValidator
    {
        // IEC 61131-3 identifier: a letter or an underscore, then letters, digits and underscores
        // (the model itself names system variables and generated units with a "__" prefix).
        private static readonly Regex IdentifierPattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.CultureInvariant);

        #region IAcfSymbolicElementValidator

        public ICollection<IAcfValidationResult> Validate(string sourceName, IAcfSymbolicElement source)
        {
            var results = new AcfValidationResultCollection();
            Validate(sourceName, source, results);
            return results;
        }

        public ICollection<IAcfValidationResult> Validate(string sourceName, IAcfSymbolicElement source, IAcfElement context)
        {
            var results = new AcfValidationResultCollection();
            ValidateSymbolicSource(sourceName, source, context ?? GetContext(source), results);
            return results;
        }

        public void Validate(string sourceName, IAcfSymbolicElement source, ICollection<IAcfValidationResult> validationResults)
        {
            ValidateSymbolicSource(sourceName, source, GetContext(source), validationResults);
        }

        #endregion

        /// <summary>
        /// An element not attached yet is its own context.
        /// </summary>
        private static IAcfElement GetContext(IAcfElement source)
        {
            return source.Parent ?? source;
        }

        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            var symbolicElement = source as IAcfSymbolicElement;
            if (symbolicElement == null)
            {
                results.Add(new Isa5ValidationResult(source, Validation.SymbolicElementExpected, false));
                return;
            }
            ValidateSymbolicSource(symbolicElement.Name, symbolicElement, GetContext(source), results);
        }

        protected override void ValidateSourceCore(IAcfElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            var symbolicElement = source as IAcfSymbolicElement;
            if (symbolicElement == null)
            {
                results.Add(new Isa5ValidationResult(source, Validation.SymbolicElementExpected, false));
                return;
            }
            ValidateSymbolicSource(symbolicElement.Name, symbolicElement, context, results);
        }

        /// <summary>
        /// The name is checked for its form first; a name of a wrong form is not checked further.
        /// </summary>
        protected virtual void ValidateSymbolicSource(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            ValidateNamePattern(sourceName, source, results);
            if (results.Any(result => !result.IsValid))
                return;

            ValidateDuplicatedName(sourceName, source, context, results);

            var library = source.GetThreadElements<IAcfLibrary>().FirstOrDefault()
                          ?? context.GetThreadElements<IAcfLibrary>().FirstOrDefault();
            var dataTypes = library as IAcfDataTypeCollectionProvider;
            if (dataTypes != null)
                ValidateDataType(sourceName, source, dataTypes, results);
            var definedWords = library as IAcfDefinedWordCollectionProvider;
            if (definedWords != null)
                ValidateDefinedWord(sourceName, source, definedWords, results);
        }

        /// <summary>
        /// Rejects an empty name, a name that is no IEC 61131-3 identifier, and a reserved word of
        /// the library.
        /// </summary>
        protected void ValidateNamePattern(string sourceName, IAcfSymbolicElement source, ICollection<IAcfValidationResult> results)
        {
            if (string.IsNullOrEmpty(sourceName) || !IdentifierPattern.IsMatch(sourceName))
            {
                results.Add(new Isa5ValidationResult(source, Validation.ErrorName, false, "Name"));
                return;
            }

            var reservedWords = source.GetThreadElements<IAcfElement>().OfType<IIsa5ReservedWordFinder>().FirstOrDefault();
            if (reservedWords != null && reservedWords.IsReservedWord(sourceName))
                results.Add(new Isa5ValidationResult(source, Validation.NameIsReserved, false, "Name"));
        }

        /// <summary>
        /// Reports a clash with another element of the context; each element kind knows its own
        /// context, so nothing is checked here.
        /// </summary>
        protected virtual void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
        }

        /// <summary>
        /// A name may not be the name of an elementary data type of the library (case-insensitive):
        /// the standard types are reserved words that the user cannot overload.
        /// </summary>
        protected virtual void ValidateDataType(string sourceName, IAcfElement source, IAcfDataTypeCollectionProvider library, ICollection<IAcfValidationResult> results)
        {
            if (library.DataTypes.OfType<IAcfElementaryType>().Any(dataType => !ReferenceEquals(dataType, source) && sourceName.Equals(dataType.Name, StringComparison.OrdinalIgnoreCase)))
                results.Add(new Isa5ValidationResult(source, Validation.ElementNameMustDifferFromDataType, false, "Name"));
        }

        /// <summary>
        /// A name may not be the name of a defined word of the library (case-insensitive).
        /// </summary>
        protected virtual void ValidateDefinedWord(string sourceName, IAcfElement source, IAcfDefinedWordCollectionProvider library, ICollection<IAcfValidationResult> results)
        {
            if (library.DefinedWords.Any(definedWord => !ReferenceEquals(definedWord, source) && sourceName.Equals(definedWord.Name, StringComparison.OrdinalIgnoreCase)))
                results.Add(new Isa5ValidationResult(source, Validation.DuplicatedDefinedWordName, false, "Name"));
        }

        /// <summary>
        /// True when no element under root, other than element itself, holds guid.
        /// </summary>
        public static bool IsGuidUnique(Guid guid, IAcfElement element, IAcfElement root)
        {
            if (root == null)
                return true;
            var pending = new Stack<IAcfElement>();
            var seen = new HashSet<IAcfElement>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                if (!seen.Add(current))
                    continue;
                var guidPart = current as IIsa5GuidPart;
                if (guidPart != null && !ReferenceEquals(current, element) && guidPart.ElementGuid == guid)
                    return false;
                foreach (var collection in current.GetCollections())
                    foreach (var item in collection.BindingList.OfType<IAcfElement>())
                        pending.Push(item);
            }
            return true;
        }
    }
}
