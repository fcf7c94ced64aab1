namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Globalization;

    /// <summary>
    /// Provide a mean of validating source for field FBD label.
    /// </summary>
    public class Isa5FBDLabelValidator : Isa5Validator
    {
        /// <summary>
        /// The maximum width in character that the label can have.
        /// </summary>
        public const int MaxTextLength = 251;

        /// <summary>
        /// Built once in the static constructor, so every caller shares the same validator
        /// instance.
        /// </summary>
        static Isa5FBDLabelValidator()
        {
            Singleton = new Isa5FBDLabelValidator();
        }

        public static Isa5FBDLabelValidator Singleton { get; private set; }

        /// <summary>
        /// Base validation always runs first, even when the source is not an FBD label.
        /// </summary>
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSourceCore(source, results);

            var label = source as Isa5FBDLabel;

            // Not an FBD label or no source nothing to verify.
            if (label == null)
            {
                return;
            }

            ValidateLabelName(label, results);
        }

        private static void ValidateLabelName(Isa5FBDLabel label, ICollection<IAcfValidationResult> results)
        {
            //
            // When the label has no name there is nothing to verify.
            // Consequently when there is no result collection there is nothing to fill.
            // Note that a label must have a name to be useful but it is not mandatory.
            //
            if (label == null || label.Name == null || string.IsNullOrEmpty(label.Name) || results == null)
            {
                return;
            }

            // A name either starts with one underscore or with a letter, and never has two
            // underscores in a row. "_a_1" and "a_b" pass; "a__b", "1a" and "a_" fail.
            if (!Regex.IsMatch(label.Name, "\\A(_([0-9a-zA-Z]_?)*|[a-zA-Z](_?[0-9a-zA-Z])*)\\z"))
            {
                string message = Validation.InvalidLabelName;
                results.Add(new Isa5ValidationResult(label, message, false));
            }

            // Checked independently of the pattern, so one overlong invalid name yields two
            // results. A 252-character name exceeds the limit of 251.
            if (label.Name.Length > Isa5FBDLabelValidator.MaxTextLength)
            {
                string message = string.Format(Validation.InvalidLabelNameLength, Isa5FBDLabelValidator.MaxTextLength, label.Name.Length);
                results.Add(new Isa5ValidationResult(label, message, false));
            }
        }
    }
}
