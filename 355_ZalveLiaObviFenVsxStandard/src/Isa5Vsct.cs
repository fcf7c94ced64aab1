using System;
using ZalveLia.ObviFen.Core.Rights;

namespace ZalveLia.ObviFen.Vsx
{
    /// <summary>
    /// GUIDs of the core Isa5 (ObviFen) package that the edition packages load first. The core
    /// package is not in this tree; its GUID is the one its rights checks are keyed by.
    /// </summary>
    public static class Isa5Vsct
    {
        public const string GuidISa5PkgString = Isa5VsxFeatureDefinition.GuidIsa5VsxPkgString;
        public static readonly Guid GuidISa5Pkg = new Guid(GuidISa5PkgString);
    }
}
