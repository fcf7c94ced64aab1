using System;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core;

namespace ZalveLia.Acf.Control.Iec61131
{
    #region AcfPropertyName

    /// <summary>
    /// Provides access to properties available for <see cref="IAcfProgram"/>
    /// elements in the current acf context.
    /// </summary>
    /// <remarks>
    /// Prefer using properties name directly instead of theses static constants.
    /// These constants will be removed.
    /// </remarks>
    public static class AcfProperties
    {
        /// <summary>
        /// The name of the <see cref="IAcfProgram.IsSingle"/> property.
        /// </summary>
        public const string Single = "Single";

        /// <summary>
        /// The name of the <see cref="IAcfProgram.Priority"/> property.
        /// </summary>
        public const string Priority = "Priority";

        /// <summary>
        /// The name for <see cref="IAcfProgram.ResourceProgramPou"/>.
        /// </summary>
        public const string ResourceProgramPouCall =
            "ResourceProgramPouCall";
    }
    #endregion AcfPropertyName
}
