/*
 * Declares import as a table. Rows of string values are matched to property names and applied
 * under an import context, and validation results are returned.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public enum ImportMode
    {
        /// <summary>
        /// Modes start at 1, so the default value of 0 names no mode.
        /// </summary>
        Merge = 1,
        Append,
        Replace
    }

    public interface IAcfImportViewpoint
    {
        IList<Tuple<string, string>> MappingNameLocalizedHeaders { get; }
        IEnumerable<ZalveLia.Acf.Core.Authoring.IAcfValidationResult> Import(IList<string> propertyNames, IEnumerable<IList<string>> propertyValues);
        IAcfElement ImportContext { get; set; }
    }
}
