/*
 * Base for section item sources: the item's Element becomes its data context, priority defaults to
 * int.MaxValue, and subclasses supply the items built for a parent section.
 */
using ZalveLia.Workbench.Aam.Core.Authoring;

using System.Collections.Generic;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{    public abstract class BaseSectionItemSource : ZalveLia.Workbench.DeviceView.Sources.BaseTemplateSource, IWbSectionItemSource
    {
        protected BaseSectionItemSource()
            : base()
        {
        }

        public object GetDataContext(IWbSectionItem sectionItem)
        {
            return sectionItem.Element;
        }

        public virtual int GetPriority(IWbSectionItem sectionItem)
        {
            return int.MaxValue;
        }

        /// <summary>
        /// Receives the current selection and creates items through factory.
        /// </summary>
        public abstract IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory, IList<object> selection);
    }
}
