using System;

namespace ZalveLia.Workbench.SpyList
{
    /// <summary>
    /// Module id under which the spy list's licensed features ("SpyList Access") are kept in the
    /// feature matrix.
    /// </summary>
    public static class SpyListFeatureDefinition
    {
        public static readonly Guid GuidSpyListModule = new Guid("dd800496-a7f1-440c-9364-d4b690c73038");
    }
}
