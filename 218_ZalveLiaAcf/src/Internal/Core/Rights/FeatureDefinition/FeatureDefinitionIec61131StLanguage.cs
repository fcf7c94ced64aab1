using System;

namespace ZalveLia.Acf.Internal.Core.Rights.FeatureDefinition
{
    /// <summary>
    /// This static class contains definitions of features used in solution views
    /// for Iec61131 ST Language
    /// </summary>
    public static class FeatureDefinitionIec61131StLanguage
    {
        /// <summary>
        /// The same id as a string constant, for places that need a compile-time value such as
        /// attribute arguments.
        /// </summary>
        public const string GuidFeatureDefinitionIec61131StLanguageString = @"DF345BAD-7297-4BD6-A4C2-BC1E87C601CB";
        /// <summary>
        /// Parsed from the string above, so the two always stay in step.
        /// </summary>
        public readonly static Guid GuidFeatureDefinitionIec61131StLanguage = new Guid(GuidFeatureDefinitionIec61131StLanguageString);

        /// <summary>
        /// Support ST Comments of IEC 61131 Edition 3
        /// </summary>
        public const string FeatureSupportStCommentsOfIec61131Edition3 = @"Support ST Comments of IEC 61131 Edition 3";
    }
}
