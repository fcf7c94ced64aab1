/*
 * Supplies the device view's data template sources, building them on the first request and
 * returning the same cached list to every later call.
 */
namespace ZalveLia.ObviFen.Workbench.DeviceView.Core.Authoring
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using ZalveLia.Workbench.Aam.Core.Authoring;

    using Sources;

    [Guid("188610e1-6e32-4932-af8c-8d77271e2221")]
    public class Isa5DeviceViewDataTemplateManager : IWbDataTemplateManager
    {
        /// <summary>
        /// Null until GetDataTemplateSources first runs; from then on it holds the eleven sources
        /// in the order they were added, which is the order callers enumerate them in.
        /// </summary>
        private List<IWbDataTemplateSource> _sources;

        public IEnumerable<IWbDataTemplateSource> GetDataTemplateSources()
        {
            if (_sources == null)
            {
                _sources = new List<IWbDataTemplateSource>();
                _sources.Add(new Isa5RootTemplateSource());
                _sources.Add(new CFunctionsSource());
                _sources.Add(new IODeviceSource());
                _sources.Add(new ISa5ResourceViewSource());
                _sources.Add(new ISa5ResourcesViewSource());
                _sources.Add(new TargetFeaturesSource());
                _sources.Add(new FailoverSource());
                _sources.Add(new ResourcePropertieSource());
                _sources.Add(new InterruptsSource());
                _sources.Add(new Isa5ResourceSectionItemSource());
                _sources.Add(new Isa5DeviceSectionItemSource());
            }
            // The list itself is returned, not a copy.
            return _sources;
        }
    }
}
