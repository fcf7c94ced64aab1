using System;

namespace ZalveLia.Acf.Core.Rights.FeatureDefinition
{
    public static class FeatureDefinitionIec61131
    {
        #region Guid definition
        /// <summary>
        /// Const text so it can appear in attribute arguments. The readonly Guid below is built
        /// from it.
        /// </summary>
        public const string guidFeatureDefinitionIec61131PkgString = "B031729A-ADD7-4a6f-BEAD-483E53F0E699";
        #endregion

        #region string definition
        /// <summary>
        /// To see if the end-user can see Sfc transition's priority
        /// </summary>
        public const string FeatureShowSfcTransitionPriority = "Show Sfc Transition Priority";

        /// <summary>
        /// To see if the end-user can see Ladder User EN and ENO.
        /// </summary>
        public const string FeatureShowLadderUserEnableInputEnableOutput = "Show Ladder User EN ENO";
        #endregion

        #region  Guid definition
        /// <summary>
        /// Parsed at type initialization. A malformed string would raise
        /// TypeInitializationException on first use of the class.
        /// </summary>
        public static readonly Guid guidFeatureDefinitionIec61131 = new Guid(guidFeatureDefinitionIec61131PkgString);
        #endregion
    }
}
