/*
 * Holds fixed Guid identifiers for graphical editing features, which elements check through
 * DemandFeature before a change.
 */
using System;
using ZalveLia.Acf.Core;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Identifiers of the graphical features.
    /// </summary>
    public static class AcfGraphicalFeatures
    {
        public static readonly Guid EditRect = new Guid("855537e9-df85-4e28-9163-885c4998ac4e");
        /// <summary>
        /// AcfPoint.SetPt demands this feature and leaves the point unchanged when the demand
        /// fails.
        /// </summary>
        public static readonly Guid EditPoint = new Guid("13bbd47c-32f7-48bd-a25d-bb1b29c84eb0");
    }
}
