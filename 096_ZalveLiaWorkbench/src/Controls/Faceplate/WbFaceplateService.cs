/*
 * Exported through MEF as the faceplate service, it builds dialog options from a scope string,
 * gathers faceplate tab sources from the shell's component model, and creates faceplate dialogs.
 * Each dialog is given both its options and this service instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ZalveLia.Acf.ComponentModel.Composition.Hosting;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Internal.Faceplate;

namespace ZalveLia.Workbench.Controls.Faceplate
{
    [Export(typeof(IWbFaceplateService))]
    public class WbFaceplateService : IWbFaceplateService
    {
        public IWbFaceplateDialogOptions CreateFaceplateDialogOptions(string scope)
        {
            return new WbFaceplateDialogOptions(scope);
        }

        public IEnumerable<IWbFaceplateTabSource> GetTabProviders(
            IWbFaceplateDialogOptions options)
        {
            var componentModelService =
                ((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfComponentModel)) 
                as IAcfComponentModel;
            // If the shell has no component model service, the sequence is simply empty and no
            // error is raised.
            if (componentModelService != null)
            {
                // The lookup runs only when the caller starts enumerating, because the method is
                // an iterator.
                var providers =
                    componentModelService.DefaultExportProvider
                    .GetExportedValues<IWbFaceplateTabSource>();
                foreach (var provider in providers)
                {
                    yield return provider;
                }
            }
        }

        public IWbFaceplateDialog CreateDialog(IWbFaceplateDialogOptions options)
        {
            return new FaceplateDialog(options, this);
        }
    }
}
