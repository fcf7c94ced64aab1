using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5DefinitionTypeValidator : Isa5SymbolicElementValidator
    {
        /// <summary>
        /// Intentionally empty: data type names are not checked against reserved words here.
        /// </summary>
        protected override void ValidateDataType(string sourceName, IAcfElement source, IAcfDataTypeCollectionProvider library, ICollection<IAcfValidationResult> results)
        {
            // IEC 61131-3 Standard, § 2.3.3.1 scope of validity of names, page 32.
            //  A number of standard functions and function blocks and all the standard elementary types
            //  may be used without any declaration (e.g. ‘LOG’, ‘WORD’, ‘TIME’). These reserved words
            //  cannot be overloaded by the user.
            //  Note 27: A conforming IEC 61131 language package may add standard functions to the library of
            //  recognized functions and standard function blocks to the library of recognized function blocks.
            //  Even if ZalveLia do, we still use builtin identifiers.
        }

        protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // Without a database wrapper there is nothing to compare against, so no duplicate is
            // ever reported.
            var wrapper = source as IIsa5DatabaseWrapper;
            var document = (wrapper == null) ? null : wrapper.GetDatabase();
            bool hasDuplicateName = false;
            if (document == null)
            {
                return;
            }

            //source variable name is present in the dictionary
            hasDuplicateName = document.Definition_type.Any(row => ((row.RowState != DataRowState.Deleted)
                                                             && (row.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase))
                                                             && (!object.ReferenceEquals(row.GetWrapper(), source))));

            hasDuplicateName = hasDuplicateName || document.Symbols.Any(row => ((row.RowState != DataRowState.Deleted)
                                   && (row.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase))));

            hasDuplicateName = hasDuplicateName || document.Configurations.Any(row => ((row.RowState != DataRowState.Deleted)
                                                            && (row.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase))));

            hasDuplicateName = hasDuplicateName || document.Resources.Any(row => ((row.RowState != DataRowState.Deleted)
                                                          && (row.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase))));

            // Only POU rows with type value 3 count as clashes; other POU kinds may share the
            // name.
            hasDuplicateName = hasDuplicateName || document.POUs.Any(row => ((row.RowState != DataRowState.Deleted)
                                                    && (row.RefPOUtype == 3)
                                                    && (row.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase))));
            if (hasDuplicateName == false)
            {
                return;
            }

            // One result is added at most, however many tables clash.
            var result = new Isa5ValidationResult(
                source,
                Globalization.Validation.DuplicatedName,
                false,
                "Name");
            results.Add(result);
        }
    }
}
