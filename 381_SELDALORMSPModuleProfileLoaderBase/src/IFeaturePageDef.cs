using System;
using System.Collections.Generic;

namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// The configuration pages of one catalog number for a range of firmware revisions.
    /// </summary>
    public interface IFeaturePageDef
    {
        string CatalogName { get; }
        Version FWOSMin { get; }
        Version FWOSMax { get; }
        IList<IPageLayoutDef> FeaturePages { get; }
    }
}
