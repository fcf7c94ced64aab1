/*
 * Validates defined words. The defined-word override is empty, so the base implementation does not
 * run. The duplicate-name check searches the underlying database for a case-insensitive match in
 * its defines, symbols, function and function-block parameters, configurations and resources. The
 * symbolic-source check runs the base checks first and then parses the defined word's equivalent
 * expression. Each failure is added as an invalid result to the caller's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5DefinedWordValidator : Isa5SymbolicElementValidator
    {
        protected override void ValidateDefinedWord(string sourceName, IAcfElement source, IAcfDefinedWordCollectionProvider library, ICollection<IAcfValidationResult> results)
        {
        }
        protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // Sources that are not database wrappers, or whose wrapper has no database, are not
            // checked for duplicates.
            var database = ((source as IIsa5DatabaseWrapper)?.GetDatabase());
            if (database == null) return;

            // Deleted rows are skipped, and the source's own define row is excluded by reference
            // to its wrapper so a word never collides with itself; renaming "Max" to "MAX" still
            // matches another define named "max".
            var containsName = database.Defines.Where(row => row.RowState != System.Data.DataRowState.Deleted && row.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase) && !ReferenceEquals(row.GetWrapper(), source)).Any();
            // The remaining tables are searched only until a match is found, and none of them
            // exclude the source.
            if (!containsName)
                containsName = database.Symbols.Where(row => row.RowState != System.Data.DataRowState.Deleted && row.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase)).Any();
            if (!containsName)
                containsName = database.Functions_and_FB_Parameters.Where(row => row.RowState != System.Data.DataRowState.Deleted && row.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase)).Any();
            if (!containsName)
                containsName = database.Configurations.Where(row => row.RowState != System.Data.DataRowState.Deleted && row.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase)).Any();
            if (!containsName)
                containsName = database.Resources.Where(row => row.RowState != System.Data.DataRowState.Deleted && row.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase)).Any();
            if (!containsName) return;

            var message = Validation.DuplicatedName;
            // The result marks the Name property as invalid.
            var result = new Isa5ValidationResult(source, message, false, "Name");
            results.Add(result);

        }
        protected override void ValidateSymbolicSource(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSymbolicSource(sourceName, source, context, results);

            // Any invalid result already in the collection stops the expression check, including
            // results added before this method was called.
            if (results.Where(result => { return result.IsValid == false; }).Any()) return;

            var definedWord = AcfPart.GetServiceFromElement<Acf.Control.IAcfDefinedWord>(source);
            // The parser is looked up on the source first and then on the context; when neither
            // provides one, the expression is not checked.
            var parser = AcfPart.GetServiceFromElement<IAcfExpressionParser>(source) ?? AcfPart.GetServiceFromElement<IAcfExpressionParser>(context);
            if (parser == null) return;

            try
            {
                // A malformed equivalent becomes an invalid result on the Equivalent property that
                // carries the parser's message; other exceptions propagate to the caller.
                parser.ParseExpression(source.CreateSymbolicElementTable(), definedWord.Equivalent);
            }
            catch (AcfMalformedExpressionException ex)
            {
                results.Add(new Isa5ValidationResult(source, ex.Message, isValid: false, propertyName: "Equivalent"));
            }
        }
    }
}
