/*
 * Supplies the device view's data template sources to the workbench. GetDataTemplateSources builds
 * one list on its first call and returns that same list on every later call. The list holds
 * composite view sources for the root, the resource set and a single resource, then navigation
 * section sources, then section item sources. The package registers an instance of this class as a
 * service.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Core.Authoring;
using ZalveLia.Workbench.Aam.Deployment;

using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Vsx.Core.Authoring
{
    [Guid("670c8215-914d-407d-8c37-251429ed839c")]
    public class DeviceViewDataTemplateManager : IWbDataTemplateManager
    {
        /// <summary>
        /// Null until the first GetDataTemplateSources call; after that it is the cached list, so
        /// every caller shares the same source instances.
        /// </summary>
        private List<IWbDataTemplateSource> _sources;

        public DeviceViewDataTemplateManager()
        {         
        }

        public IEnumerable<IWbDataTemplateSource> GetDataTemplateSources()
        {
            // The null check means the list is built once and never rebuilt, so the sources added
            // here are fixed for the manager's lifetime.
            if (_sources == null)
            {
                _sources = new List<IWbDataTemplateSource>();

                _sources.Add(new Sources.RootCompositeViewSource());
                _sources.Add(new Sources.ResourcesCompositeViewSource());                               
                _sources.Add(new Sources.ResourceCompositeViewSource());


                _sources.Add(new Navigation.Sources.GlobalSectionSource());                
                _sources.Add(new Navigation.Sources.DeviceSectionSource());
                _sources.Add(new Navigation.Sources.ResourceSectionSource());
                _sources.Add(new Navigation.Sources.PouSectionSource());                
                
                _sources.Add(new Navigation.Sources.DeviceSectionItemSource());
                _sources.Add(new Navigation.Sources.ResourceSectionItemSource());               
                _sources.Add(new Navigation.Sources.GlobalDeviceItemSource());


                _sources.Add(new Navigation.Sources.PouSectionItemSource());

            }
            return _sources;
        }

    }
}
