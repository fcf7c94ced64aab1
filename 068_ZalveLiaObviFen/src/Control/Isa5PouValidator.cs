/*
 * Validates POU names against several kinds of collision, and sends argument elements to a lazily
 * created argument validator. A name check runs a POU-level pass, then a variable-level pass. The
 * POU pass reports at most one error, in priority order. First comes a clash with a live POU. Next
 * comes a clash with a renamed POU's original name, or with a deleted file. Last comes a clash
 * with an .stf file or directory already on disk. The variable pass reports a POU name that equals
 * a variable visible from the POU's parent chain.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AcfStatus = ZalveLia.Acf.AcfElementStatus;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5PouValidator : Isa5SymbolicElementValidator
    {
        #region Fields

        private Isa5ArgumentValidator _argumentValidator;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the validator for ST expressions.
        /// </summary>
        protected Isa5ArgumentValidator ArgumentValidator
        {
            get
            {
                // Created on first use and then reused. There is no lock around this creation.
                return _argumentValidator ?? InitializeArgumentValidator();
            }
        }

        private Isa5ArgumentValidator InitializeArgumentValidator()
        {
            _argumentValidator = new Isa5ArgumentValidator();

            return _argumentValidator;
        }

        #endregion

        #region Symbols Validation

        protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source,
            IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // Both passes always run, so a single name can yield both a POU error and a variable
            // error.
            ValidatePouDuplicatedName(sourceName, source, context, results);
            ValidateVariableDuplicatedName(sourceName, source, results);
        }

        private static void ValidatePouDuplicatedName(string sourceName, IAcfElement source, IAcfElement context,
            ICollection<IAcfValidationResult> results)
        {
            // The cast to IAcfPouDefinition means any source reaching this check must be a POU
            // definition.
            var sourceKind = ((IAcfPouDefinition)source).Kind;
            // The library is looked up from the source first and then from the context, which
            // covers a source not yet attached under a library. With neither, no POU-level check
            // is done.
            var library = source.GetThreadElements<Isa5Library>().FirstOrDefault();
            if (library == null)
            {
                library = context.GetThreadElements<Isa5Library>().FirstOrDefault();
            }

            if (library == null)
            {
                return;
            }

            var pous = library.SelectAllTargetsAndResourcesPousInProject();
            IEnumerable<IAcfPou> targetPous;

            // Alias POUs are compared with every target and resource POU in the project. Other
            // kinds are compared with their resource's POUs, the current target's POUs, and the
            // project's alias POUs.
            if (sourceKind == AcfPouKind.Alias)
            {
                targetPous = pous;
            }
            else
            {
                // Var global POUs are stored in resource.
                var resource = source.GetThreadElements<IAcfResource>().FirstOrDefault() as IAcfPouCollectionProvider;
                if (resource == null)
                {
                    resource = context.GetThreadElements<IAcfResource>().FirstOrDefault() as IAcfPouCollectionProvider;
                }
                if (resource == null)
                {
                    return;
                }

                targetPous = resource.SelectPous();
                targetPous = targetPous.Concat(targetPous.Concat(source.SelectCurrentTargetPous()));
                targetPous = targetPous.Concat(pous.Where(pou => ((IAcfPouDefinition)pou).Kind == AcfPouKind.Alias));
            }

            // The comparison ignores case and excludes the source itself. For example, renaming to
            // "Mixer" collides with an existing "MIXER".
            var duplicatedName = targetPous.Where(pou => ((IAcfNamedPart)pou).Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase) && !ReferenceEquals(pou, source)).Any();
            if (duplicatedName)
            {
                // There's another PLC element in the project with the name given.
                var result = new Isa5ValidationResult(source,
                                                      Validation.DuplicatePouName,
                                                      false, "Name");
                results.Add(result);
                return;
            }

            // These checks are reached only when no live POU has the name. Either an original name
            // or a deleted file then makes this a "duplicate with old name" error.
            duplicatedName |= HasDuplicateWithRenamedPou(targetPous, source, sourceName);
            duplicatedName |= HasDuplicateWithDeletedPou(source, context, sourceName);
            if (duplicatedName)
            {
                var result = new Isa5ValidationResult(source, Validation.DuplicateWithOldPouName, false, "Name");
                results.Add(result);
                return;
            }

            // Reached only when both earlier groups found nothing. The message shows the name with
            // an .stf extension, such as "Mixer.stf".
            duplicatedName |= HasDuplicateWithExistingFile(source, context, sourceName);
            if( duplicatedName )
            {
                var result = new Isa5ValidationResult(source,
                                                      string.Format(Validation.DuplicateFileName, Path.ChangeExtension(sourceName, ".stf")),
                                                      false, "Name");
                results.Add(result);
            }
        }

        /// <summary>
        /// Checks if there is a pou already saved with the new name specified to rename the current one, when the new name is only
        /// changed in letter casing.
        /// </summary>
        /// <param name="pous">All the pous of the solution</param>
        /// <param name="source">Current pou being validated</param>
        /// <param name="sourceName">The new name to set to the pou</param>
        /// <returns>True if a duplicate is found</returns>
        private static bool HasDuplicateWithRenamedPou(IEnumerable<IAcfPou> pous, IAcfElement source, string sourceName)
        {
            var renamedPous = pous.OfType<Isa5Pou>();
            // OriginalName is compared case-insensitively, so a new name can collide with the name
            // another POU had before an unsaved rename.
            return renamedPous.Where(
                        pou => pou.OriginalName.Equals(sourceName, StringComparison.OrdinalIgnoreCase) && !ReferenceEquals(pou, source)
                    ).Any();
        }

        /// <summary>
        /// Looks for the target file name among the library's tombstoned file entries. The check is
        /// skipped if no file name can be built or the source is not an Isa5Pou.
        /// </summary>
        private static bool HasDuplicateWithDeletedPou(IAcfElement source, IAcfElement context, string sourceName)
        {
            bool result = false;

            string fileName = ConstructFileName(source, context, sourceName);
            if( !String.IsNullOrEmpty( fileName ) )
            {
                Isa5Pou pou = source as Isa5Pou;
                if (pou != null)
                {
                    var library = pou.GetThreadElements<Isa5Library>().FirstOrDefault();
                    if (library == null)
                    {
                        library = context.GetThreadElements<Isa5Library>().FirstOrDefault();
                    }
                    if (library != null)
                    {
                        bool full = Path.IsPathRooted(fileName);
                        // A rooted name (non-alias) is compared with each entry's FullName. A bare
                        // name (alias) is compared with its Name. Both comparisons ignore case.
                        result |= library.FileSystemTombstone.Any(fileInfo => string.Equals(full ? fileInfo.FullName : fileInfo.Name, fileName, StringComparison.OrdinalIgnoreCase));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string unless all of these hold: the source is an Isa5Pou, a library is
        /// found, the context is file-system bound, and a directory can be worked out. Callers
        /// treat the empty string as "no file check".
        /// </summary>
        private static string ConstructFileName(IAcfElement source, IAcfElement context, string sourceName)
        {
            string result = String.Empty;

            var sourcePou = source as Isa5Pou;
            if (sourcePou != null)
            {
                var library = sourcePou.GetThreadElements<Isa5Library>().FirstOrDefault();
                if (library == null)
                {
                    library = context.GetThreadElements<Isa5Library>().FirstOrDefault();
                }
                if (library != null)
                {
                    var fsBoundedContext = context as IAcfFileSystemBound;
                    if (fsBoundedContext != null)
                    {
                        var path = fsBoundedContext.GetFileSystemPath(AcfFileSystemBindingKind.Active);
                        // The active binding may be a directory, which is used as is, or a file,
                        // whose containing directory is used.
                        var directory = path is DirectoryInfo ? path.FullName : Path.GetDirectoryName(path.FullName);

                        if (directory != null)
                        {
                            result = Path.ChangeExtension(sourceName, ".stf");

                            if (((IAcfPouDefinition)(IAcfPou)source).Kind != AcfPouKind.Alias)
                            {
                                // Only non-alias POUs get a full path. For example, "Pump" in
                                // directory D becomes "D\Pump.stf", while an alias stays
                                // "Pump.stf".
                                result = Path.Combine(directory, result);
                            }
                        }
                    }
                }
            }

            return result;
        }

        private static bool HasDuplicateWithExistingFile(IAcfElement source, IAcfElement context, string sourceName)
        {
            bool result = false;
            string fileName = ConstructFileName(source, context, sourceName);
            if (!String.IsNullOrEmpty(fileName))
            {
                var sourcePou = source as IAcfNamedPart;
                if (sourcePou != null)
                {
                    // The file name for the POU's current name is built too, so its own file is
                    // not counted as a clash.
                    var fullPathOriginalName = ConstructFileName(source, context, sourcePou.Name);
                    // Disk is checked for a detached source, or when the new file name differs
                    // from the current one beyond letter case. A rename that only changes case
                    // therefore never hits its own file.
                    if ((source.Parent == null) || (String.Compare(fullPathOriginalName, fileName, true) != 0))
                    {
                        // Either a file or a directory with that path counts as taken.
                        result = File.Exists(fileName) || Directory.Exists(fileName);
                    }
                }
            }
            return result;
        }

        private static void ValidateVariableDuplicatedName(string sourceName, IAcfSymbolicElement source,
            ICollection<IAcfValidationResult> results)
        {
            // A POU without a parent has no enclosing variable scopes, so there is nothing to
            // compare against.
            if (source.Parent == null)
            {
                return;
            }

            var variables = new List<IAcfVariable>();
            // Every variable provider in the source's thread contributes. Providers that also hold
            // POUs have those POUs' variables added recursively.
            var providers = source.GetThreadElements<IAcfVariableCollectionProvider>();
            foreach (var provider in providers)
            {
                GetVariables(provider, variables);
            }

            // Only the first case-insensitive match matters, because one match is enough to decide
            // the error.
            var variable = variables.FirstOrDefault(v => ((IAcfNamedPart)v).Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase));

            if (variable == null)
            {
                return;
            }

            // A function's output variable may share the function's name, so that match is not an
            // error.
            if (Isa5VariableValidator.IsFunctionOutput((IAcfPouDefinition)source, variable))
            {
                // Exception: function outputs are also automatically created variables
                return;
            }

            var result = new Isa5ValidationResult(source,
                                                  Validation.DuplicateMemberVariableName,
                                                  false, "Name");
            results.Add(result);
        }

        private static void GetVariables(IAcfVariableCollectionProvider source, List<IAcfVariable> variables)
        {
            if (source == null)
            {
                return;
            }

            // Variables whose status has the Deleted flag set are left out, so a deleted
            // variable's name can be reused.
            variables.AddRange(source.Variables.Where(variable => (variable.Status & AcfStatus.Deleted) != AcfStatus.Deleted));

            var pouCollection = source as IAcfPouCollectionProvider;
            if (pouCollection == null)
            {
                return;
            }

            // This recursion gathers variables from each nested POU through its provider
            // interface.
            foreach (var pou in pouCollection.Pous)
            {
                GetVariables(pou, variables);
            }
        }

        #endregion

        #region ValidateSourceCore()

        protected override void ValidateSourceCore(IAcfElement source, IAcfElement context,
            ICollection<IAcfValidationResult> results)
        {
            var argument = source as IAcfArgument;
            if (argument != null)
            {
                // In this overload the argument validator returns its results, so they are copied
                // into the caller's collection one by one.
                foreach (var result in ArgumentValidator.Validate(source, context))
                {
                    results.Add(result);
                }

                return;
            }

            base.ValidateSourceCore(source, context, results);
        }

        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            var argument = source as IAcfArgument;
            if (argument != null)
            {
                // In this overload the argument validator writes into the given collection
                // directly. In both overloads, arguments skip the base symbolic-element checks.
                ArgumentValidator.Validate(source, results);

                return;
            }

            base.ValidateSourceCore(source, results);
        }

        #endregion
    }
}
