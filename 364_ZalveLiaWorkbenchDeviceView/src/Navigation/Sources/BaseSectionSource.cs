/*
 * Base for section sources: the section serves as its own data context and no image is shown by
 * default. Unless a subclass overrides it, the header template is NavigationSectionHeaderUC.
 */
using ZalveLia.Workbench.Aam.Core.Authoring;

using System.Windows.Controls;
using System.Windows.Media;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    public abstract class BaseSectionSource : ZalveLia.Workbench.DeviceView.Sources.BaseTemplateSource, IWbSectionSource
    {
        protected BaseSectionSource()
            : base()
        {
        }

        public virtual object GetDataContext(IWbSection section)
        {
            return section;
        }

        public virtual ImageSource GetImageSource(IWbSection section)
        {
            return null;
        }

        /// <summary>
        /// Subclasses supply the header text and the priority for each section.
        /// </summary>
        public abstract string GetDisplayText(IWbSection section);

        public abstract int GetPriority(IWbSection section);

        public override Control GetUserControl()
        {
            return new NavigationSectionHeaderUC();
        }
    }
}
