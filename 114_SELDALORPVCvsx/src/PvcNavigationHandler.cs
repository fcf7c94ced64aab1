/*
 * Routes navigation requests for PVC tags: only PvcTagListNavigationContext is accepted, and when
 * the project-organization service is registered and an application is open, its tag editor opens
 * on the context's tag name.
 */
using System;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SELDALOR.Framework.Types;
using SELDALOR.NavigationService;

namespace SELDALOR.PVC.vsx
{
    class PvcNavigationHandler : INavigationHandler
    {
        public bool CanHandleNavigation(SELDALOR.Framework.Types.INavigationContext context)
        {
            return (context is PvcTagListNavigationContext);
        }

        public void HandleNavigation(SELDALOR.Framework.Types.INavigationContext context)
        {
            PvcTagListNavigationContext tagContext = context as PvcTagListNavigationContext;
            // Does not rely on CanHandleNavigation having been called first; any other context,
            // including null, throws here.
            if (tagContext == null) { throw new ArgumentException("context must be a PvcTagListNavigationContext"); }
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService((typeof(SPVcPrjOrgService))) as IPVcPrjOrgService;
            if (pvcPrjOrgService == null) { return; }
            // With no open application the request is dropped silently.
            if (pvcPrjOrgService.IsApplicationOpen() != true) { return; }
            pvcPrjOrgService.OpenTagEditor(tagContext.TagName);
        }
	}
}
