using System;

namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// A configuration page of a module: its layout, its configuration data and its help topic.
    /// </summary>
    public interface IPageLayoutDef
    {
        string FeaturePageLayout { get; }
        string ConfigDataDef { get; }
        bool EmbededInGeneralPage { get; }
        string FeaturePageName { get; }
        string HelpTopic { get; }
        Guid FeaturePageID { get; }
    }
}
