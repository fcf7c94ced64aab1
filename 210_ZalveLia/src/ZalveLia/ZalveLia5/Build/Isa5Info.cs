/*
 * Exposes a fixed feature identifier; each read of Cam5Id builds a new FeatureId from the same
 * constant Guid.
 */
using System;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf;

namespace ZalveLia.ZalveLia5.Build
{
    public static class Isa5Info
    {
        public static ZalveLia.Acf.IAcfId Cam5Id
        {
            get { return new FeatureId(new Guid("B565DB4C-F742-49CA-8DE3-D82ADE2A3DA7")); }            
        }                
    }
}                
