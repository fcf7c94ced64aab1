/*
 * Exposes a fixed feature identifier built from a constant GUID; each read creates a new
 * FeatureId.
 */
namespace ZalveLia.ObviFen.Build
{
    using System;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Rights;

    public static class Isa5Info
    {
        public static IAcfId Cam5Id
        {
            get
            {
                return new FeatureId(new Guid("B565DB4C-F742-49CA-8DE3-D82ADE2A3DA7"));
            }
        }
    }
}
