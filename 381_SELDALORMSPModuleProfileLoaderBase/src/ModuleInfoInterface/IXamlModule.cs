using System.Collections.Generic;
using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// A module whose configuration pages are described in XAML.
    /// </summary>
    public interface IXamlModule : IModule
    {
        List<IFeaturePageDef> FeaturePages { get; }
        string ProductDescriptionId { get; }
    }
}
