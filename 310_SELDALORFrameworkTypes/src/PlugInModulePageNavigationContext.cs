/*
 * Names a plug-in module page to navigate to, together with a Guid for its feature category; both
 * properties stay settable after construction.
 */
using System;

namespace SELDALOR.Framework.Types
{
    public class PlugInModulePageNavigationContext : INavigationContext
    {
        public PlugInModulePageNavigationContext(string pageName, Guid featureCategory)
        {
            PageName = pageName;
            FeatureCategory = featureCategory;
        }

        public string PageName { get; set; }

        public Guid FeatureCategory { get; set; }
    }
}
