/*
 * Declares the import of variables from string rows keyed by property names under an ImportMode,
 * returning validation results. Warnings are raised as events during the import.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfVariableCollectionImport
    {
        IList<System.Tuple<string, string>> MappingNameLocalizedHeaders { get; }
        /// <summary>
        /// Handlers receive ImportEventArgs, whose Action and DoNotAskAgain fields they can set.
        /// </summary>
        event System.EventHandler<ImportEventArgs> ImportWarning;
        IEnumerable<ZalveLia.Acf.Core.Authoring.IAcfValidationResult> ImportVariable(IList<string> propertyNames, IEnumerable<IList<string>> variableValues, ImportMode importMode);
        IEnumerable<ZalveLia.Acf.Core.Authoring.IAcfValidationResult> ImportVariables(IList<string> propertyNames, IEnumerable<IList<string>> variableValues, ImportMode importMode);
    }
}
