/*
 * Checks that a configuration's name is not already used by another live configuration under the
 * same parent. ValidateDuplicatedName reads the sibling list from the context element and adds a
 * single "Name" failure when there is a clash. The data-type and defined-word checks are
 * overridden with empty bodies, so for configurations they never add results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public class Isa5ConfigurationValidator : Isa5SymbolicElementValidator
    {
        protected override void ValidateDuplicatedName(
            string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // Only a context that exposes a configuration collection can hold clashing siblings;
            // any other context adds no result.
            var configurationCollectionProvider = context as IAcfConfigurationCollectionProvider;
            if (configurationCollectionProvider == null)
                return;

            // Matches ignore case, skip any configuration whose Status has the Deleted flag, and
            // exclude the source itself by reference. A live sibling named "Config1" therefore
            // clashes with a source named "CONFIG1".
            bool duplicateNameFound = configurationCollectionProvider.Configurations
                .Where(configuration =>
                    (configuration.Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted &&
                    configuration.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase) &&
                    !ReferenceEquals(configuration, source)).Any();
            if (!duplicateNameFound)
                return;

            // One result is added no matter how many siblings clash, and it is attached to the
            // "Name" property of the source.
            var result = new Isa5ValidationResult(source, Validation.ConfigurationNameUnique, false, "Name");
            results.Add(result);
        }

        protected override void ValidateDataType(
            string sourceName, IAcfElement source, IAcfDataTypeCollectionProvider library, ICollection<IAcfValidationResult> results)
        {
            /* NOTE:
             * --------------
             * Configuration can have "_arithmeticError" definition and others variable name which match data type
             * name. This is legal !
             */
        }

        protected override void ValidateDefinedWord(
            string sourceName, IAcfElement source, IAcfDefinedWordCollectionProvider library, ICollection<IAcfValidationResult> results)
        {
            /* NOTE:
             * --------------
             * Configuration can have "_arithmeticError" definition which match defined word """_arithmeticError""" name.
             * This is legal !
             */
        }
    }
}
